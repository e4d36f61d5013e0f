using UnityEngine;

/// <summary>
/// Keeps the first instance alive across scenes and destroys any later copies. The surviving
/// instance also destroys an object tagged "Music".
/// </summary>
public class MyUnitySingleton : MonoBehaviour
{
    private static MyUnitySingleton instance;

    public static MyUnitySingleton Instance{ get { return instance; }}
    
    private void Awake() {
        if ((instance != null) && (instance != this) )
        {
            // Duplicates return early, so only the kept instance reaches the Music removal.
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);

        Destroy(GameObject.FindGameObjectWithTag("Music"));
    }
 }

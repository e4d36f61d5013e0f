using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps its object across scene loads. In the scene named "HowToPlay" it sets the AudioSource
/// volume every frame, and elsewhere leaves it unchanged.
/// </summary>
public class MenuAudio : MonoBehaviour
{
    public float volume;

    private AudioSource myAudio;

    private void Awake() {
        myAudio = GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
    }

    private void Update() {
        if (SceneManager.GetActiveScene().name == "HowToPlay")
        {
            myAudio.volume = volume;
        }
    }
}

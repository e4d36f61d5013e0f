using UnityEngine;

public class QuitGame : MonoBehaviour
{
    /// <summary>
    /// Quits the application on any frame where the Cancel button is held.
    /// </summary>
    private void Update() {
        if (Input.GetButton("Cancel"))
        {
            Application.Quit();
        }
    }
}

/*
 * Counts endTimer down from playTime every frame and loads the scene at build index 2 when it
 * reaches zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndTimer : MonoBehaviour
{
    public float playTime, endTimer;
    public Sprite[] numbersArray;

    private void Awake() {
        endTimer = playTime;
    }

    private void Update() {
        endTimer -= Time.deltaTime;

        if (endTimer <= 0)
        {
            SceneManager.LoadScene(2);
        }
    }
}

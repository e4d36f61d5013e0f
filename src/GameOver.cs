using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Button handlers: start loads build index 1, quit logs and closes the application.
/// </summary>
public class GameOver : MonoBehaviour
{
    public void PlayGame()
    {
        SceneManager.LoadScene(1);
    }

    public void QuitGame()
    {
        Debug.Log("O Jogo Fechou");
        Application.Quit();
    }
}

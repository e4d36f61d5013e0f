using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Menu button handlers: start loads build index 3, quit logs and closes the application.
/// </summary>
public class MainMenuScript : MonoBehaviour
{
    public void PlayGame(){
        SceneManager.LoadScene(3);
    }

    public void QuitGame(){
        Debug.Log("O Jogo Fechou");
        Application.Quit();
    }
}

/*
 * Button handlers for the game-over screen. Each hides the overlay through Controller, then
 * reloads the current scene or loads the main menu; Quit exits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Canvas_GameOver : MonoBehaviour
{
    public void Restart()
    {
        Controller.Instance.HideGameOver();

        Controller.Instance.LoadSceneAsync((SceneType)SceneManager.GetActiveScene().buildIndex);
    }

    public void GoToTitleScreen()
    {
        Controller.Instance.HideGameOver();
        Controller.Instance.LoadSceneAsync(SceneType.MainMenu);
    }

    public void Quit()
    {
        Application.Quit();
    }
}

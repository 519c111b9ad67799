using UnityEngine;
using UnityEngine.SceneManagement;

public class Canvas_GameOver : MonoBehaviour
{
    public void Restart()
    {
        Controller.Instance.HideGameOver();

        // The level is reloaded by casting the build index, so SceneType values must match the
        // scene build order.
        var _currentLevel = (SceneType)SceneManager.GetActiveScene().buildIndex;
        Controller.Instance.LoadSceneAsync(_currentLevel);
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

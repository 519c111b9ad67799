/*
 * Hooks the exit button to a handler that plays a click if the audio manager exists, logs a line
 * and quits the application; listeners are removed on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitButton : MonoBehaviour
{
    public Button Exit_Button;
    public void Start()
    {
        Exit_Button.onClick.AddListener(EndGame);
    }
    public void OnDestroy()
    {
        Exit_Button.onClick.RemoveAllListeners();
    }

    void EndGame()
    {
        if(AudioManager.Instance != null)
        {
            AudioManager.Instance.PlaySound(AudioType.ButtonClick);
        }
        Debug.Log("Dead");
        Application.Quit();
    }
}

/*
 * Wires the play button to a handler that plays a click and asks Controller to load the opening
 * cutscene, and unhooks the listeners on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buttons : MonoBehaviour
{
    public Button PlayButton;
    public void Start()
    {
        PlayButton.onClick.AddListener(StartGame);
    }
    void OnDestroy()
    {
        PlayButton.onClick.RemoveAllListeners();
    }

    void StartGame()
    {
        AudioManager.Instance.PlaySound(AudioType.ButtonClick);
        Controller.Instance.LoadSceneAsync(SceneType.StartCutscene);
    }
}

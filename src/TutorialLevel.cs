/*
 * Tutorial level manager: it sets LevelBGM to Tutorial before starting, and any interaction plays
 * a sound and loads Level1 through Controller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialLevel : LevelManager
{
    void Start()
    {
        LevelBGM = BGM.Tutorial;
        StartLevel();
    }
    protected override void StartLevel()
    {
        base.StartLevel();
    }

    public override void OnItemInteracted()
    {
        AudioManager.Instance.PlaySound(AudioType.Interact);
        Controller.Instance.LoadSceneAsync(SceneType.Level1);
    }
}

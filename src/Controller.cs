/*
 * Scene controller that survives scene loads and owns the loading and game-over overlays.
 * LoadSceneAsync waits one second, stops pooled sounds, loads the scene asynchronously and shows
 * the loading overlay for at least two seconds, until loading ends. ShowGameOver also switches the
 * music and blocks player input through LevelManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public enum SceneType
{
    MainMenu,
    StartCutscene,
    Tutorial,
    Level1,
    Level2,
    Level3,
    GameComplete,
    GameOver
}

public class Controller : MonoBehaviour
{
    #region Singleton
    static Controller _instance;
    public static Controller Instance => _instance;
    #endregion

    [Header("Warning! Controller object should only be in Main Menu")]
    public GameObject LoadingCG;
    public GameObject GameOverScreen;

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(this);
        
        LoadingCG.SetActive(false);
        GameOverScreen.SetActive(false);
    }

    void OnDestroy()
    {
        _instance = null;
    }

    public void LoadSceneAsync(SceneType type)
    {
        StartCoroutine(LoadSceneA(type));
    }

    IEnumerator LoadSceneA(SceneType type)
    {
        yield return new WaitForSeconds(1);

        Audiopooling.Instance.StopAll();

        // The enum's number is the build index, so SceneType order must match the build scene
        // list; for example, Tutorial loads index 2.
        AsyncOperation ao = SceneManager.LoadSceneAsync((int)type);
        LoadingCG.SetActive(true);
           
        yield return new WaitForSeconds(2);
        
        while(!ao.isDone)
        {
            yield return null;
        }
      
        LoadingCG.SetActive(false);
        yield return null;
    }

    public void ShowGameOver()
    {
        GameOverScreen.SetActive(true);
        AudioManager.Instance.ChangeBGM(BGM.GameOver);
        LevelManager.Instance.TogglePlayerInput(false);
    }

    public void HideGameOver()
    {
        GameOverScreen.SetActive(false);
    }
}

/*
 * Runs the second level. Input and the boy are held off until the opening dialogue ends, then a
 * countdown runs while the boy patrols. The boy's Done dialogue completes the level and loads
 * Level 3 two seconds later, and time running out shows game over.
 */
using UnityEngine;

using TMPro;

public class LevelManager_2 : LevelManager
{
    [SerializeField] private Boy_Automaton boyMovement;

    [SerializeField] private TMP_Text displayTimer;

    [SerializeField] private byte startTime = 61;

    private float remainingTime;
    private byte minutes;
    private byte seconds;

    private void Start()
    {
        // Set here so base.StartLevel later switches to this track.
        LevelBGM = BGM.Level2;

        TogglePlayerInput(false);
        // Disabling the Boy_Automaton component stops its Update, so the state machine does not
        // tick.
        boyMovement.enabled = false;

        Invoke(nameof(InvokeFirstDialogue), 2f); 
    }

    private void Awake()
    {
        OnAwake();
    }

    void InvokeFirstDialogue()
    {
        DialogueManager.instance.StartDialogue(0, 4);
    }

    protected override void Update()
    {
        if (levelHasStarted == true && levelHasCompleted == false && levelHasFailed == false)
        {
            remainingTime -= Time.deltaTime;

            minutes = (byte)(remainingTime / 60f);
            seconds = (byte)(remainingTime % 60f);

            displayTimer.SetText(string.Format("{0:00}:{1:00}", minutes, seconds));

            if (remainingTime <= 0f && levelHasFailed == false)
            {
                FailLevel();
            }
        }
    }

    /// <summary>
    /// Interactions have no effect in this level.
    /// </summary>
    public override void OnItemInteracted()
    {
    }

    public void StartLevel()
    {
        base.StartLevel();

        levelHasStarted = true;
        boyMovement.enabled = true;
        remainingTime = startTime;
    }

    protected override void CompleteLevel()
    {
        levelHasCompleted = true;
        Invoke("GoToNextLevel", 2f);
    }

    protected override void FailLevel()
    {
        Controller.Instance.ShowGameOver();

        levelHasFailed = true;
    }

    protected override void GoToNextLevel()
    {
        Controller.Instance.LoadSceneAsync(SceneType.Level3);
    }
}

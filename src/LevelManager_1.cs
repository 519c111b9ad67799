/*
 * Runs the first level as a timed ingredient run. Intro messages come from DialogueManager, and
 * closing the recipe starts a countdown from startTime. Each pick-up-and-deliver pair of
 * interactions adds one ingredient, and five complete the level, while the timer reaching zero
 * shows game over.
 */
using UnityEngine;

using TMPro;

public class LevelManager_1 : LevelManager
{
    [SerializeField] private TMP_Text displayTimer;
    [SerializeField] private GameObject wifeAnimation;

    private const byte TOTAL_REQUIRED_INGREDIENTS = 5;

    [SerializeField] private byte startTime = 121;
    private float remainingTime;
    private byte minutes;
    private byte seconds;

    private byte messageIndex;

    private bool playerIsHoldingIngredient;
    private byte currentIngredients;

    public bool PlayerIsHoldingIngredient => playerIsHoldingIngredient;

    private void Awake()
    {
        OnAwake();
    }

    private void Start()
    {
        // Shows message 0 without disabling movement; messageIndex then points at message 1.
        DisplayText();
        AudioManager.Instance.ChangeBGM(BGM.Level1);
    }

    protected override void Update()
    {
        // Ticks only between start and completion or failure, so FailLevel fires once.
        if (levelHasStarted == true && levelHasCompleted == false && levelHasFailed == false)
        {
            remainingTime -= Time.deltaTime;

            // The casts truncate: 75.4 s gives 1 minute and 15 seconds, shown as 01:15, and the
            // default 121 starts at 02:01.
            minutes = (byte)(remainingTime / 60f);
            seconds = (byte)(remainingTime % 60f);

            displayTimer.SetText(string.Format("{0:00}:{1:00}", minutes, seconds));

            if (remainingTime <= 0f && levelHasFailed == false)
            {
                FailLevel();
            }
        }
    }

    public override void OnItemInteracted()
    {
        base.OnItemInteracted();

        // Interactions alternate: odd ones pick an ingredient up and even ones deliver it, so ten
        // interactions complete the level.
        if (playerIsHoldingIngredient == true)
        {
            currentIngredients++;
            playerIsHoldingIngredient = false;

            if (currentIngredients == TOTAL_REQUIRED_INGREDIENTS && levelHasCompleted == false)
            {
                CompleteLevel();
            }
        }

        else
        {
            playerIsHoldingIngredient = true;
        }
    }

    protected override void StartLevel()
    {
        base.StartLevel();

        levelHasStarted = true;
        remainingTime = startTime;
    }

    protected override void CompleteLevel()
    {
        TogglePlayerInput(false);
        wifeAnimation.SetActive(true);

        levelHasCompleted = true;
        // The family picture plays two seconds after the wife animation appears.
        Invoke("PlayFamilyPictureAnimation", 2f);
    }

    protected override void FailLevel()
    {
        Controller.Instance.ShowGameOver();

        levelHasFailed = true;
    }

    public void CloseRecipe()
    {
        TogglePlayerInput(true);

        // Only the first close shows the next message and starts the timer; later closes just
        // restore input.
        if (levelHasStarted == false)
        {
            DisplayText();
            StartLevel();
        }
    }

    public void DisplayText()
    {
        DialogueManager.instance.StartDialogue(messageIndex, messageIndex, false);
        messageIndex++;
    }

    protected override void PlayFamilyPictureAnimation()
    {
        familyPicture.Play("CompleteLevelOne");
    }

    protected override void GoToNextLevel()
    {
        Controller.Instance.LoadSceneAsync(SceneType.Level2);
    }
}

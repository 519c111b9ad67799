/*
 * Runs the third level as a doll-matching puzzle. The first interaction with the girl picks three
 * required dolls and names them, and later interactions check the collected dolls against them.
 * DialogueManager's end-of-dialogue calls turn the results into start, restart, fail or the
 * family-picture ending.
 */
using System.Collections.Generic;
using UnityEngine;

using System;

using TMPro;

using Random = UnityEngine.Random;

public class LevelManager_3 : LevelManager
{
    public Dolls[] AllDolls;
    public List<Dolls> DollsInRoom;
    public List<Dolls> CollectedDolls = new List<Dolls>();
    public List<Dolls> RequiredDolls = new List<Dolls>();

    [SerializeField] private TMP_Text message;

    [SerializeField] private Animator girl;

    private byte _numberOfTries = 2;

    private void Awake()
    {
        OnAwake();
    }

    void Start()
    {
        AudioManager.Instance.ChangeBGM(BGM.Level3);
        // Ending on index 2 triggers no level action.
        DialogueManager.instance.StartDialogue(0, 2);
    }

    public override void OnItemInteracted()
    {
        base.OnItemInteracted();

        if (!levelHasStarted)
        {
            // Needs at least three dolls in DollsInRoom; picked dolls are removed, so none
            // repeats.
            SetRequiredDolls();
            // Ending on index 4 invokes StartLevel, so later interactions go to CheckDolls.
            DialogueManager.instance.StartDialogue(3, 4);
            message.text += string.Format("{0}, {1}, and {2}.", RequiredDolls[0].name, RequiredDolls[1].name, RequiredDolls[2].name);
        }

        else if (!levelHasCompleted)
        {
            CheckDolls();
        }
    }

    protected override void StartLevel()
    {
        levelHasStarted = true;
    }

    protected override void RestartLevel()
    {
        // Reactivates and re-lists every doll, required ones included; RequiredDolls and the
        // remaining tries are kept.
        DollsInRoom.Clear();

        for (byte i = 0; i < AllDolls.Length; i++)
        {
            AllDolls[i].gameObject.SetActive(true);
            DollsInRoom.Add(AllDolls[i]);
        }

        CollectedDolls.Clear();
    }

    protected override void CompleteLevel()
    {
        levelHasCompleted = true;
        girl.Play("Become-Real-Girl", 0);
        // Ending on index 5 invokes PlayFamilyPictureAnimation.
        DialogueManager.instance.StartDialogue(5, 5);
    }

    protected override void FailLevel()
    {
        Controller.Instance.ShowGameOver();

        levelHasFailed = true;
    }

    void SetRequiredDolls()
    {
        for (byte i = 0; i < 3; i++)
        {
            var _index = Random.Range(0, DollsInRoom.Count);

            var doll = DollsInRoom[_index];

            RequiredDolls.Add(doll);
            DollsInRoom.Remove(doll);
        }
    }

    public void CheckDolls()
    {
        // Each required doll must match some collected doll by DollIndex, and extra collected
        // dolls do not matter. The first missing one costs a try.
        for (byte i = 0; i < RequiredDolls.Count; i++)
        {
            var check = false;

            for (byte j = 0; j < CollectedDolls.Count; j++)
            {
                check = RequiredDolls[i].DollIndex == CollectedDolls[j].DollIndex;

                if (check)
                    break;
            }

            if (!check)
            {
                _numberOfTries--;

                // Tries start at 2: a first miss restarts the room through dialogue 6, and a
                // second fails the level through dialogue 7.
                if (_numberOfTries <= 0)
                {
                    girl.Play("Become-Demon-2", 0);
                    DialogueManager.instance.StartDialogue(7, 7);
                    return;
                }

                girl.Play("Become-Demon-1", 0);
                DialogueManager.instance.StartDialogue(6, 6);
                return;
            }
        }

        CompleteLevel();
    }

    protected override void PlayFamilyPictureAnimation()
    {
        AudioManager.Instance.ChangeBGM(BGM.Winning);
        familyPicture.Play("CompleteLevelThree");
    }

    protected override void GoToNextLevel()
    {
        Controller.Instance.LoadSceneAsync(SceneType.GameComplete);
    }
}

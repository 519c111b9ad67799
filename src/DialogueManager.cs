 /*
  * Shows a range of dialogue lines from a serialized array. StartDialogue queues the lines, and
  * DisplayNextLineOfDialogue shows one per call. When the queue runs dry, EndDialogue restores
  * player input and, going by the last index of the range, tells the current level manager what to
  * do next.
  */
 using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using TMPro;

public class DialogueManager : MonoBehaviour
{
    public static DialogueManager instance;

    [SerializeField] private TMP_Text text_Speaker;
    [SerializeField] private TMP_Text text_Message;

    [SerializeField] private GameObject panel_Dialogue;

    [SerializeField] private Dialogue[] allLinesOfDialogue;
    private Queue<Dialogue> currentLinesOfDialogue = new Queue<Dialogue>();

    private ushort lastIndex;

    private void Awake()
    {
        instance = this;
    }

    public void StartDialogue(ushort _startIndex = 0, ushort _lastIndex = 1, bool _canDisableMovement = true)
    {
        // Only the latest range end is kept, and EndDialogue uses it to choose the level action.
        lastIndex = _lastIndex;

        if (_canDisableMovement == true)
        {
            LevelManager.Instance.TogglePlayerInput(false);
        }

        panel_Dialogue.SetActive(true);

        // The range is inclusive, so (0, 4) queues five lines. The queue is not cleared, so lines
        // still waiting stay ahead of these. If start exceeds end, nothing is queued and the
        // dialogue ends at once.
        for (ushort i = _startIndex; i <= _lastIndex; i++)
        {
            currentLinesOfDialogue.Enqueue(allLinesOfDialogue[i]);
        }

        DisplayNextLineOfDialogue();
    }

    public void DisplayNextLineOfDialogue()
    {
        if (currentLinesOfDialogue.Count == 0)
        {
            EndDialogue();
            return;
        }

        var _lineOfDialogue = currentLinesOfDialogue.Dequeue();

        text_Speaker.SetText(_lineOfDialogue.speaker);
        text_Message.SetText(_lineOfDialogue.message);
    }

    void EndDialogue()
    {
        // Input is enabled here even when StartDialogue was told not to disable it.
        LevelManager.Instance.TogglePlayerInput(true);

        if (LevelManager.Instance is LevelManager_2)
        {
            if (lastIndex == 4)
            {
                // Invoke by method name also reaches the manager's protected methods.
                LevelManager.Instance.Invoke("StartLevel", 0);
            }

            if (lastIndex == 6)
            {
                LevelManager.Instance.Invoke("CompleteLevel", 0);
            }
        }

        if (LevelManager.Instance is LevelManager_3)
        {
            if (lastIndex == 4)
            {
                LevelManager.Instance.Invoke("StartLevel", 0);
            }

            else if (lastIndex == 5)
            {
                LevelManager.Instance.Invoke("PlayFamilyPictureAnimation", 0);
            }

            else if (lastIndex == 6)
            {
                LevelManager.Instance.Invoke("RestartLevel", 0);
            }

            else if (lastIndex == 7)
            {
                LevelManager.Instance.Invoke("FailLevel", 0);
            }
        }

        panel_Dialogue.SetActive(false);
    }
}

/*
 * Base for the per-scene level managers. OnAwake makes this the static Instance, finds the
 * Player-tagged object and wires the next-level button. The empty virtual hooks are overridden per
 * level and reached by name from DialogueManager.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance { get; private set; }

    private GameObject player;
    public BGM LevelBGM;

    [SerializeField] private UnityEngine.UI.Button nextLevelButton;
    [SerializeField] protected Animation familyPicture;

    protected bool levelHasStarted = false;
    protected bool levelHasFailed = false;
    protected bool levelHasCompleted = false;

    public bool LevelHasStarted => levelHasStarted;

    private void Awake()
    {
        OnAwake();
    }

    protected virtual void OnAwake() 
    {
        Instance = this;
        player = GameObject.FindGameObjectWithTag("Player");

        if (nextLevelButton != null)
        {
            // GoToNextLevel is virtual, so the button runs the subclass's override.
            nextLevelButton.onClick.AddListener(GoToNextLevel);
        }
    }

    protected virtual void Update()
    {
    }

    protected void OnDestroy()
    {
        // Clears the static reference so later callers find no destroyed manager.
        Instance = null;
    }

    protected virtual void StartLevel()
    {
        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.ChangeBGM(LevelBGM);
        }
    }

    protected virtual void RestartLevel()
    {
    }

    protected virtual void CompleteLevel()
    {
    }

    protected virtual void FailLevel()
    {
    }

    public virtual void OnItemInteracted()
    {
    }

    public void TogglePlayerInput(bool _value)
    {
        // Turns player movement and interaction on or off together; PlayerMovement's OnDisable
        // also zeroes its velocity.
        player.GetComponent<PlayerMovement>().enabled = _value;
        player.GetComponent<PlayerInteraction>().enabled = _value;
    }

    protected virtual void PlayFamilyPictureAnimation()
    {
    }

    protected virtual void GoToNextLevel()
    {
    }
}

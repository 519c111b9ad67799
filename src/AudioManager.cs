/*
 * Plays sound effects and looping background music, each chosen by casting an enum value to an
 * index into a clip array set in the inspector. Sound effects go through the Audiopooling pool.
 * Music goes through one AudioSource that Start adds and then starts, so ChangeBGM must not be
 * called before Start has run. An enum value past the end of its array is ignored.
 */
using UnityEngine;

public enum AudioType
{
    ButtonClick,
    Interact,
    Cook
}

public enum BGM
{
    MainMenu,
    Tutorial,
    Level1,
    Level2,
    Level3,
    GameOver,
    Winning,
    Unassigned
}


public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;
    private BGM _currentBGM = BGM.Unassigned;

    public static AudioManager Instance => instance;

    public AudioClip[] SFXclips;
    public AudioClip[] BGMclips;

    AudioSource bgmsource;

    private void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    void Start()
    {
        if (bgmsource == null)
        {
            bgmsource = gameObject.AddComponent<AudioSource>();
            bgmsource.loop = true;
        }

        ChangeBGM(BGM.MainMenu);
    }

    public void PlaySound(AudioType type)
    {
        if ((int)type < SFXclips.Length)
        {
            Audiopooling.Instance.GetPooledObject().PlayOneShot(SFXclips[(int)type]); 
        }
    }

    public void ChangeBGM(BGM type)
    {
        // Asking for the track already playing returns early, so it does not restart; _currentBGM
        // changes only when a clip exists for the type.
        if(_currentBGM == type) 
        {
           return; 
        }

        if (bgmsource.isPlaying)
        {
            bgmsource.Stop();
        }

        if((int)type < BGMclips.Length)
        {
            bgmsource.clip = BGMclips[(int)type];
            bgmsource.Play();
            _currentBGM = type;
        }
    }
}

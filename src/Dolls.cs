/*
 * Collects a doll in level 3: after the level starts and while fewer than three dolls are held, it
 * joins CollectedDolls, hides itself and plays a sound.
 */
using UnityEngine;

public class Dolls : Interactable
{
    public int DollIndex;
    public string name;

    public override void OnInteract()
    {
        if(LevelManager.Instance != null && (LevelManager.Instance as LevelManager_3).LevelHasStarted)
        {
            if((LevelManager.Instance as LevelManager_3).CollectedDolls.Count < 3)
            {
                (LevelManager.Instance as LevelManager_3).CollectedDolls.Add(this);
                gameObject.SetActive(false);
                AudioManager.Instance.PlaySound(AudioType.Interact);
            }
        }
    }
}

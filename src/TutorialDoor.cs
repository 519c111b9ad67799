/*
 * Reports an interaction to any current LevelManager, as Interactable does.
 */
using UnityEngine;

public class TutorialDoor : Interactable
{
    public override void OnInteract()
    {
        if(LevelManager.Instance != null)
        {
            LevelManager.Instance.OnItemInteracted();
        }
    }
}

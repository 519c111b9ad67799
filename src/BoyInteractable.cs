/*
 * Interacting defers to Interactable, which notifies any current LevelManager.
 */
using UnityEngine;

public class BoyInteractable : Interactable
{
    public override void OnInteract()
    {
        base.OnInteract();
    }
}

/*
 * A door interaction only reports to LevelManager, through the base class.
 */
using UnityEngine;

public class Door : Interactable
{
    public override void OnInteract()
    {
        base.OnInteract();
    }
}

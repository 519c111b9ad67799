/*
 * Interactable girl that forwards each interaction to LevelManager_3.OnItemInteracted while a
 * level manager exists.
 */
using UnityEngine;

public class Girl : Interactable
{
    public override void OnInteract()
    {
        if (LevelManager.Instance != null)
        {
            (LevelManager.Instance as LevelManager_3).OnItemInteracted();
        }
    }
}

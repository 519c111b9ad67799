/*
 * Picking up an ingredient in level 1 works only after the level starts and while nothing is held.
 * A pickup reports to the manager, plays a sound and hides the object.
 */
using UnityEngine;

public class Ingredient : Interactable
{
    public override void OnInteract()
    {
        if((LevelManager.Instance as LevelManager_1) != null)
        {
            if((LevelManager.Instance as LevelManager_1).LevelHasStarted && !((LevelManager.Instance as LevelManager_1).PlayerIsHoldingIngredient))
            {
                base.OnInteract();
                AudioManager.Instance.PlaySound(AudioType.Interact);
                gameObject.SetActive(false);
            }
        }
    }
}

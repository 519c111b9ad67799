/*
 * Cooking interaction: only when the level 1 manager reports an ingredient held, it shows that
 * manager's text, reports the interaction and plays the interact and cook sounds.
 */
using UnityEngine;

public class Casserole : Interactable
{
    public override void OnInteract()
    {
        if(LevelManager.Instance != null && (LevelManager.Instance as LevelManager_1).PlayerIsHoldingIngredient)
        {
            (LevelManager.Instance as LevelManager_1).DisplayText();
            LevelManager.Instance.OnItemInteracted();
            AudioManager.Instance.PlaySound(AudioType.Interact);
            AudioManager.Instance.PlaySound(AudioType.Cook);
        }
    }
}

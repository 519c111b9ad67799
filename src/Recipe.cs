/*
 * Shows the recipe canvas, makes it interactable, and blocks player input through the current
 * LevelManager.
 */
using UnityEngine;

public class Recipe : Interactable
{
    [SerializeField]
    CanvasGroup canvas_Recipe;
    public override void OnInteract()
    {
        if(canvas_Recipe != null)
        {
            canvas_Recipe.alpha = 1;
            canvas_Recipe.interactable = true;

            LevelManager.Instance.TogglePlayerInput(false);
        }
    }
}

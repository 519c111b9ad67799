/*
 * An ingredient with no behaviour beyond the Ingredient pickup rules.
 */
using UnityEngine;

public class Tomato : Ingredient
{
    public override void OnInteract()
    {
        base.OnInteract();
    }
}

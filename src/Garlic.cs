/*
 * An ingredient with no behaviour beyond the Ingredient pickup rules.
 */
using UnityEngine;

public class Garlic : Ingredient
{
    public override void OnInteract()
    {
        base.OnInteract();
    }
}

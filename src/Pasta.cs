/*
 * An ingredient with no behaviour beyond the Ingredient pickup rules.
 */
using UnityEngine;

public class Pasta : Ingredient
{
    public override void OnInteract()
    {
        base.OnInteract();
    }
}

/*
 * An ingredient with no behaviour beyond the Ingredient pickup rules.
 */
using UnityEngine;

public class Meat : Ingredient
{
    public override void OnInteract()
    {
        base.OnInteract();
    }
}

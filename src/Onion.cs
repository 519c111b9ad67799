/*
 * An ingredient with no behaviour beyond the Ingredient pickup rules.
 */
using UnityEngine;

public class Onion : Ingredient
{
    public override void OnInteract()
    {
        base.OnInteract();
    }
}

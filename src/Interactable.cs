/*
 * Base class for interactive world objects; it requires a 2D box collider and by default forwards
 * interactions to any current LevelManager.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class Interactable : MonoBehaviour
{
    public virtual void OnInteract()
    {
        if(LevelManager.Instance != null)
        {
            LevelManager.Instance.OnItemInteracted();
        }
    }
}

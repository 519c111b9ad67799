/*
 * Lets the player use what it faces. Each frame it casts a short ray from the collider edge in the
 * last facing direction, and a Submit press while the ray hits something sends OnInteract to that
 * object.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D), typeof(PlayerMovement))]
public class PlayerInteraction : MonoBehaviour
{
    [SerializeField] public LayerMask interactableLayer;
    /// <summary>
    /// Measured from the collider edge, not the centre.
    /// </summary>
    [SerializeField] public float distanceFromInteractable = 0.02f;

    private BoxCollider2D collider;
    private PlayerMovement movement;

    private Interactable _currentInteractable;

    private Ray ray;

    private Vector2 origin = Vector2.zero;
    private Vector2 direction = Vector2.zero;

    private void Awake()
    {
        collider = GetComponent<BoxCollider2D>();
        movement = GetComponent<PlayerMovement>();
        _currentInteractable = null;
    }

    private void Update()
    {
        origin = transform.position;
        // LastDirection starts as DOWN, so the first frame already has a direction.
        if (movement.LastDirection == Direction.UP)
        {
            origin.y = collider.bounds.max.y;
            direction = Vector2.up;
        }

        if (movement.LastDirection == Direction.DOWN)
        {
            origin.y = collider.bounds.min.y;
            direction = Vector2.down;
        }

        if (movement.LastDirection == Direction.LEFT)
        {
            origin.x = collider.bounds.min.x;
            direction = Vector2.left;
        }

        if (movement.LastDirection == Direction.RIGHT)
        {
            origin.x = collider.bounds.max.x;
            direction = Vector2.right;
        }

        RaycastHit2D hit = Physics2D.Raycast(origin, direction, distanceFromInteractable, interactableLayer);

        if(hit.collider != null && Input.GetButtonDown("Submit"))
        {
            // SendMessage calls OnInteract on each component of the hit GameObject that defines
            // it, as Girl does.
            hit.collider.gameObject.SendMessage("OnInteract");
        }
    }
}

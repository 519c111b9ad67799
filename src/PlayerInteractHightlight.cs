/*
 * Tints the interactable the player faces. Each frame it casts the same ray as PlayerInteraction,
 * from the collider edge on the facing side, and colors the hit object's sprite with
 * HighlightColor. It restores the saved color when the ray moves to another object or hits
 * nothing.
 */
using UnityEngine;

public class PlayerInteractHightlight : MonoBehaviour
{
    PlayerMovement movement;
    BoxCollider2D collider;

    PlayerInteraction interaction;

    private SpriteRenderer _selectedSprite;

    public Color HighlightColor;
    private Color Old;

    void Start()
    {
        movement = GetComponent<PlayerMovement>();
        collider = GetComponent<BoxCollider2D>();
        interaction = GetComponent<PlayerInteraction>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 origin = transform.position;
        Vector2 direction = Vector2.down;

        // Only one axis of the origin moves: facing up, the ray starts at the collider's top edge
        // at the player's own x.
        switch (movement.LastDirection)
        {
            case Direction.UP:
                origin.y = collider.bounds.max.y;
                direction = Vector2.up;
                break;
            case Direction.DOWN:
                origin.y = collider.bounds.min.y;
                direction = Vector2.down;
                break;
            case Direction.LEFT:
                origin.x = collider.bounds.min.x;
                direction = Vector2.left;
                break;
            case Direction.RIGHT:
                origin.x = collider.bounds.max.x;
                direction = Vector2.right;
                break;
        }

        RaycastHit2D hit = Physics2D.Raycast(origin, direction, interaction.distanceFromInteractable, interaction.interactableLayer);

        if (hit.collider != null)
        {
            SpriteRenderer item = hit.collider.GetComponentInChildren<SpriteRenderer>();
            // Consecutive hits on the same sprite change nothing, which keeps Old from being
            // overwritten with the highlight color.
            if (_selectedSprite != item)   // checks if the hit changed. if empty, then switches to selected
            {
                if (_selectedSprite != null)
                { _selectedSprite.color = Old; }    //Switches back last unselected obj
                _selectedSprite = item;

                // Only one sprite is tinted at a time, so one saved color suffices.
                Old = item.color;
                item.color = HighlightColor;
            }
        }
        else
        {
            if (_selectedSprite != null)
            { _selectedSprite.color = Old; }        // swtiches back original color
            _selectedSprite = null;
        }
    }
}

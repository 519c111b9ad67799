/*
 * Feeds the player's Animator from CharacterMovement each frame and flips the sprite on the first
 * child for horizontal facing.
 */
using UnityEngine;

[RequireComponent(typeof(Animator), typeof(CharacterMovement))]
public class PlayerAnimator : MonoBehaviour
{
    private Animator animator;
    private CharacterMovement movement;
    private SpriteRenderer renderer;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        movement = GetComponent<CharacterMovement>();
        renderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        // Up and down leave flipX alone, so the last horizontal facing is kept.
        if(movement.LastDirection == Direction.RIGHT)
        {
            renderer.flipX = true;
        }
        else if(movement.LastDirection == Direction.LEFT)
        {
            renderer.flipX = false;
        }

        animator.SetBool("IsMoving", movement.Velocity.magnitude > 0);
        // The animator receives the enum's integer value.
        animator.SetInteger("LastDirection", (int)movement.LastDirection);
    }
}

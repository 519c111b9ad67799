/*
 * Moves the player in four directions from raw input axes. It stores the unscaled input as
 * velocity and applies it times moveSpeed to the Rigidbody.
 */
using UnityEngine;

public class PlayerMovement : CharacterMovement
{
    [SerializeField] private float moveSpeed = 1f;

    private Vector2 currentPosition = Vector2.zero;

    private float x;
    private float y;

    public override void Move()
    {
        currentPosition = transform.position;

        x = Input.GetAxisRaw("Horizontal");
        y = Input.GetAxisRaw("Vertical");

        // Diagonal input is ignored, and the player keeps the previous frame's velocity and
        // facing.
        if (Mathf.Abs(x) != 0 && Mathf.Abs(y) != 0)
        {
            return;
        }

        velocity = new Vector2(x, y);
        rigidbody.velocity = velocity * moveSpeed;

        SetLastDirection();
    }

    void OnDisable()
    {
        // Zeroes motion so the player stops when TogglePlayerInput disables this component.
        velocity = Vector2.zero;
        rigidbody.velocity = Vector2.zero;
        GetComponent<Animator>().SetBool("IsMoving", false);
    }

    private void SetLastDirection()
    {
        // No input leaves lastDirection unchanged, so facing survives standing still.
        if(x > 0f)
        {
            lastDirection = Direction.RIGHT;
        }
        if(x < 0f)
        {
            lastDirection = Direction.LEFT;
        }
        if(y > 0f)
        {
            lastDirection = Direction.UP;
        }
        if(y < 0f)
        {
            lastDirection = Direction.DOWN;
        }
    }
}

/*
 * Base for moving characters: Update calls the virtual Move every frame. Subclasses fill velocity
 * and lastDirection, which PlayerAnimator and the interaction rays read.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class CharacterMovement : MonoBehaviour
{
    protected Rigidbody2D rigidbody;

    protected Direction lastDirection = Direction.DOWN;
    protected Vector2 velocity = Vector2.zero;

    public Vector2 Velocity => velocity;
    public Direction LastDirection => lastDirection;

    protected void Awake()
    {
        rigidbody = GetComponent<Rigidbody2D>();
    }

    protected void Update()
    {
        Move();
    }

    public virtual void Move()
    {
    }
}

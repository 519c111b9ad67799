using UnityEngine;

public class Movement : MonoBehaviour
{
    public float MovementSpeed;

    Rigidbody2D myRbdy;

    void Start()
    {
        myRbdy = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Velocity is already per second, so MovementSpeed is in units per second at any frame rate.
    /// </summary>
    void Update()
    {
       float x = Input.GetAxis("Horizontal"); 
       float y = Input.GetAxis("Vertical");

       Vector2 move = new Vector2(x,y);
       myRbdy.velocity= move * MovementSpeed;
    }
}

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
    /// Multiplying velocity by deltaTime makes speed depend on frame rate, so MovementSpeed is
    /// tuned to that.
    /// </summary>
    void Update()
    {
       float x = Input.GetAxis("Horizontal"); 
       float y = Input.GetAxis("Vertical");

       Vector2 move = new Vector2(x,y);
       myRbdy.velocity= move * MovementSpeed * Time.deltaTime;
    }
}

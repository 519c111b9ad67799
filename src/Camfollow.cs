/*
 * Keeps the camera at the offset from the player that Start captures, and moves it there every
 * frame.
 */
using UnityEngine;

public class Camfollow : MonoBehaviour
{
    public GameObject Player;
    Vector3 offset;

    void Start()
    {
        offset = transform.position - Player.transform.position;
    }

    void Update()
    {
        transform.position = Player.transform.position + offset;
    }
}

/*
 * Sets isOnTheGround on contact with a Ground-tagged collider; nothing here ever clears it, so it
 * stays true after the first contact.
 */
using UnityEngine;

public class CheckGroundZ : MonoBehaviour
{
    public bool isOnTheGround;
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            isOnTheGround = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            isOnTheGround = true;
        }
    }
}

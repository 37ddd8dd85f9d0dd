/*
 * Pushes a boss boulder it hits away from itself, by the offset between their centres times
 * forceToRock, then removes itself; other contacts do not remove it.
 */
using UnityEngine;

public class ShatteredBile : MonoBehaviour
{
    public float forceToRock;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "BossBoulder")
        {
            Vector2 DirectionVelocity = collision.gameObject.transform.position - transform.position;

            DirectionVelocity *= forceToRock;

            collision.gameObject.GetComponent<Rigidbody2D>().velocity += DirectionVelocity;

            Destroy(gameObject);
        }
    }
}

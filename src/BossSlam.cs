/*
 * Launches a projectile along its up axis at flyingSpeed that expires after PunchDistance seconds
 * and ignores collisions with the first Boss01- and BossBoulder-tagged objects. Hitting the player
 * sends DamageKbBar 100. Hitting an Enemy shoves that body against its own motion. Either hit
 * destroys the projectile.
 */
using UnityEngine;

public class BossSlam : MonoBehaviour
{
    Transform PlayerCenter;
    Rigidbody2D rb;
    public float flyingSpeed = 10;
    public float spinningSpeed = 20f;

    public float PunchDistance = 2f;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        // PunchDistance is used as a lifetime in seconds. With the defaults, an unhindered flight
        // covers about 10 × 2 = 20 units.
        Destroy(gameObject, PunchDistance);

        if (GameObject.FindGameObjectWithTag("Boss01") != null)
        {
            Physics2D.IgnoreCollision(GameObject.FindGameObjectWithTag("Boss01").GetComponent<Collider2D>(), GetComponent<Collider2D>());
        }

        if (GameObject.FindGameObjectWithTag("BossBoulder") != null)
        {
            Physics2D.IgnoreCollision(GameObject.FindGameObjectWithTag("BossBoulder").GetComponent<Collider2D>(), GetComponent<Collider2D>());
        }

        rb.velocity = transform.up * flyingSpeed;
    }

    private void FixedUpdate()
    {

    }

    private void OnCollisionEnter2D(Collision2D Collision)
    {
        if (Collision.gameObject.CompareTag("Player"))
        {
            Collision.gameObject.SendMessage("DamageKbBar", 100);
            Destroy(gameObject);
        }

        if (Collision.gameObject.CompareTag("Enemy"))
        {
            // The force is 500 times the enemy's velocity, reversed, so a faster enemy is shoved
            // back harder.
            Collision.rigidbody.AddForce(-Collision.rigidbody.velocity * 500);
            Destroy(gameObject);
        }
    }
}

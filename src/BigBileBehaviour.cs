/*
 * Resolves a boss bile projectile's contacts: a player is pushed away and damaged, and the
 * projectile is destroyed on every hit, spawning a deflected copy first when a player attack
 * strikes a deflectable one.
 */
using UnityEngine;

public class BigBileBehaviour : MonoBehaviour
{
    public GameObject DeflectedObject;
    public float ForceMultiplier = 2;
    void Start()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            // The push points from the projectile to the player and grows with the gap between
            // them; e.g. 0.5 units apart with ForceMultiplier 2 adds a speed of 1.
            Vector2 DirectionVelocity = collision.gameObject.transform.position - transform.position;

            DirectionVelocity *= ForceMultiplier;

            collision.gameObject.GetComponent<Rigidbody2D>().velocity += DirectionVelocity;
            GameObject.FindGameObjectWithTag("Player").SendMessage("DamageKbBar", 35);
        }

        if (collision.gameObject.CompareTag("PlayerAttack"))
        {
            if (gameObject.CompareTag("DeflectableAtk"))
            {
                Instantiate(DeflectedObject, transform.position, transform.rotation);
            }
            Destroy(gameObject);
        }
        else
            Destroy(gameObject);

        if(collision.gameObject.CompareTag("BossBoulder"))
        {
            collision.rigidbody.velocity *= 0;
        }  
    }
}

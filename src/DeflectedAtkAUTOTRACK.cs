/*
 * Sets a projectile's launch velocity once in Start according to DeflectStyle. On its first
 * collision it damages a Cannon-tagged target, leaves smoke and destroys itself.
 */
using UnityEngine;

public class DeflectedAtkAUTOTRACK : MonoBehaviour
{
    private Rigidbody2D rb;

    public float BulletSpeed = 10f;

    private GameObject TargetToAtk;
    private GameObject PlayerUnit;
    private int DeflectStyle;

    public GameObject smokePrefab;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        switch (DeflectStyle)
        {
            case 0://simple auto reflect back
                PlayerUnit = GameObject.FindGameObjectWithTag("Player");
                Vector2 direction = (PlayerUnit.transform.position - transform.position);
                // The negated player-to-projectile vector makes it fly straight away from the
                // player. It is not normalized, so speed grows with distance, e.g. 2 units at
                // BulletSpeed 10 gives 20 units per second.
                rb.velocity = ((-1) * direction) * BulletSpeed;
                break;
            case 1://homing reflect to cannon
                PlayerUnit = GameObject.FindGameObjectWithTag("Player");
                Vector2 direction1 = new Vector2(PlayerUnit.transform.position.x - this.transform.position.x, PlayerUnit.transform.position.y - this.transform.position.y);
                GameObject[] Cannons = GameObject.FindGameObjectsWithTag("Cannon");

                // A negative x means the player is left of the projectile; either branch needs at
                // least two Cannon-tagged objects.
                if (direction1.x < 0)
                {
                    TargetToAtk = Cannons[1];
                }
                else
                {
                    TargetToAtk = Cannons[0];
                }


                transform.up = TargetToAtk.transform.position - transform.position;
                // transform.up has unit length, so the speed is exactly BulletSpeed.
                rb.velocity = transform.up * BulletSpeed;

                break;
        }
    }

    private void OnCollisionEnter2D(Collision2D collider)
    {
        if (collider.gameObject.CompareTag("Cannon"))
        {
            collider.gameObject.GetComponent<CannonHeart>().DealDamageToCannon();
            Instantiate(smokePrefab, this.transform.position, Quaternion.identity);
        }
        // Destroyed on any collision, not only with cannons.
        Destroy(this.gameObject);
    }

}

/*
 * Melee enemy that chases the player from afar and charges once within distThresh, subject to a
 * cooldown. A charge locks its direction when it starts and pushes harder each frame. It ends when
 * the player leaves range, a border is reached or a collision lands; ending by range or collision
 * also resets chargeCDTimer to chargeCD. Border bounce and isPushed work as in ShooterAI, and the
 * animator gets the charging flag and a facing angle taken from the charge direction.
 */
using UnityEngine;

public class SnipsAI : EnemyAI {
    private float dist;

    // Charge Variables
    public float targetDist;
    public float distThresh;
    public float chargeCD;
    private float chargeCDTimer;
    private float chargeSpdInc = 1f;
    public bool isCharging;

    // Running Away Variables
    public float escMulti;

    protected Vector2 direction;
    public bool isPushed;

    private bool isPlayedOnce; // Death Sfx

    private Animator anim;


    [SerializeField] private AudioSource audioSource; // Sfx for enemy falling

    public override void Start() {
        base.Start();

        anim = GetComponent<Animator>();
        isPushed = false;
    }

    protected override void Update() {
        base.Update();

        if (gameObject.CompareTag("Enemy")) {

            if (gameObject.transform.position.y <= -(GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.y)
                || gameObject.transform.position.y >= (GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.y)
                || gameObject.transform.position.x >= (GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.x + 3.0f)
                || gameObject.transform.position.x <= -(GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.x + 3.0f)) {
                
                DestroyEnemy();
            }
        }

        // The cooldown runs down only between charges and may go negative. It starts at 0, so the
        // first charge can begin as soon as the player is close.
        if (!isCharging) {
            chargeCDTimer -= Time.deltaTime;
        }

        dist = Vector2.Distance(playerTransform.position, this.transform.position);

        // Leaving range mid-charge restarts the cooldown; plain chasing leaves the cooldown
        // untouched.
        if (dist > distThresh) {
            
            Chase();
            if (isCharging) {
                chargeCDTimer = chargeCD;
            }
            isCharging = false;

        } else if (dist < distThresh || dist < targetDist) {

            // While the cooldown is running, this early return also skips border handling and the
            // animator update for that frame.
            if (chargeCDTimer > 0) {
                return;
            }

            // The direction is fixed on the first charge frame, and the speed factor restarts at
            // 1.
            if (!isCharging) {

                targetDirection = (playerTransform.position - this.transform.position).normalized;
                chargeSpdInc = 1f;
            }

            Charge();
        }

        if (!isPushed) {

            if (transform.position.x <= TLBorderTrans.position.x) {

                // Reaching a border cancels a charge without restarting the cooldown; the escape
                // push scales with escMulti and deltaTime.
                isCharging = false;
                direction = new Vector2(Random.Range(0.0f, 1.0f), Random.Range(-1.0f, 1.0f)).normalized;

                rb.velocity = Vector3.zero;
                rb.AddForce(direction * speed * spdCompens * escMulti * Time.deltaTime);

            } else if (transform.position.x >= TRBorderTrans.position.x) {

                isCharging = false;
                direction = new Vector2(Random.Range(-1.0f, 0.0f), Random.Range(-1.0f, 1.0f)).normalized;

                rb.velocity = Vector3.zero;
                rb.AddForce(direction * speed * spdCompens * escMulti * Time.deltaTime);

            } else if (transform.position.y <= BLBorderTrans.position.y) {

                isCharging= false;
                direction = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(0.0f, 1.0f)).normalized;

                rb.velocity = Vector3.zero;
                rb.AddForce(direction * speed * spdCompens * escMulti * Time.deltaTime);

            } else if (transform.position.y >= TRBorderTrans.position.y) {

                isCharging = false;
                direction = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 0.0f)).normalized;

                rb.velocity = Vector3.zero;
                rb.AddForce(direction * speed * spdCompens * escMulti * Time.deltaTime);
            }
        }

        anim.SetBool("IsAttacking", isCharging);

        ReturnDirectionFacedForAnim();
    }

    private void OnCollisionEnter2D(Collision2D collider) {

        if (collider.gameObject.CompareTag("Player")) {

            KnockBackBarEffect();
            isPushed = true;

        } if (collider.gameObject.CompareTag("PlayerAttack")) {
            isPushed = true;
        }

        // A charge into the player sends DamageKbBar with 30 up the hierarchy, and a charge into a
        // player attack stops dead. Both end the charge and restart the cooldown.
        if (isCharging && collider.gameObject.CompareTag("Player")) {

            collider.gameObject.SendMessageUpwards("DamageKbBar", 30);
            isCharging = false;
            chargeCDTimer = chargeCD;
        }

        if (isCharging && collider.gameObject.CompareTag("PlayerAttack")) {
            
            rb.velocity = Vector3.zero;
            isCharging = false;
            chargeCDTimer = chargeCD;
        }
    }

    public override void Chase() {
        base.Chase();
    }

    /// <summary>
    /// chargeSpdInc grows by 1.75 per second of charging, so after 2 s the force is 4.5 times its
    /// starting value. Clearing isPushed turns the border bounce back on.
    /// </summary>
    public void Charge() {
        isPushed = false;
        isCharging = true;

        chargeSpdInc += 1.75f * Time.deltaTime;

        rb.AddForce(targetDirection * sensitivity * chargeSpdInc * speed * Time.deltaTime);
    }

    void ReturnDirectionFacedForAnim() {

        // Atan2(x, y) measures the angle from +y toward +x, and negative angles are wrapped: (0,1)
        // gives 0, while (−1,0) gives −90, which is reported as 270.
        float dir = Mathf.Atan2(targetDirection.x, targetDirection.y) * Mathf.Rad2Deg;

        if(dir < 0) {
            dir += 360;
        }
        
        GetComponent<Animator>().SetFloat("DirectionFacing", dir);
    }

    //ANIM EVENTS
    public void SnipsFalling() {
        // The falling sound plays at most once per instance.
        if (!audioSource.isPlaying && !isPlayedOnce) {
            audioSource.Play();
            isPlayedOnce = true;
        }
    }
}

/*
 * Ranged enemy that turns to face the player every frame, throws projectiles in timed attack
 * cycles and bounces back inward when it crosses the arena borders. Update counts down a cooldown
 * between cycles and starts Attackv1, which chains Wandering and ThrowAtk as nested coroutines.
 * isPushed is set by collisions and cleared at the start of each Wandering, and while it is set
 * the border bounce is switched off. The animator on a child is fed shooting, wandering, facing
 * and falling values.
 */
using System.Collections;
using UnityEngine;

public class ShooterAI : EnemyAI {

    public float duration; // Duration over which to change the direction
    protected float elapsedTime; // Elapsed time since the start of the current direction
    protected Vector2 direction; // Current direction of movement


    // Shooter Player Detection Variables
    [SerializeField] public GameObject thrownItem; // The throwing object 
    [SerializeField] public float ThrowingRate = 3f;
    private float CurrentBossAtkCD; // Boss Attack CD
    [SerializeField] public float BossAtkCD = 2f; // Boss Attack CD
    private GameObject TargetToAtk;
    private bool isShooting;
    private bool isAttackCycleRunning;
    public bool isPushed;
    private Animator Anim;


    /// <summary>
    /// The first cycle starts about 1 s after spawn, because CurrentBossAtkCD begins at 1 rather
    /// than at BossAtkCD.
    /// </summary>
    public override void Start() {
        isPushed = false;
        isShooting = false;
        base.Start();
        TargetToAtk = GameObject.FindGameObjectWithTag("Player");
        CurrentBossAtkCD = 1f;
        // Anim assignment to attached child animator
        if (this.transform.GetComponentInChildren<Animator>() != null) {
            Anim = this.transform.GetComponentInChildren<Animator>();
        } Anim.SetBool("IsShooting", isShooting);
    }
    protected override void Update() {
        base.Update();

        // The out-of-bounds check runs only while the object is tagged Enemy. With WorldLimit
        // extents.x of 10, the enemy is removed at x ≥ 13 or x ≤ −13, while the y limit has no
        // margin.
        if (gameObject.CompareTag("Enemy")) {

            if (gameObject.transform.position.y <= -(GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.y)
                || gameObject.transform.position.y >= (GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.y)
                || gameObject.transform.position.x >= (GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.x + 3.0f)
                || gameObject.transform.position.x <= -(GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.x + 3.0f)) {

                DestroyEnemy();
            }
        }

        // Pointing transform.up at the player rotates the whole object toward it;
        // ReturnDataFORANIM then reports this rotation's z angle to the animator.
        transform.up = TargetToAtk.transform.position - this.transform.position;

        // An Attackv1 cycle lasts about 1 + 2 + 3×3 + 2 + 5 = 19s; the cooldown counts only
        // between cycles, so BossAtkCD is the gap between them and no two cycles overlap.
        if (CurrentBossAtkCD <= 0) {

            StartCoroutine(Attackv1());
            ResetCDTimer();

        } else if (!isAttackCycleRunning) {

            CurrentBossAtkCD -= Time.deltaTime;
        }

        if (!isPushed) {

            // At each border a new random direction is drawn with its sign pointing back inward,
            // velocity is zeroed and one push is applied. The top test reads the y of
            // TRBorderTrans.
            if (transform.position.x <= TLBorderTrans.position.x) {

                direction = new Vector2(Random.Range(0.0f, 1.0f), Random.Range(-1.0f, 1.0f)).normalized;

                elapsedTime = 0.0f; // Reset the elapsed time

                rb.velocity = Vector3.zero;
                rb.AddForce(direction * speed * sensitivity * spdCompens);

            } else if (transform.position.x >= TRBorderTrans.position.x) {

                direction = new Vector2(Random.Range(-1.0f, 0.0f), Random.Range(-1.0f, 1.0f)).normalized;

                elapsedTime = 0.0f; // Reset the elapsed time

                rb.velocity = Vector3.zero;
                rb.AddForce(direction * speed * sensitivity * spdCompens);

            } else if (transform.position.y <= BLBorderTrans.position.y) {

                direction = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(0.0f, 1.0f)).normalized;

                elapsedTime = 0.0f; // Reset the elapsed time

                rb.velocity = Vector3.zero;
                rb.AddForce(direction * speed * sensitivity * spdCompens);

            } else if (transform.position.y >= TRBorderTrans.position.y) {

                direction = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 0.0f)).normalized;

                elapsedTime = 0.0f; // Reset the elapsed time

                rb.velocity = Vector3.zero;
                rb.AddForce(direction * speed * sensitivity * spdCompens);
            }
        }

        ReturnDataFORANIM();
    }
    private void OnCollisionEnter2D(Collision2D collision) {

        if (collision.gameObject.CompareTag("Player")) {

            KnockBackBarEffect();
            isPushed = true;

        } if (collision.gameObject.CompareTag("PlayerAttack")) {
            isPushed = true;
        }
    }
    /// <summary>
    /// The nested yields make each step finish before the next starts, so the flag spans the whole
    /// cycle and pauses the cooldown.
    /// </summary>
    IEnumerator Attackv1() {
        isAttackCycleRunning = true;
        yield return Wandering();
        yield return new WaitForSeconds(2);
        yield return ThrowAtk(3);
        yield return new WaitForSeconds(5);
        isAttackCycleRunning = false;

    }

    /// <summary>
    /// Each throw waits ThrowingRate first: with ThrowingRate 3 and three throws, items spawn at 3,
    /// 6 and 9 s, then 2 s more pass. isShooting stays true until the next Wandering.
    /// </summary>
    IEnumerator ThrowAtk(int ThrowPerAtk) {

        isShooting = true;
        Anim.SetBool("IsShooting", isShooting);

        for (int i = 0; i < ThrowPerAtk; i++) {

            yield return new WaitForSeconds(ThrowingRate);
            Instantiate(thrownItem, this.transform.position, this.transform.rotation);
        }
        yield return new WaitForSeconds(2);
    }

    /// <summary>
    /// Gives one random push in any direction and clears isPushed and the shooting animation, so
    /// the border bounce works again during the cycle.
    /// </summary>
    IEnumerator Wandering() {

        Anim.SetBool("IsWandering", true);

        direction = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f)).normalized;

        elapsedTime = 0.0f; // Reset the elapsed time

        rb.velocity = Vector3.zero;
        rb.AddForce(direction * speed * sensitivity * spdCompens);

        isPushed = false;
        isShooting = false;
        Anim.SetBool("IsShooting", isShooting);

        yield return new WaitForSeconds(1);

        Anim.SetBool("IsWandering", false);
    }
    public void ResetCDTimer() {
        CurrentBossAtkCD = BossAtkCD;
    }
    void ReturnDataFORANIM() {
       Anim.SetFloat("DirectionFacing", transform.eulerAngles.z);
    }
    /// <summary>
    /// Needs a first child with an OffSetRotation component, which is disabled once falling begins.
    /// </summary>
    protected override void SetANIMIsFallingToTrue() {
        if(Anim != null)
            Anim.SetBool("IsFalling", true);

        transform.GetChild(0).GetComponent<OffSetRotation>().enabled = false;
    }
}

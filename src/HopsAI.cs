/*
 * Drives a charging enemy by its distance to the player. Beyond aggroDist it wanders; between
 * targetDist and aggroDist it chases; inside targetDist it charges with growing force once its
 * cooldown has run out. Touching the player mid-charge sends 30 to the player's DamageKbBar and
 * restarts the cooldown. Any contact with the player or its attacks marks it pushed, so wandering
 * stops zeroing its velocity. Each frame it also destroys itself outside the world-limit sprite
 * and feeds the animator its attack flag and facing angle.
 */
using UnityEngine;

public class HopsAI : EnemyAI {

    public float duration;
    protected float elapsedTime = 0;
    protected Vector2 direction;
    float dist;
    public float targetDist;
    public float aggroDist;
    public float escMulti;
    public float atkCD;
    float atkCDTimer;
    public bool isAttacking = false;
    public bool isPushed;
    bool isPlayedOnce;

    Vector2 atkdirection;

    float chargeSpdInc = 1;


    [SerializeField]
    private AudioSource audioSource;

    // Start is called before the first frame update    

    public override void Start(){

        base.Start();
        isPushed = false;
    }

    // Update is called once per frame
    protected override void Update(){

        base.Update();

        if (gameObject.CompareTag("Enemy"))
        {
            // Y must stay inside the world-limit half-height, while x gets 3 extra units on each
            // side; Destroy only takes effect at the end of the frame, so the rest of Update still
            // runs.
            if ((gameObject.transform.position.y <= (-1 * GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.y))
                || (gameObject.transform.position.y >= GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.y)
                || (gameObject.transform.position.x >= GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.x + 3)
                || (gameObject.transform.position.x <= (-1 * GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.x) - 3))
            {
                DestroyEnemy();
            }
        }

        // The cooldown counts down only while not charging.
        if (!isAttacking)
        {
            atkCDTimer -= Time.deltaTime;
        }

        dist = Vector2.Distance(playerTransform.position, transform.position);

        if (dist < aggroDist)
        {
            if (dist < targetDist)
            {
                if (atkCDTimer > 0)
                {
                    // This early return also skips the animator updates at the end, so they keep
                    // last frame's values while the enemy cools down near the player.
                    return;
                }
                // Direction is locked and speed reset only at the start of a charge, so the charge
                // holds its line even if the player moves.
                if (!isAttacking)
                {
                    targetDirection = (playerTransform.position - transform.position).normalized;
                    chargeSpdInc = 1;
                }
                Attack();
                if (isPushed == false)
                {
                    // At a border marker, velocity is cleared and an escape force pushes back
                    // inward; e.g. past the left marker x is drawn from 0 to 1, so it heads right.
                    if(transform.position.x <= TLBorderTrans.position.x)
                    {
                        direction = new Vector2(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(-1f, 1f)).normalized;
                        elapsedTime = 0;
                        rb.velocity = Vector3.zero;
                        rb.AddForce(direction * speed * spdCompens * escMulti * Time.deltaTime);
                    }
                    else if (transform.position.x >= TRBorderTrans.position.x)
                    {
                        direction = new Vector2(UnityEngine.Random.Range(-1f, 0f), UnityEngine.Random.Range(-1f, 1f)).normalized;
                        elapsedTime = 0;
                        rb.velocity = Vector3.zero;
                        rb.AddForce(direction * speed * spdCompens * escMulti * Time.deltaTime);
                    }
                    else if (transform.position.y <= BLBorderTrans.position.y)
                    {
                        direction = new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(0f, 1f)).normalized;
                        elapsedTime = 0;
                        rb.velocity = Vector3.zero;
                        rb.AddForce(direction * speed * spdCompens * escMulti * Time.deltaTime);
                    }
                    else if (transform.position.y >= TRBorderTrans.position.y)
                    {
                        direction = new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 0f)).normalized;
                        elapsedTime = 0;
                        rb.velocity = Vector3.zero;
                        rb.AddForce(direction * speed * spdCompens * escMulti * Time.deltaTime);
                    }
                }
            }
            else
            {
                Chase();
                // Leaving charge range ends a charge and starts the full cooldown; chasing alone
                // does not.
                if (isAttacking)
                {
                    //atk cd
                    atkCDTimer = atkCD;
                }
                isAttacking = false;
            }
        }
        else
        {
            Wander();
        }
        GetComponent<Animator>().SetBool("IsAttacking", isAttacking);
        ReturnDirectionFacedForAnim();
        //returning direction faced

    }

    void OnCollisionEnter2D(Collision2D collider)
    {
        if (collider.gameObject.CompareTag("Player"))
        {
            KnockBackBarEffect();
            isPushed = true;
            if (isAttacking)
            {
                // Damage is dealt only if contact happens mid-charge, but any player contact
                // triggers the knockback effect.
                collider.gameObject.SendMessageUpwards("DamageKbBar", 30);
                isAttacking = false;
                atkCDTimer = atkCD;
            }
        }
        if (collider.gameObject.CompareTag("PlayerAttack"))
        {
            // A player attack only marks it pushed; the flag stays set until the next Attack
            // clears it.
            isPushed = true;
        }
    }
    public override void Chase(){
        base.Chase();
    }


    public virtual void Wander(){
        isAttacking = false;
        // Keeps one random heading for duration seconds at two thirds of the chase force.
        // direction starts at zero, so the first period adds no force unless a border is reached.
        if (elapsedTime < duration)
        {
            rb.AddForce(direction * (sensitivity/1.5f) * speed * Time.deltaTime);

            //if hit borders
            if (transform.position.x <= TLBorderTrans.position.x)
            {
                direction = new Vector2(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(-1f, 1f)).normalized;
                elapsedTime = 0;
                // A pushed enemy keeps its knockback velocity; otherwise it stops before turning.
                if (isPushed == false)
                {
                    rb.velocity = Vector3.zero;
                }
            }
            else if (transform.position.x >= TRBorderTrans.position.x)
            {
                direction = new Vector2(UnityEngine.Random.Range(-1f, 0f), UnityEngine.Random.Range(-1f, 1f)).normalized;
                elapsedTime = 0;
                if (isPushed == false)
                {
                    rb.velocity = Vector3.zero;
                }
            }
            else if (transform.position.y <= BLBorderTrans.position.y)
            {
                direction = new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(0f, 1f)).normalized;
                elapsedTime = 0;
                if (isPushed == false)
                {
                    rb.velocity = Vector3.zero;
                }
            }
            else if (transform.position.y >= TRBorderTrans.position.y)
            {
                direction = new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 0f)).normalized;
                elapsedTime = 0;
                if (isPushed == false)
                {
                    rb.velocity = Vector3.zero;
                }
            }

            elapsedTime += Time.deltaTime;
        }
        else
        {
            // When the period ends it picks a fresh random heading and restarts the timer, with no
            // push this frame.
            direction = new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)).normalized;
            elapsedTime = 0;
            if (isPushed == false)
            {
                rb.velocity = Vector3.zero;
            }
        }
    }

    public void Attack(){
        isPushed = false;
        isAttacking = true;
        // The charge multiplier grows by 1.75 per second of charging, e.g. after 2 seconds it is 1
        // + 3.5 = 4.5.
        chargeSpdInc += 1.75f * Time.deltaTime;
        rb.AddForce(targetDirection * sensitivity * chargeSpdInc * speed * Time.deltaTime);
    }

    void ReturnDirectionFacedForAnim()
    {
        // Atan2(x, y) measures clockwise from straight up: (0,1) gives 0, (1,0) gives 90, and
        // (-1,0) gives -90, which becomes 270. The animator therefore gets a value from 0 up to
        // 360.
        float AngleRad = Mathf.Atan2(targetDirection.x, targetDirection.y);
        float angle = (180 / Mathf.PI) * AngleRad;
        if (angle < 0)
        {
            angle += 360;
        }
        GetComponent<Animator>().SetFloat("DirectionFacing", angle);
    }

    public void HopsFalling()
    {
        // Plays the fall sound at most once per enemy.
        if (audioSource.isPlaying == false && isPlayedOnce == false)
        {
            audioSource.Play();
            isPlayedOnce = true;
        }
    }
}

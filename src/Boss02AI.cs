/*
 * Drives a boss that turns toward a target direction, chases the player while beyond targetDist
 * and charges once the player is closer and the cooldown has run out. The charge cooldown only
 * counts down while the boss is not charging. A ShieldTrigger is handed this boss in Start and
 * sends it ShieldHit, which stuns the player and restarts the cooldown. ShieldIsHit then makes
 * Update push the player away each frame until Chase or Charge clears it.
 */
using UnityEngine;

public class Boss02AI : MonoBehaviour {
    protected Vector2 targetDirection;
    protected Rigidbody2D rb;
    public float speed;
    public float sensitivity;
    public float multiplier;
    public float rotatemulti;
    public ShieldTrigger shieldTrigger;

    private GameObject TargetToAtk;
    private Transform TargetTrans;
    private Rigidbody2D playerrb;

    private bool IsCharging;
    private bool IsBossAttacked;
    private bool ShieldIsHit;

    public float ChargeCD;
    float chargeCDTimer;

    public float targetDist;
    private float dist;
    // Start is called before the first frame update
    void Start() 
    {
        rb = GetComponent<Rigidbody2D>();
        TargetToAtk = GameObject.FindGameObjectWithTag("Player");
        playerrb = TargetToAtk.GetComponent<Rigidbody2D>();
        TargetTrans = TargetToAtk.transform;

        shieldTrigger.SetBoss(gameObject);

        IsBossAttacked = false;
        IsCharging = false;
        ShieldIsHit = false;
    }

    // Update is called once per frame
    void Update()
    {
        // A max magnitude delta of zero keeps the vector's length. The turn is limited to
        // rotatemulti radians per second.
        transform.up = Vector3.RotateTowards(transform.up, targetDirection, rotatemulti * Time.deltaTime, 0.0F);
        dist = Vector2.Distance(TargetToAtk.transform.position, transform.position);

        if(ShieldIsHit)
        {
            CounterAttack();
        }

        #region Charge

        if (IsCharging == false)
            chargeCDTimer -= Time.deltaTime;

        if (dist < targetDist)
        {
            // While in range with the cooldown running, Update stops here, so no chase force is
            // applied. After a shield hit this keeps ShieldIsHit set, and CounterAttack keeps
            // pushing the player each frame until the player leaves range.
            if (chargeCDTimer > 0)
                return;

            // The direction is locked when a charge starts and is not refreshed while charging, so
            // the boss charges in a straight line.
            if (IsCharging == false)
                targetDirection = (TargetToAtk.transform.position - transform.position).normalized;

            Charge();
        }
        else
        {
            Chase(1f);

            // Leaving range in the middle of a charge still starts a full cooldown.
            if (IsCharging == true)
                chargeCDTimer = ChargeCD;

            IsCharging = false;
        }
        #endregion
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if(collision.gameObject.CompareTag("Player")||collision.gameObject.CompareTag("PlayerAttack"))
        {
            Debug.Log("Player hits boss");
            BossAttacked();
        }
    }

    private void Chase(float multi)
    {
        targetDirection = (TargetToAtk.transform.position - transform.position).normalized;
        Debug.Log("im chasing");
        ShieldIsHit = false;
        rb.AddForce(targetDirection * sensitivity * speed * multi * Time.deltaTime);
    }

    // Test func to set bool to True when it has been attacked
    #region BossAttackedFunc
    private void BossAttacked()
    {
        IsBossAttacked = true;
    }

    public void CounterAttack()
    {
        targetDirection = (TargetToAtk.transform.position - transform.position).normalized;
        Debug.Log("COUNTER");
        playerrb.AddForce(targetDirection * speed);
    }
    #endregion

    private void ShieldHit()
    {
        Debug.Log("im hit");
        ShieldIsHit = true;
        if(IsCharging == false)
        {
            Debug.Log("imma stun you");
            // Not charging passes 1 to StunPlayer, and charging passes 0.5. Both cases end the
            // charge and restart the cooldown.
            TargetToAtk.gameObject.SendMessage("StunPlayer", 1);
        }
        else
        {
            Debug.Log("short stun");
            TargetToAtk.gameObject.SendMessage("StunPlayer", 0.5f);
        }
        IsCharging = false;
        chargeCDTimer = ChargeCD;
    }

    #region Charge Func
    private void Charge()
    {
        ShieldIsHit = false;
        if (TargetTrans)
        {
            // The offset to the player is not normalized, so the cut-off depends on distance. With
            // a locked direction of (1,0), an offset of (-0.2,0) gives a dot of -0.2 and the
            // charge goes on. An offset of (-1,0) gives -1, which ends the charge and restarts the
            // cooldown.
            if (Vector3.Dot(targetDirection, TargetToAtk.transform.position - transform.position) >= -0.3f)
            {
                Debug.Log("im charging");
                IsCharging = true;
                rb.AddForce(targetDirection * sensitivity * speed * multiplier * Time.deltaTime);
            }
            else
            {
                Debug.Log("i stopped charging");
                IsCharging = false;
                chargeCDTimer = ChargeCD;
            }
        }

    }
    #endregion

}

/*
 * Drives a boss with HP that chases the player, charges at close range after a cooldown, and
 * reacts to hits on its body and shield children through public callbacks. A shield hit freezes it
 * with a huge mass until the next Chase or Charge clears the flag. While it is not pushed, arena
 * borders read from TL, TR and BL transforms bounce it back inward. Each frame that runs to the
 * end writes its facing angle to the first child's animator.
 */
using UnityEngine;

public class BossGrpAI : MonoBehaviour
{
    protected Vector2 targetDirection;
    protected Rigidbody2D rb;
    public float speed;
    public float sensitivity;
    public float multiplier;
    public float rotatemulti;
    private float escMulti;

    public BodyTriggerSc bodyTrigger;
    public ShieldTriggerSc shieldTrigger;

    private GameObject TargetToAtk;
    private Transform TargetTrans;
    private Rigidbody2D playerrb;

    private bool IsCharging;
    private bool IsShieldAttacked;
    private bool ShieldIsHit;
    private bool IsPushed;

    private Vector2 direction;
    /// <summary>
    /// TL gives the left x limit, BL the bottom y limit, and TR both the right x and top y limits.
    /// </summary>
    Transform TLBorderTrans, TRBorderTrans, BLBorderTrans;


    public float ChargeCD;
    float chargeCDTimer;

    public float targetDist;
    private float dist;

    private float HP;
    private float playerDmg;
    private float playerAtkDmg;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        TargetToAtk = GameObject.FindGameObjectWithTag("Player");
        playerrb = TargetToAtk.GetComponent<Rigidbody2D>();
        TargetTrans = TargetToAtk.transform;

        TLBorderTrans = GameObject.FindGameObjectWithTag("TL").transform;
        TRBorderTrans = GameObject.FindGameObjectWithTag("TR").transform;
        BLBorderTrans = GameObject.FindGameObjectWithTag("BL").transform;

        IsShieldAttacked = false;
        IsCharging = false;
        ShieldIsHit = false;
        IsPushed = false;

        // A body contact costs 2 HP and a player attack costs 1. Eight body hits leave 1.5 HP, and
        // a ninth takes it to -0.5, which Update clamps to 0.
        HP = 17.5f;
        playerDmg = 2;
        playerAtkDmg = 1;
        escMulti = 50;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(IsPushed);
        transform.up = Vector3.RotateTowards(transform.up, targetDirection, rotatemulti * Time.deltaTime, 0.0F);
        dist = Vector2.Distance(TargetToAtk.transform.position, transform.position);
        #region Behaviour when run out of HP
        // At zero HP only the shield child is switched off. Chasing and charging go on unchanged.
        if(HP <= 0)
        {
            shieldTrigger.gameObject.SetActive(false);
            if (HP < 0)
                HP = 0;
        }
        #endregion

        #region Behaviour when player hits shield
        // Zeroing velocity and raising mass to 9999 leaves the boss almost immovable by the
        // player. Chase and Charge clear the flag, so mass goes back to 4 on the next frame after
        // either runs.
        if(IsShieldAttacked == true)
        {
            rb.velocity = Vector3.zero;
            rb.mass = 9999f;

        }
        else
        {
            rb.mass = 4f; 
        }
        #endregion
        #region Charge

        if (IsCharging == false)
            chargeCDTimer -= Time.deltaTime;

        if (dist < targetDist)
        {
            // This return also skips the border check and the animator facing update for the
            // frame.
            if (chargeCDTimer > 0)
                return;

            if (IsCharging == false)
                targetDirection = (TargetToAtk.transform.position - transform.position).normalized;

            Charge();
        }
        else
        {
            Chase(1f);

            if (IsCharging == true)
                chargeCDTimer = ChargeCD;

            IsCharging = false;   
        }
        #endregion

        #region Border Checker
        // Pushed frames skip the check so a knockback can carry the boss. At a border, velocity is
        // zeroed and a random force with an inward component is applied. For example, at the left
        // border x is drawn from 0 to 1, so the push always points right.
        if (IsPushed == false)
        {
            if (transform.position.x <= TLBorderTrans.position.x)
            {
                direction = new Vector2(Random.Range(0f, 1f), Random.Range(-1f, 1f)).normalized;
                rb.velocity = Vector3.zero;
                rb.AddForce(direction * speed * sensitivity * Time.deltaTime);
            }

            else if (transform.position.x >= TRBorderTrans.position.x)
            {
                direction = new Vector2(Random.Range(-1f, 0f), Random.Range(-1f, 1f)).normalized;
                rb.velocity = Vector3.zero;
                rb.AddForce(direction * speed * sensitivity * Time.deltaTime);
            }

            else if (transform.position.y <= BLBorderTrans.position.y)
            {
                direction = new Vector2(Random.Range(-1f, 1f), Random.Range(0f, 1f)).normalized;
                rb.velocity = Vector3.zero;
                rb.AddForce(direction * speed * sensitivity * Time.deltaTime);
            }

            else if (transform.position.y >= TRBorderTrans.position.y)
            {
                direction = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 0f)).normalized;
                rb.velocity = Vector3.zero;
                rb.AddForce(direction * speed * sensitivity * Time.deltaTime);
            }
        }
        #endregion

        ReturnDirectionFacedForAnim();
    }

    #region Collision with Player Func
    /// <summary>
    /// Every body contact costs HP. During a charge it damages the player's knockback bar by 30.
    /// Otherwise the boss is marked pushed, which turns off border correction until the next Chase
    /// or Charge.
    /// </summary>
    public void BodyCollisionDetected(BodyTriggerSc attack)
    {
        HP -= playerDmg;
        Debug.Log(HP);
        if (IsCharging == true)
        {
            IsPushed = false;
            TargetToAtk.gameObject.SendMessage("DamageKbBar", 30);
            TargetToAtk.gameObject.SendMessage("KnockBackBarEffect");
        }
        else
        {
            IsPushed = true;
        }
    }

    public void BodyCollidedwithPAtk(BodyTriggerSc attack)
    {
        HP -= playerAtkDmg;
        Debug.Log(HP);
        IsPushed = true;
    }

    public void ShieldCollisionDetected(ShieldTriggerSc shieldhit)
    {
        ShieldHit();
    }

    public void ShieldCollidedwithPunch(ShieldTriggerSc shieldhit)
    {
        IsShieldAttacked = true;
    }
    #endregion

    private void Chase(float multi)
    {
        targetDirection = (TargetToAtk.transform.position - transform.position).normalized;
        IsPushed = false;
        ShieldIsHit = false;
        IsShieldAttacked = false;
        rb.AddForce(targetDirection * sensitivity * speed * multi * Time.deltaTime);
    }

    /// <summary>
    /// Not charging sends StunPlayer with 1. Charging instead damages the knockback bar by 30.
    /// Either way the charge ends, the cooldown restarts, and IsShieldAttacked freezes the boss on
    /// the next Update.
    /// </summary>
    private void ShieldHit()
    {
        if (IsCharging == false)
        {
            IsPushed = false;
            TargetToAtk.gameObject.SendMessage("StunPlayer", 1);
        }
        else
        {
            IsPushed = false;
            TargetToAtk.gameObject.SendMessage("DamageKbBar", 30);
            TargetToAtk.gameObject.SendMessage("KnockBackBarEffect");
        }
        IsPushed = false;
        IsCharging = false;
        chargeCDTimer = ChargeCD;
        IsShieldAttacked = true;
    }

    #region Charge Func
    private void Charge()
    {
        IsPushed = false;
        ShieldIsHit = false;
        IsShieldAttacked = false;
        if (TargetTrans)
        {
            // Same distance-dependent cut-off as a straight-line charge: the charge stops once the
            // player's offset gives a dot product below -0.3 with the locked direction.
            if (Vector3.Dot(targetDirection, TargetToAtk.transform.position - transform.position) >= -0.3f)
            {
                IsCharging = true;
                IsPushed = false;
                rb.AddForce(targetDirection * sensitivity * speed * multiplier * Time.deltaTime);
                transform.GetChild(0).GetComponent<Animator>().SetBool("IsCharging", true);
            }
            else
            {
                IsCharging = false;
                IsPushed = false;
                transform.GetChild(0).GetComponent<Animator>().SetBool("IsCharging", false);
                chargeCDTimer = ChargeCD;
            }
        }

    }

    #endregion

    void ReturnDirectionFacedForAnim()
    {

        // Atan2 with x first measures the angle clockwise from up. (1,0) gives 90, (0,-1) gives
        // 180, and (-1,0) gives -90, which becomes 270, so the value lies in 0 to 360.
        float DirectionFacing = Mathf.Atan2(targetDirection.x, targetDirection.y) * Mathf.Rad2Deg;
        if(DirectionFacing < 0)
        {
            DirectionFacing += 360f;
        }

        transform.GetChild(0).GetComponent<Animator>().SetFloat("DirectionFacing", DirectionFacing);

    }
}

/*
 * Mirrors the player's state into Animator parameters each frame. Other scripts turn on the punch,
 * knockback, charge-hold and charge flags through the private methods, and each flag then stays on
 * only until its own countdown runs out, so a held state has to be sent again. The ultimate jump,
 * slap and stun states instead stay on until their end method runs, and getters let other code
 * read the punch, charge and ultimate jump state.
 */
using UnityEngine;

public class PlayerAnimatiorScript : MonoBehaviour
{
    private Animator anim;
    public GameObject player;
    private bool isMoving   = false;

    private Rigidbody2D PlayerRB;
    private bool isPunching = false;
    public float punchCheckTimer = 0.5f;
    private float currentPunchTimer;

    private bool isKnockedBackBool = false;
    public float KnockBackCheckTimer = 0.5f;
    private float currentKBTimer;

    private bool isHoldingCharge = false;
    public bool isCharging       = false;
    private float ChargeAttackTimer = 0.2f;
    private float currentChargeTimer;
    private float isHoldingChargeTimer = 0.08f;
    private float currentIsHoldingChargeTimer;

    private bool isUltimaJumping = false;
    public GameObject GroundshatterVFX;
    public GameObject JumpImpactVFX;

    public AudioClip UltiSFX;
    [SerializeField] private AudioSource audioSource;
    private bool isHerFallSFXPlayed = false;

    private Vector2 ZeroVector = Vector2.zero;

    void Start()
    {
        anim = GetComponent<Animator>();
        PlayerRB = player.GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        // Euler z ranges from 0 to 360, so the Animator sees the facing angle in that range.
        float rot = player.transform.eulerAngles.z;
        anim.SetFloat("PlayerRotation", rot);

        // For Player Anim

        if (PlayerRB.velocity == ZeroVector)
        {
            // Only a velocity equal to zero under Vector2's near-exact comparison counts as
            // standing still.
            isMoving = false;
        }
        else
        {
            isMoving = true;
        }
        
        if (currentPunchTimer > 0)
        {
            currentPunchTimer -= Time.deltaTime;
        }
        else if (currentPunchTimer <= 0)
        {
            isPunching = false;
        }

        if (currentKBTimer > 0)
        {
            currentKBTimer -= Time.deltaTime;
        }
        else if (currentKBTimer <= 0)
        {
            isKnockedBackBool = false;
        }

        if (currentChargeTimer > 0)
        {
            currentChargeTimer -= Time.deltaTime;
        }
        else
        {
            isCharging = false;
        }

        // The hold flag lasts 0.08 seconds per IsHoldingCharge call, so it drops a few frames
        // after the calls stop.
        if (currentIsHoldingChargeTimer > 0)
        {
            currentIsHoldingChargeTimer -= Time.deltaTime;
        }
        else
        {
            isHoldingCharge = false;
        }

        anim.SetBool("IsMoving", isMoving);
        anim.SetBool("IsPunching", isPunching);
        anim.SetBool("IsKnockedBack", isKnockedBackBool);
        anim.SetBool("IsHoldingCharge", isHoldingCharge);
        anim.SetBool("IsCharging", isCharging);
        anim.SetBool("IsUltimaJumping", isUltimaJumping);
    }

    #region Player Anim Stuff
    private void IsPunching()
    {
        isPunching = true;
        currentPunchTimer = punchCheckTimer;
    }

    private void isKnockedBack()
    {
        isKnockedBackBool = true;
        currentKBTimer = KnockBackCheckTimer;
    }

    private void IsHoldingCharge()
    {
        isHoldingCharge = true;
        currentIsHoldingChargeTimer = isHoldingChargeTimer;
    }

    private void IsCharging()
    {
        isCharging = true;
        // Releasing into a charge clears the hold flag at once instead of letting its timer lapse;
        // the charge flag then lasts 0.2 seconds.
        isHoldingCharge = false;
        currentChargeTimer = ChargeAttackTimer;
    }

    /// <summary>
    /// No countdown: the flag stays on until IsUltimaJumpingEnd.
    /// </summary>
    private void IsUltimaJumping()
    {
        isUltimaJumping = true;
    }

    private void IsUltimaJumpingEnd()
    {
        isUltimaJumping = false;
    }

    public void InstantiateGroundshatterVFX()
    {
        // Both effects spawn 0.25 units below this object.
        Instantiate(GroundshatterVFX, new Vector2(transform.position.x, transform.position.y - 0.25f), transform.rotation);
        Instantiate(JumpImpactVFX, new Vector2(transform.position.x, transform.position.y - 0.25f), transform.rotation);
        AudioSource.PlayClipAtPoint(UltiSFX, Camera.main.transform.position);
    }

    public bool GetIsUltimaJumping()
    {
        return isUltimaJumping;
    }

    public bool GetIsCharging()
    {
        bool isPlayerCharging = false;
        // True during either phase of charging, holding or released.
        if (isCharging == true || isHoldingCharge == true)
            isPlayerCharging = true;
        return isPlayerCharging;
    }

    public bool GetIsPunching()
    {
        return isPunching;
    }

    public void FallSound()
    {
        // The fall sound plays once, then stays silent until ResetFallSFX clears the flag.
        if (!audioSource.isPlaying && !isHerFallSFXPlayed)
        {
            audioSource.Play();
            isHerFallSFXPlayed = true;
        }
    }

    /// <summary>
    /// Always returns false, the flag's new value.
    /// </summary>
    public bool ResetFallSFX()
    {
        isHerFallSFXPlayed = false;
        return isHerFallSFXPlayed;
    }
    #endregion

    #region Slapping
    /// <summary>
    /// Slap and stun set Animator flags directly with no timer; they stay on until SlappingEnd or
    /// EndStunned.
    /// </summary>
    private void IsSlapping()
    {
        anim.SetBool("IsSlapping", true);
    }

    public void SlappingEnd()
    {
        anim.SetBool("IsSlapping", false);
    }

    public void IsStunned()
    {
        anim.SetBool("IsStunned", true);
    }

    public void EndStunned()
    {
        anim.SetBool("IsStunned", false);
    }
    #endregion
}

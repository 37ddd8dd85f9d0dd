/*
 * Keeps a knockback level for a physics body. Hits raise it up to kbMaxLimit and pause recovery
 * for RegenerationCD seconds, after which it drains back toward kbMinLimit. Enemies are not
 * drained and turn red once full.
 */
using UnityEngine;

public class BumperUNIT : MonoBehaviour
{
    protected Rigidbody2D rb;
    public float kbMaxLimit = 100f;
    public float kbMinLimit = -1f;
    public float kbRegenRate = 2f;
    public float RegenerationCD = 4f;
    public Vector2 Vector2Test;
    public float CurrentkbLvl;
    protected float CurrentRegenCD;
    protected bool isRegenerating = true;

    protected virtual void Update()
    {
        if (!gameObject.CompareTag("Enemy"))
            Regenerate();

        // Above a speed of 100, a small opposing force of 2 is applied each frame.
        if(rb.velocity.magnitude > 100)
        {
            Vector3 VelocityTest = rb.velocity.normalized;
            rb.AddForce(-VelocityTest * 2);
        }

        // Exact equality holds here because DamageKbBar clamps the level to kbMaxLimit.
        if (gameObject.CompareTag("Enemy") && CurrentkbLvl == kbMaxLimit)
        {
            if (gameObject.GetComponent<SpriteRenderer>() != null)
            {
                Debug.Log("Color Change!");
                gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 120, 120, 255);
            }

            if (transform.childCount > 0)
            {
                if (transform.GetChild(0).GetComponent<SpriteRenderer>() != null)
                {
                    if (transform.GetChild(0).GetComponent<SpriteRenderer>() != null)
                        transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color32(255, 120, 120, 255);
                }
            }
        }
    }

    protected virtual void KnockBackBarEffect()
    {
        // Takes the body's velocity at the world point Vector2Test and scales it by the level, so
        // a fuller bar pushes harder.
        Vector2 DirectionVelocity = rb.GetPointVelocity(Vector2Test);

        rb.AddForce(DirectionVelocity * CurrentkbLvl);
    }

    protected void Regenerate()
    {
        if(!isRegenerating)
        {
            if (CurrentRegenCD > 0)
            {
                CurrentRegenCD -= Time.deltaTime;
            }

            if (CurrentRegenCD <= 0)
            {
                isRegenerating = true;
            }
        }

        if (isRegenerating)
        {
            if (CurrentkbLvl > kbMinLimit)
            {
                // Drains kbRegenRate per second, clamped at kbMinLimit; e.g. from 50 at rate 2 it
                // reaches -1 after 25.5 seconds.
                CurrentkbLvl -= Time.deltaTime * kbRegenRate;
            }

            if (CurrentkbLvl < kbMinLimit)
            {
                CurrentkbLvl = kbMinLimit;
            }
        }
    }

    protected void RegenerationHalt()
    {
        isRegenerating = false;
        CurrentRegenCD = RegenerationCD;
    }

    protected void DamageKbBar(float DamageInput)
    {
        RegenerationHalt();

        // A hit on a full bar still restarts the recovery delay but adds nothing.
        if (CurrentkbLvl < kbMaxLimit)
        {
            CurrentkbLvl += DamageInput;

            if (CurrentkbLvl > kbMaxLimit)
            {
                CurrentkbLvl = kbMaxLimit;
            }
        }

        if(gameObject.CompareTag("Player"))
        {
            // Only the player's hits shake the main camera.
            Camera.main.SendMessage("ShakeCamera");
        }
    }
}

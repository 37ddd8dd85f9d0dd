using System.Collections;
using UnityEngine;

/// <summary>
/// Moves the player by the Horizontal and Vertical axes while in control, slower inside a web.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public bool isInWeb = false;
    public float speed = 5f;
    public float webSpeedMultiplier = 0.5f;

    private bool isInControl = true;
    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (isInControl)
        {
            Vector2 input = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
            rb.velocity = input * (isInWeb ? speed * webSpeedMultiplier : speed);
        }
    }

    /// <summary>
    /// Taking the control away also stops the player's own movement.
    /// </summary>
    public void SetPlayerControl(bool isInControlInput)
    {
        if (isInControl && !isInControlInput)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        isInControl = isInControlInput;
    }

    // Sent by both shield bosses, as an int or a float.
    public void StunPlayer(float seconds)
    {
        StartCoroutine(Stun(seconds));
    }

    private IEnumerator Stun(float seconds)
    {
        PlayerAnimatiorScript playerAnim = GetComponentInChildren<PlayerAnimatiorScript>();
        SetPlayerControl(false);
        playerAnim.IsStunned();
        yield return new WaitForSeconds(seconds);
        playerAnim.EndStunned();
        SetPlayerControl(true);
    }
}

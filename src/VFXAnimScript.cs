/*
 * Drives an effect's IsPunching Animator flag, which turns on when IsPunching is called and turns
 * off 0.1 seconds later.
 */
using UnityEngine;

public class VFXAnimScript : MonoBehaviour
{
    private Animator anim;
    public bool isPunching = false;
    private float currentPunchingtimer;
    private float Punchingtimer = 0.1f;

    void Start()
    {
        anim = GetComponent<Animator>();

        // The countdown starts full, so an isPunching set in the inspector still shows for 0.1
        // seconds.
        currentPunchingtimer = Punchingtimer;
    }

    // Update is called once per frame
    void Update()
    {
        // For VFX anim

        if(currentPunchingtimer > 0)
        {
            currentPunchingtimer -= Time.deltaTime;
        }
        else if (currentPunchingtimer <= 0)
        {
            isPunching = false;
        }
        anim.SetBool("IsPunching", isPunching);

    }

    private void IsPunching()
    {
        isPunching = true;
        currentPunchingtimer = Punchingtimer;
    }
}

/*
 * Animation-event handlers for a cannon: one clears isAttacking on the CannonAttack under the
 * parent's first child, the other plays the shoot clip at the main camera.
 */
using UnityEngine;

public class CannonAnim : MonoBehaviour
{
    public AudioClip ShootSFX;  
    public void ResetIsAttacking()
    {
        gameObject.transform.parent.GetChild(0).GetComponentInChildren<CannonAttack>().isAttacking = false;
    }

    public void CannonAttacks()
    {
        AudioSource.PlayClipAtPoint(ShootSFX, Camera.main.transform.position);
    }
}

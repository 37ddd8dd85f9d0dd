/*
 * Sets the boss Animator's jump, fall and slam bools and spawns the landing smoke and slam
 * effects; the jump, fall and slam states are switched by separate calls, and EndIsSlamming clears
 * the slam flag only after its effects spawn.
 */
using UnityEngine;

public class Boss01AnimScript : MonoBehaviour
{
    private Animator anim;
    public GameObject LandingAnimPrefab;
    public GameObject GiantSlamPrefab;
    public GameObject GiantSlamVFXPrefab;
    public bool isFalling;

    // Start is called before the first frame update
    void Start()
    {
        // The animation methods below use this cached Animator, so calling them before Start runs
        // fails.
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void IsJumpingAnim()
    {
        anim.SetBool("isJumping", true);
    }
    public void IsNOTJumpingAnim()
    {
        anim.SetBool("isJumping", false);
    }
    public void IsFallingAnim()
    {
        anim.SetBool("isFalling", true);
        // This public flag is raised here but nothing in this class lowers it.
        isFalling = true;
    }
    public void PlayJumpLandingSmokeAnim()
    {
        Vector3 landingZone = this.transform.position;
        // Smoke spawns 0.2 units below the boss's pivot.
        landingZone.y -= 0.2f;
        Instantiate(LandingAnimPrefab, landingZone, Quaternion.identity);
    }
    public void BossIsJumpSlamming()
    {
        anim.SetBool("isSlamming", true);
    }
    public void EndIsSlamming()
    {

        Camera.main.GetComponent<CameraScript>().ShakeCameraForSec(0.4f, 0.4f);
        Instantiate(GiantSlamVFXPrefab, this.transform.position, Quaternion.identity);

        Quaternion tempRot = this.transform.rotation;
        // Each pass adds 15 degrees about z, so 24 copies make a full 360-degree ring, the last
        // matching the starting rotation.
        for (int i = 0; i < 24; i++)
        {
            tempRot.eulerAngles += new Vector3(0.0f, 0.0f, 15.0f);
            Instantiate(GiantSlamPrefab, this.transform.position, tempRot);
        }

        anim.SetBool("isSlamming", false);
    }
}

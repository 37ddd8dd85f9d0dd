/*
 * Forwards player contacts on the shield collider by sending ShieldHit to the boss object given
 * through SetBoss. Boss02AI sets this in its Start. Contact with a DefBoss-tagged object is only
 * logged.
 */
using UnityEngine;

public class ShieldTrigger : MonoBehaviour
{
    GameObject DefBoss;
    Transform BossTrans;

    public void SetBoss(GameObject boss02AI)
    {
        DefBoss = boss02AI;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            DefBoss.SendMessage("ShieldHit");
        }

        if (collision.gameObject.CompareTag("DefBoss"))
        {
            Debug.Log("BOSS IS COLLIDING WITH SHIELD OH NOE");
        }
    }


    // Update is called once per frame
    void Update()
    {
    }
}

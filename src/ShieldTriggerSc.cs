using UnityEngine;

public class ShieldTriggerSc : MonoBehaviour
{
    GameObject playerAtkObj;
    // Start is called before the first frame update
    void Start()
    {
        playerAtkObj = GameObject.FindGameObjectWithTag("PlayerAttack");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            // The shield must be a direct child of a BossGrpAI object. Body contact and punches
            // are reported through separate calls, because a punch freezes the boss instead of
            // hurting the player.
            transform.parent.GetComponent<BossGrpAI>().ShieldCollisionDetected(this);
        }

        if(collision.gameObject.CompareTag("PlayerAttack"))
        {
            transform.parent.GetComponent<BossGrpAI>().ShieldCollidedwithPunch(this);
        }
    }
}

/*
 * Forwards contacts on a boss body part to the BossGrpAI on its parent, passing itself so the
 * parent can tell which part the player or a player attack touched.
 */
using UnityEngine;

public class BodyTriggerSc : MonoBehaviour
{
    
    private void Start()
    {
        

    }
    
    
    private void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            transform.parent.GetComponent<BossGrpAI>().BodyCollisionDetected(this);
        }
        
        if(collision.gameObject.CompareTag("PlayerAttack"))
        {
            transform.parent.GetComponent<BossGrpAI>().BodyCollidedwithPAtk(this);
        }
    }

    
}

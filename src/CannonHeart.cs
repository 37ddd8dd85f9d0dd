/*
 * Tracks a cannon's hit points and loses one per DealDamageToCannon call; once health is zero or
 * below, it marks the child CannonAttack destroyed every frame.
 */
using UnityEngine;

public class CannonHeart : MonoBehaviour
{
    public float CurrentHealth;
    public float MaxCannonHealth = 5;

    // Start is called before the first frame update
    void Start()
    {
        CurrentHealth = MaxCannonHealth;
    }

    // Update is called once per frame
    void Update()
    {
        if(CurrentHealth <= 0)
        {
            transform.GetComponentInChildren<CannonAttack>().SetIsDestroyToTrue();
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (CurrentHealth <= 0 && transform.GetComponentInChildren<CannonAttack>().isDestroyed == false)
        {
            transform.GetComponentInChildren<CannonAttack>().SetIsDestroyToTrue();
        }
    }

    public void DealDamageToCannon()
    {
        CurrentHealth -= 1;
    }

    public float GetHealthRatio()
    {
        // Fill fraction for the health bar, e.g. 3 of 5 gives 0.6; health has no floor, so further
        // hits push the ratio below 0.
        return CurrentHealth / MaxCannonHealth;
    }
}

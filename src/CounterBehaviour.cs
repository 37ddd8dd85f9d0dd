using UnityEngine;

public class CounterBehaviour : MonoBehaviour
{
    Rigidbody2D rb;

    GameObject DefenseBoss;
    public float CounterSpeed = 10f;
    public float CounterDist = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            // Bounces along its own up axis at half CounterSpeed.
            rb.velocity = transform.up * CounterSpeed * 0.5f;
        }
    }
}

using UnityEngine;

public class BileFlyingForward : MonoBehaviour
{
    private Rigidbody2D rb;
    private Vector3 PlayerPos;
    public float BulletSpeed = 10;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Speed is set once at spawn, along the object's up axis.
        rb.velocity = transform.up * BulletSpeed;
    }
}

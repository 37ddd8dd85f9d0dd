/*
 * Destroys this object once it leaves the area of the WorldLimit sprite, measured as half-extents
 * around the origin.
 */
using UnityEngine;

public class DestroyIfLeaveWorldLimit : MonoBehaviour
{
    private float WorldVertExtent;
    private float WorldHorzExtent;


    // Start is called before the first frame update
    void Start()
    {
        WorldVertExtent = GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.y;
        WorldHorzExtent = GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.x;
    }

    // Update is called once per frame
    void Update()
    {
        // Only the sides get a 3 unit margin: a limit 20 wide removes the object past x 13 or -13.
        if (gameObject.transform.position.y <= -WorldVertExtent || gameObject.transform.position.y >= (WorldVertExtent) || gameObject.transform.position.x >= (WorldHorzExtent + 3) || gameObject.transform.position.x <= (-WorldHorzExtent - 3))
        {
            Destroy(gameObject);
        }
    }
}

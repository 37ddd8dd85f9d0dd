/*
 * Destroys its object once it reaches the edge of the Arena-tagged sprite, treating the arena as
 * centred on the world origin.
 */
using UnityEngine;

public class GenericDestroyIfLeaveArena : MonoBehaviour
{

    void Update() {
        // Extents are half the sprite size: with extents.x of 8 the object is destroyed at x ≥ 7.9
        // or x ≤ −7.9, and the 0.1 margin applies only to x.
        if (gameObject.transform.position.y <= -(GameObject.FindWithTag("Arena").GetComponent<SpriteRenderer>().bounds.extents.y)
                || gameObject.transform.position.y >= (GameObject.FindWithTag("Arena").GetComponent<SpriteRenderer>().bounds.extents.y)
                || gameObject.transform.position.x >= (GameObject.FindWithTag("Arena").GetComponent<SpriteRenderer>().bounds.extents.x- 0.1f)
                || gameObject.transform.position.x <= -(GameObject.FindWithTag("Arena").GetComponent<SpriteRenderer>().bounds.extents.x - 0.1f)) {

            Destroy(gameObject);
        }
    }
}

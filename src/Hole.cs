/*
 * Trigger that starts a fall for whatever tagged object enters it, passing its three flags on
 * unchanged. The player falls through PlayerUnit, and every other tagged object falls through the
 * GravityFall singleton.
 */
using UnityEngine;

public class Hole : MonoBehaviour
{
    private GameObject PlayerObject;
    public bool IsPotHole = false;
    public bool IsTop = false;
    public bool ChangingOrderLayer = true;

    private void OnTriggerEnter2D(Collider2D collider) {

        if (collider.gameObject.CompareTag("Player")) {
            collider.GetComponent<PlayerUnit>().IsFalling(ChangingOrderLayer, IsPotHole, IsTop);
        }

        // BoulderHeart and DefBoss colliders sit on child objects, so the parent is the one made
        // to fall.
        if (collider.gameObject.CompareTag("BoulderHeart")) {
            GravityFall.instance.IsFalling(collider.transform.parent.gameObject, ChangingOrderLayer, IsPotHole, IsTop);
        }

        if (collider.gameObject.CompareTag("Enemy")) {
            GravityFall.instance.IsFalling(collider.gameObject, ChangingOrderLayer, IsPotHole, IsTop);
            // Only the first MonoBehaviour that GetComponent finds is disabled, so component order
            // decides which script stops.
            collider.GetComponent<MonoBehaviour>().enabled = false;
        }

        if (collider.gameObject.CompareTag("DefBoss") ) {

            GravityFall.instance.IsFalling(collider.transform.parent.gameObject, ChangingOrderLayer, IsPotHole, IsTop);
            collider.transform.parent.GetComponent<MonoBehaviour>().enabled = false;
        }
    }
}

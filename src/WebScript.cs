/*
 * Marks the assigned player as in the web on its PlayerController for every physics step it
 * overlaps this trigger, and clears the mark when it leaves.
 */
using UnityEngine;

public class WebScript : MonoBehaviour
{
    public GameObject PlayerUnit;

    void OnTriggerStay2D(Collider2D Collision)
    {
        if (Collision.gameObject == PlayerUnit)
        {
            PlayerUnit.GetComponent<PlayerController>().isInWeb = true;
        }

    }

    void OnTriggerExit2D(Collider2D Collision)
    {
        if (Collision.gameObject == PlayerUnit)
        {
            PlayerUnit.GetComponent<PlayerController>().isInWeb = false;
        }
    }
}

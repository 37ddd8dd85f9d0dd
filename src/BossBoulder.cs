/*
 * Holds a falling flag that starts false and, once set, stays true.
 */
using UnityEngine;

public class BossBoulder : MonoBehaviour
{
    private bool isFalling = false;


    public void SetIsFallingToTrue()
    {
        isFalling = true;
    }

    public bool GetFallingStatus()
    {
        return isFalling;
    }
}

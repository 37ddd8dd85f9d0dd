/*
 * Removes its own game object when DestroyThisObject is called.
 */
using UnityEngine;

public class DestroyVFXOnCall : MonoBehaviour
{
    public void DestroyThisObject()
    {
        Destroy(gameObject);
    }
}

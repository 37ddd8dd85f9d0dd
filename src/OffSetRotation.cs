using UnityEngine;

/// <summary>
/// Keeps this object's world rotation unturned while its parent turns.
/// </summary>
public class OffSetRotation : MonoBehaviour
{
    void Update()
    {
        transform.rotation = Quaternion.identity;
    }
}

/*
 * Switches this object's Animator to surrendering by setting its IsSurrendering bool.
 */
using UnityEngine;

public class PrinceAnimControl : MonoBehaviour
{
    public void IsSurrendering()
    {
        GetComponent<Animator>().SetBool("IsSurrendering", true);
    }
}

/*
 * Steps a cannon double's animator from IsEntering to IsEnded, then activates OriginalCannon and
 * deactivates itself.
 */
using UnityEngine;

public class CannonAnimDoubles : MonoBehaviour
{
    public GameObject OriginalCannon;
    public void isEnteringTrue()
    {
        GetComponent<Animator>().SetBool("IsEntering", true);
    }

    public void isEndedTrue()
    {
        GetComponent<Animator>().SetBool("IsEntering", false);
        GetComponent<Animator>().SetBool("IsEnded", true);
    }

    public void SummonOriginalCannon()
    {
        OriginalCannon.SetActive(true);
        // Deactivating this object comes after enabling OriginalCannon, so the cannon stays
        // visible during the swap.
        gameObject.SetActive(false);
    }
}

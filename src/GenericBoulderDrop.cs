using UnityEngine;

/// <summary>
/// Animated double of a boulder or of the boss, dropped in during the boss 01 intro.
/// </summary>
public class GenericBoulderDrop : MonoBehaviour
{
    public GameObject OriginalUnit;

    public void SetIsEnteringToTrue()
    {
        GetComponent<Animator>().SetBool("IsEntering", true);
    }

    /// <summary>
    /// Called from an animation event at the end of the drop: swaps this double for the real unit.
    /// </summary>
    public void SummonOriginalUnit()
    {
        OriginalUnit.SetActive(true);
        gameObject.SetActive(false);
    }
}

using UnityEngine;

/// <summary>
/// The "tap to advance" arrow it sits on, shown or hidden by the intros.
/// </summary>
public class ArrowVisibilityToggler : MonoBehaviour
{
    public static ArrowVisibilityToggler instance;

    private void Awake()
    {
        instance = this;
    }

    public void ToggleVisibility(bool isVisible)
    {
        gameObject.SetActive(isVisible);
    }
}

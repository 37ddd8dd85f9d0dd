using UnityEngine;
using UnityEngine.UI;

public class CannonHealthUIScript : MonoBehaviour
{

    public GameObject HealthBarUI;
    private Image ImageBar;

    public GameObject CannonHeartUnit;
    // Start is called before the first frame update
    void Start()
    {
        ImageBar = HealthBarUI.GetComponent<Image>();        
    }

    // Update is called once per frame
    void Update()
    {
        // Health can drop below zero, and Image clamps fillAmount to 0..1, so the bar then stays
        // empty.
        ImageBar.fillAmount = CannonHeartUnit.GetComponent<CannonHeart>().GetHealthRatio();

    }
}

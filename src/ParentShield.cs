using UnityEngine;

public class ParentShield : MonoBehaviour
{
    GameObject DefBoss;
    // Start is called before the first frame update
    void Start()
    {
        DefBoss = GameObject.FindGameObjectWithTag("DefBoss");
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the DefBoss position and facing every frame, so the shield follows it without
        // being parented.
        transform.position = new Vector3(DefBoss.transform.position.x, DefBoss.transform.position.y, DefBoss.transform.position.z);
        transform.up = DefBoss.transform.up;
    }
}

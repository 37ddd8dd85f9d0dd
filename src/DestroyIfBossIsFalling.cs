/*
 * Removes this object once the boss's first child reports that it is falling, or when no boss has
 * been found; the boss is looked up again every frame.
 */
using UnityEngine;

public class DestroyIfBossIsFalling : MonoBehaviour
{
    private GameObject Boss01Anim;

    // Start is called before the first frame update
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("Boss01") != null)
        {
            Boss01Anim = GameObject.FindGameObjectWithTag("Boss01").transform.GetChild(0).gameObject;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindGameObjectWithTag("Boss01") != null)
        {
            Boss01Anim = GameObject.FindGameObjectWithTag("Boss01").transform.GetChild(0).gameObject;
        }

        // The cached child of a destroyed boss compares equal to null in Unity, so this object
        // goes too.
        if (Boss01Anim != null)
        {
            if (Boss01Anim.GetComponent<Boss01AnimScript>().isFalling)
            {
                Destroy(gameObject);
            }
        }
        else
            Destroy(gameObject);
    }
}

/*
 * Highlights a button while the pointer is over its collider and starts the game on a left click,
 * switching Animator states on entry and exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayButton : MonoBehaviour {
    public bool isMouseOver = false;
    public bool isClicked = false;
    protected Animator anim;

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
    }

    protected virtual void OnMouseOver()
    {
        isMouseOver = true;
        anim.Play("ButtonACTIVE", 0);

        // OnMouseOver runs every hovered frame, but GetMouseButtonDown is true only on the press
        // frame, so the load is requested once per click.
        if (Input.GetMouseButtonDown(0))
        {
                      SceneManagerScript.Instance.LoadStartGame();
        }
    }

    void OnMouseExit()
    {
        isMouseOver = false;
        anim.Play("ButtonINACTIVE", 0);
    }
}

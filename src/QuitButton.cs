/*
 * Hover handler reusing PlayButton that quits through SceneManagerScript on a left click.
 */
using UnityEngine;

public class QuitButton : PlayButton
{
    protected override void OnMouseOver() {
        isMouseOver = true;

        // GetMouseButtonDown is true only on the press frame, so one click makes one quit call.
        if (Input.GetMouseButtonDown(0)) {
            SceneManagerScript.Instance.LoadQuitGame();
        }
    }
}

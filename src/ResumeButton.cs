/*
 * Same hover handling as PlayButton, but a left click while hovering unpauses the game.
 */
using UnityEngine;

public class ResumeButton : PlayButton
{
    protected override void OnMouseOver() {
        isMouseOver = true;

        if (Input.GetMouseButtonDown(0)) {
            SceneManagerScript.Instance.UnpauseGame();
        }
    }
}

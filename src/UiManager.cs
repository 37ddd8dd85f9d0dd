/*
 * Entry points for UI buttons, each forwarding to SceneManagerScript except QuitGame, which calls
 * Application.Quit. Instance is set in Awake, so the last UiManager to wake is the one stored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UiManager : MonoBehaviour
{
    public static UiManager Instance;

    private void Awake() {
        Instance = this;
    }

    public void LoadScene(int index) {
        SceneManagerScript.Instance.LoadScene(index);
    }

    public void QuitGame() {
        Application.Quit();
    }

    public void LoadFirststage() {
        SceneManagerScript.Instance.LoadStartGame();
    }

    public void ContinueGame() {
        SceneManagerScript.Instance.UnpauseGame();
    }

    public void ReturnToMainMenu() {
        Debug.Log("MAINMENU");
        SceneManagerScript.Instance.LoadMenuScreen();
    }
}

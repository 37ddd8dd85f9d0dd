using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes by build order (0 main menu, 1 stage one, 2 boss 01 stage, 3 finale, 4 ending screen),
/// freezes the player during intros and pauses on Escape.
/// </summary>
public class SceneManagerScript : MonoBehaviour
{
    public static SceneManagerScript Instance;

    public GameObject PauseMenu;

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && PauseMenu != null)
        {
            Time.timeScale = 0;
            PauseMenu.SetActive(true);
        }
    }

    /// <summary>
    /// A scene loaded from the pause menu starts unpaused.
    /// </summary>
    public void LoadScene(int index)
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(index);
    }

    public void LoadMenuScreen()
    {
        LoadScene(0);
    }

    public void LoadStartGame()
    {
        LoadScene(1);
    }

    public void LoadStageClear()
    {
        LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void LoadQuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Takes the player's control away; scaled time keeps running, so the intros' waits go on.
    /// </summary>
    public void freezeGameDuringStart()
    {
        SetPlayerControl(false);
    }

    public void UnpauseGame()
    {
        Time.timeScale = 1;
        if (PauseMenu != null)
        {
            PauseMenu.SetActive(false);
        }
        SetPlayerControl(true);
    }

    private void SetPlayerControl(bool isInControl)
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            player.GetComponent<PlayerController>().SetPlayerControl(isInControl);
        }
    }
}

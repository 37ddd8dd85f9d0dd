using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The player's knockback meter, kept in PlayerDataSingleton with the lives so both survive scene
/// loads. A fall costs a life; once the fall has removed the player the stage restarts, or with no
/// lives left the game resets to the main menu.
/// </summary>
public class PlayerUnit : BumperUNIT
{
    private bool isClearingStage;
    private bool isFalling;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        CurrentkbLvl = PlayerDataSingleton.Instance.GetPlayerKBbar();
    }

    protected override void Update()
    {
        base.Update();
        PlayerDataSingleton.Instance.SetPlayerKBbar(CurrentkbLvl);
    }

    public void IsFalling(bool changingOrderLayer, bool isPotHole, bool isTop)
    {
        if (isClearingStage || isFalling)
            return;

        isFalling = true;
        GetComponent<PlayerController>().SetPlayerControl(false);
        GravityFall.instance.IsFalling(gameObject, changingOrderLayer, isPotHole, isTop);
        PlayerDataSingleton.Instance.SetPlayerLives(PlayerDataSingleton.Instance.GetPlayerLives() - 1);
    }

    public void SetIsclearingStage(bool isClearingStageInput)
    {
        isClearingStage = isClearingStageInput;
    }

    private void OnDestroy()
    {
        if (!isFalling || SceneManagerScript.Instance == null)
            return;

        if (PlayerDataSingleton.Instance.GetPlayerLives() > 0)
        {
            SceneManagerScript.Instance.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        else
        {
            PlayerDataSingleton.Instance.GlobalReset();
            SceneManagerScript.Instance.LoadMenuScreen();
        }
    }
}

/*
 * Keeps player lives and the KB bar value in one static instance that outlives any scene object;
 * GlobalReset returns lives to 3.
 */
using UnityEngine;

public class PlayerDataSingleton {
    /// <summary>
    /// Created when the class is first used and shared by all callers through Instance.
    /// </summary>
    private static readonly PlayerDataSingleton PlayerDataSingletonInstance = new PlayerDataSingleton();
    private float PlayerCurrentKBBar;
    private float PlayerMinKBBar;

    private int PlayerLives = 3;

    public static PlayerDataSingleton Instance {
        get {
            return PlayerDataSingletonInstance;
        }
    }

    //Player Lives
    public int GetPlayerLives() {
        return PlayerLives;
    }
    public void SetPlayerLives(int PlayerLiveInput) {
        PlayerLives = PlayerLiveInput;
    }

    //Player kB bar
    public float GetPlayerKBbar() {
        return PlayerCurrentKBBar;
    }

    public void SetPlayerKBbar(float KBvalueInput) {
        PlayerCurrentKBBar = KBvalueInput;
    }
    /// <summary>
    /// The KB bar is reset to the player's kbMinLimit only when a Player-tagged object exists;
    /// otherwise it keeps its value.
    /// </summary>
    public void GlobalReset() {
        PlayerLives = 3;
        if(GameObject.FindGameObjectWithTag("Player") != null) {
            PlayerCurrentKBBar = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerUnit>().kbMinLimit;

        }
    }
}

/*
 * Runs the finale level as a state machine driven from Update: an opening run of dialogues and
 * camera pans, a fight-start banner, and a second phase where the camera pans to a gate and a boss
 * enters, then an ending that moves to stage clear. RunFirstDialogueEnum acts on the integer
 * currentState each frame, and states move on by key press, by coroutine timers or by calls to the
 * public SetCurrentState. WaitBeforeNextState shares the MoveCameraOnce flag with SetCurrentState
 * so that a per-frame call starts only one timer per state. Once the boss double is spawned,
 * RunFinaleBoss also runs each frame and sends the machine to the ending state when the boss is
 * gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameDirectorFinale : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the most recently awakened director is the one other scripts reach through
    /// this field.
    /// </summary>
    public static GameDirectorFinale instance;
    /// <summary>
    /// The value 22 matches the boss-spawn case of the state switch; nothing in this class reads
    /// the enum.
    /// </summary>
    public enum eBaseBossState { ESTABILISHCONTROL = 22 }
    public List<GameObject> listOfFirstDialogues;
    public List<GameObject> listOfFightQueue;
    public GameObject PlayerUICanvas;
    public GameObject PrinceUnit;
    public List<GameObject> ListOfOriginalCannons;

    public AudioClip trumphetSFX;
    public AudioClip BellSFX;
    /// <summary>
    /// Selects the case in RunFirstDialogueEnum: 0 to 10 are the opening and ending, 20 to 23 the
    /// gate and boss phase, and 200 (or any other unmatched value) falls to the default case.
    /// </summary>
    private int currentState;
    /// <summary>
    /// Length in seconds of the countdown shown with the fifth dialogue in state 9; it is copied
    /// into currentTimer once in Start and never refilled.
    /// </summary>
    private float timerDuration = 4.5f;

    private bool isDialoguesEnded;
    private bool isFightQueueActive;
    private Vector3 TargetPosition;
    /// <summary>
    /// Guard read by WaitBeforeNextState; it stays true after the first timer starts until
    /// SetCurrentState clears it.
    /// </summary>
    private bool MoveCameraOnce;

    public List<GameObject> ListOfCannonDoubles;
    /// <summary>
    /// Keeps state 5 from starting a new unguarded WaitBeforeNextState2 coroutine on every frame.
    /// </summary>
    private bool SummonCannonOnce;
    private float currentTimer;

    public GameObject PrinceAnimator;

    /// <summary>
    /// Becomes true in state 22 and is not cleared, so from then on Update calls RunFinaleBoss
    /// every frame.
    /// </summary>
    private bool isBossDoubleSpawned;
    private int CurrentBossSceneState;
    public GameObject GateUnit;
    private Vector3 GatePosition;
    public GameObject BossAnimDouble;
    public GameObject BossUnitPrefab;
    private GameObject Boss02SpawnedUnit;
    /// <summary>
    /// Marks that state 23 has done its one-time handoff; RunFinaleBoss also waits for it before
    /// checking for the boss.
    /// </summary>
    private bool isPlayerResetted;
    private bool isGatePhaseStarted;

    private void Awake() {
        instance = this;
    }

    // Start is called before the first frame update
    void Start() {
        // The countdown is set here and not refilled, so state 9 waits 4.5 seconds only the first
        // time it is reached.
        currentTimer = timerDuration;

        //Disable next arrow
        ArrowVisibilityToggler.instance.ToggleVisibility(false);

        foreach (GameObject dialogue in listOfFirstDialogues) {
            if (dialogue.activeInHierarchy) {
                dialogue.SetActive(false);
            }
        }
        if (PlayerUICanvas.activeInHierarchy) {
            PlayerUICanvas.SetActive(false);
        }
        if (ListOfOriginalCannons != null) {
            foreach (GameObject cannon in ListOfOriginalCannons) {
                if (cannon.activeInHierarchy) {
                    cannon.SetActive(false);
                }
            }
        }
        // The camera keeps its own z so the pan changes only x and y, and the target sits 1.5
        // units below the prince; for example, a prince at (2, 4, 0) with the camera at z -10
        // gives (2, 2.5, -10).
        TargetPosition = PrinceUnit.transform.position;
        TargetPosition.z = Camera.main.transform.position.z;
        TargetPosition.y -= 1.5f;

        // Same method as TargetPosition but 3 units below the gate, used by the pan in state 20.
        GatePosition = GateUnit.transform.position;
        GatePosition.z = Camera.main.transform.position.z;
        GatePosition.y -= 3.0f;
    }

    // Update is called once per frame
    void Update() {
        if (!isDialoguesEnded) {
            RunFirstDialogueEnum();
        }
        if (isBossDoubleSpawned) {
            RunFinaleBoss();
        }
        // With every real cannon destroyed, the gate phase starts once.
        if (!isGatePhaseStarted && ListOfOriginalCannons.TrueForAll(cannon => cannon.activeInHierarchy && cannon.GetComponentInChildren<CannonAttack>().isDestroyed)) {
            isGatePhaseStarted = true;
            SetCurrentState(20, true, true);
        }
    }

    /// <summary>
    /// Each call handles one frame of the current state. Dialogue states show their panel if hidden
    /// and advance on any key press. Timed states start a coroutine that writes currentState later.
    /// </summary>
    private void RunFirstDialogueEnum() {
        switch (currentState) {
            case 0: {
                    if (!listOfFirstDialogues[0].activeInHierarchy) {
                        listOfFirstDialogues[0].SetActive(true);
                    }
                    SceneManagerScript.Instance.freezeGameDuringStart();
                    CannonAttack.isCannonFrozen = true;
                    // Key presses are checked only in the frame the panel first shows or later, so
                    // one press hides this panel and moves to the next state.
                    if (Input.anyKeyDown) {
                        listOfFirstDialogues[0].SetActive(false);
                        currentState = 1;
                    }
                    break;
                }
            case 1: {
                    SceneManagerScript.Instance.freezeGameDuringStart();
                    Camera.main.GetComponent<CameraScript>().enabled = false;
                    // With a lerp factor of 1.5 × deltaTime, at 60 fps the camera covers 2.5% of
                    // the remaining distance each frame, so it eases toward the target and slows
                    // as it nears it.
                    Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, TargetPosition, 1.5f * Time.deltaTime);
                    // Called every frame in this state; only the first call waits, and 4 seconds
                    // later it sets state 2 while the pan keeps running.
                    StartCoroutine(WaitBeforeNextState(4.0f, 2));
                    break;
                }
            case 2: {
                    SceneManagerScript.Instance.freezeGameDuringStart();
                    if (!listOfFirstDialogues[1].activeInHierarchy) {
                        AudioSource.PlayClipAtPoint(trumphetSFX, Camera.main.transform.position);
                        listOfFirstDialogues[1].SetActive(true);
                    }
                    if (Input.anyKeyDown) {
                        listOfFirstDialogues[1].SetActive(false);
                        currentState = 3;
                    }
                    break;
                }
            case 3: {
                    SceneManagerScript.Instance.freezeGameDuringStart();
                    if (!listOfFirstDialogues[2].activeInHierarchy) {
                        listOfFirstDialogues[2].SetActive(true);
                    }
                    if (Input.anyKeyDown) {
                        listOfFirstDialogues[2].SetActive(false);
                        currentState = 4;
                    }
                    break;
                }
            case 4: {
                    SceneManagerScript.Instance.freezeGameDuringStart();
                    if (!listOfFirstDialogues[3].activeInHierarchy) {
                        listOfFirstDialogues[3].SetActive(true);
                    }
                    if (Input.anyKeyDown) {
                        listOfFirstDialogues[3].SetActive(false);
                        currentState = 5;
                    }
                    break;
                }
            case 5: {
                    SceneManagerScript.Instance.freezeGameDuringStart();
                    // WaitBeforeNextState2 has no guard of its own, so this flag ensures one 3.5
                    // second wait before state 6.
                    if (!SummonCannonOnce) {
                        foreach (GameObject cannon in ListOfCannonDoubles) {
                            cannon.GetComponent<CannonAnimDoubles>().isEnteringTrue();
                        }
                        StartCoroutine(WaitBeforeNextState2(3.5f, 6));
                        SummonCannonOnce = true;
                    }
                    break;
                }
            case 6: {
                    SceneManagerScript.Instance.freezeGameDuringStart();
                    // Snaps the camera back to a fixed position and gives it back to CameraScript
                    // before the fight banner.
                    Camera.main.transform.position = new Vector3(0, 0, -10f);
                    Camera.main.GetComponent<CameraScript>().enabled = true;
                    currentState = 7;
                    break;
                }
            case 7: {
                    SceneManagerScript.Instance.freezeGameDuringStart();
                    // The flag stops the banner coroutine from restarting each frame; that
                    // coroutine, not this case, moves the state to 200.
                    if (!isFightQueueActive) {
                        StartCoroutine(FightQueueEnum());
                        isFightQueueActive = true;
                    }
                    break;
                }
            case 8: {
                    if (GameObject.FindGameObjectsWithTag("Cannon") != null) {
                        foreach (GameObject cannon in GameObject.FindGameObjectsWithTag("Cannon")) {
                            cannon.GetComponent<CannonHeart>().CurrentHealth = 0;
                        }
                    }
                    //Camera pan towards boss position
                    DestroyAllImpendingBombs();
                    // Puts the player into its stage-clearing mode while the camera pans to the
                    // prince.
                    GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerUnit>().SetIsclearingStage(true);
                    Camera.main.GetComponent<CameraScript>().enabled = false;
                    Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, TargetPosition, 1.5f * Time.deltaTime);
                    // SetCurrentState reset MoveCameraOnce, so this 2 second wait starts once.
                    StartCoroutine(WaitBeforeNextState(2f, 9));
                    PrinceAnimator.GetComponent<PrinceAnimControl>().IsSurrendering();
                    break;
                }
            case 9: {
                    Debug.Log("Scene is 3");
                    if (!listOfFirstDialogues[4].activeInHierarchy) {
                        listOfFirstDialogues[4].SetActive(true);
                    }
                    // Counts down from 4.5 seconds with the dialogue showing, then hides it and
                    // moves to state 10.
                    if (currentTimer > 0) {
                        currentTimer -= Time.deltaTime;
                    } else {
                        listOfFirstDialogues[4].SetActive(false);
                        currentState = 10;
                    }
                    break;
                }
            case 10: {
                    // Stops further calls from Update before the stage-clear load is requested, so
                    // the load is asked for once.
                    isDialoguesEnded = true;
                    SceneManagerScript.Instance.LoadStageClear();
                    break;
                }
            //Phase 2 of Dialogue for Finale Boss
            case 20: {
                    DestroyAllImpendingBombs();
                    CannonAttack.isCannonFrozen = true;
                    PlayerUICanvas.SetActive(false);
                    GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().SetPlayerControl(false);
                    Camera.main.GetComponent<CameraScript>().enabled = false;
                    Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, GatePosition, 1.5f * Time.deltaTime);
                    // SetCurrentState reset MoveCameraOnce, so the 3 second wait below starts once;
                    // later frames in this state only keep panning.
                    StartCoroutine(WaitBeforeNextState(3.0f, 21));
                    break;
                }
            case 21: {
                    DestroyAllImpendingBombs();
                    // Only sets the gate animator flag each frame; this switch gives no next state
                    // here, so leaving 21 depends on a call to SetCurrentState.
                    GateUnit.GetComponent<Animator>().SetBool("isGateOpen", true);
                    break;
                }
            case 22: {
                    DestroyAllImpendingBombs();
                    if (!isBossDoubleSpawned) {
                        Vector3 temp = GateUnit.transform.position;
                        temp.y -= 0.5f;
                        Boss02SpawnedUnit = Instantiate(BossAnimDouble, temp, transform.rotation);
                        isBossDoubleSpawned = true;
                    }
                    break;
                }
            case 23: {
                    if (!isPlayerResetted) {
                        PlayerUICanvas.SetActive(true);
                        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().SetPlayerControl(true);
                        // The camera jumps to the player's x and y at z -15 before CameraScript
                        // takes over again.
                        Camera.main.transform.position = new Vector3(GameObject.FindGameObjectWithTag("Player").transform.position.x, GameObject.FindGameObjectWithTag("Player").transform.position.y, -15.0f);
                        Camera.main.GetComponent<CameraScript>().enabled = true;
                        isPlayerResetted = true;
                        CannonAttack.isCannonFrozen = false;
                        Instantiate(BossUnitPrefab, Boss02SpawnedUnit.transform.position, Quaternion.identity);
                        Destroy(Boss02SpawnedUnit);
                    }
                    break;
                }
            // Reached after the fight banner sets state 200. It unpauses, lets cannons fire, shows
            // the UI and arrow, and sets isDialoguesEnded so Update stops calling this method
            // until SetCurrentState clears it.
            default: {
                    SceneManagerScript.Instance.UnpauseGame();
                    CannonAttack.isCannonFrozen = false;
                    isDialoguesEnded = true;
                    PlayerUICanvas.SetActive(true);

                    //Enable Arrow
                    ArrowVisibilityToggler.instance.ToggleVisibility(true);
                    break;
                }
        }
    }
    /// <summary>
    /// Has a single active case: after the switch to state 8 it sets CurrentBossSceneState to 1,
    /// and the default case then does nothing on later frames.
    /// </summary>
    private void RunFinaleBoss() {
        switch (CurrentBossSceneState) {

            case 0: {
                    // Once the boss spawned in state 23 has fallen off, the finale moves on to the victory.
                    if (isPlayerResetted && GameObject.FindGameObjectWithTag("DefBoss") == null) {
                        CurrentBossSceneState = 1;
                        SetCurrentState(8, true, true);
                    }
                    break;
                }
            default: {

                    break;
                }
        }
    }
    /// <summary>
    /// Shows the first banner after 0.5 seconds and the second with the bell after another 1.2,
    /// then hides it 1.2 seconds later, 2.9 seconds in all, and sets state 200 to reach the default
    /// case.
    /// </summary>
    private IEnumerator FightQueueEnum() {
        yield return new WaitForSeconds(0.5f);
        if (!listOfFightQueue[0].activeInHierarchy) {
            listOfFightQueue[0].SetActive(true);
        }
        yield return new WaitForSeconds(1.2f);
        listOfFightQueue[0].SetActive(false);
        if (!listOfFightQueue[1].activeInHierarchy) {
            AudioSource.PlayClipAtPoint(BellSFX, Camera.main.transform.position);
            listOfFightQueue[1].SetActive(true);
        }
        yield return new WaitForSeconds(1.2f);
        listOfFightQueue[1].SetActive(false);
        currentState = 200;
    }

    /// <summary>
    /// The MoveCameraOnce check makes every call after the first a no-op until SetCurrentState
    /// clears the flag, so a state can call this each frame.
    /// </summary>
    IEnumerator WaitBeforeNextState(float duration, int NextState) {
        if (!MoveCameraOnce) {
            MoveCameraOnce = true;
            yield return new WaitForSeconds(duration);
            currentState = NextState;
        }
    }

    /// <summary>
    /// Has no guard, so each call sets its own timer; the caller must call it only once.
    /// </summary>
    IEnumerator WaitBeforeNextState2(float duration, int NextState) {
        yield return new WaitForSeconds(duration);
        currentState = NextState;
    }

    /// <summary>
    /// Jumps the machine to a given state from outside or from Update. With isHidingUI it hides the
    /// arrow, dialogues and player UI, and also the original cannons unless isEnding is true.
    /// </summary>
    public void SetCurrentState(int state, bool isHidingUI = true, bool isEnding = false) {
        if (isHidingUI) {

            //Turn off Tap Screen To Advance
            ArrowVisibilityToggler.instance.ToggleVisibility(false);

            foreach (GameObject dialogue in listOfFirstDialogues) {
                if (dialogue.activeInHierarchy) {
                    dialogue.SetActive(false);
                }
            }
            if (PlayerUICanvas.activeInHierarchy) {
                PlayerUICanvas.SetActive(false);
            }
            if (ListOfOriginalCannons != null) {
                if (!isEnding) {
                    foreach (GameObject cannon in ListOfOriginalCannons) {
                        if (cannon.activeInHierarchy) {
                            cannon.SetActive(false);
                        }
                    }
                }
            }
        }
        currentState = state;
        // Lets the new state's WaitBeforeNextState start once.
        MoveCameraOnce = false;
        // Clearing this flag makes Update start running RunFirstDialogueEnum again, so a call
        // after the default case resumes the sequence.
        isDialoguesEnded = false;
    }

    /// <summary>
    /// Removes every object tagged BombPoints, WarningZone or DeflectableAtk; states 8 and 20 to 22
    /// call it every frame so none left in the scene can hit the player during the cutscenes.
    /// </summary>
    private void DestroyAllImpendingBombs() {
        if (GameObject.FindGameObjectsWithTag("BombPoints") != null) {
            foreach (GameObject bomb in GameObject.FindGameObjectsWithTag("BombPoints")) {
                if (bomb != null) {
                    Destroy(bomb);
                }
            }
        }
        if (GameObject.FindGameObjectsWithTag("WarningZone") != null) {
            foreach (GameObject warningZone in GameObject.FindGameObjectsWithTag("WarningZone")) {
                if (warningZone != null) {
                    Destroy(warningZone);
                }
            }
        }
        if (GameObject.FindGameObjectsWithTag("DeflectableAtk") != null) {
            foreach (GameObject cannonball in GameObject.FindGameObjectsWithTag("DeflectableAtk")) {
                if (cannonball != null) {
                    Debug.Log("CannonBall Destroyed!");
                    Destroy(cannonball);
                }
            }
        }
    }
}

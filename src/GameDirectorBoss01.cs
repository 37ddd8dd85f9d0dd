/*
 * Runs the boss stage intro as a frame-driven state machine: Update checks CurrentState each frame
 * and starts one coroutine per state, and each coroutine advances CurrentState when its timed
 * steps finish. The sequence is a camera shake, three boulders dropping, the boss double entering,
 * then a two-cue fight announcement with a bell. The game is kept frozen through states 0–3. State
 * 4 restores the player UI and arrows, unpauses and parks the machine in state 5, which no case
 * handles, so Update then does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameDirectorBoss01 : MonoBehaviour
{
    public List<GameObject> listOfFightQueue;

    private int CurrentState;

    public List<GameObject> listOfBossBoulders;
    public GameObject BossDouble;

    private bool isFightQueueActive;
    private bool isStateCoroutineActive;

    public AudioClip BellSFX;

    public GameObject PlayerUI;
    public GameObject BossUnit;
    public List<GameObject> BossBoulderUnits;

    void Start()
    {
        // Freezing here, as well as in every intro state, keeps gameplay halted from the scene's
        // start until state 4 unpauses.
        SceneManagerScript.Instance.freezeGameDuringStart();
        //All list elements deactivates on startup of scene
        foreach (GameObject itemDialogue in BossBoulderUnits)
        {
            if (itemDialogue.activeInHierarchy)
            {
                itemDialogue.SetActive(false);
            }
        }
        if (BossUnit.activeInHierarchy)
        {
            BossUnit.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // States 0–2 start their coroutine once; it clears the guard as it moves the state on.
        switch (CurrentState)
        {
            case 0:
                // PlayerUI is optional; when it is set, it stays hidden together with the arrows
                // for the whole intro.
                SceneManagerScript.Instance.freezeGameDuringStart();
                ArrowVisibilityToggler.instance.ToggleVisibility(false);
                if(PlayerUI != null)
                {
                    if (PlayerUI.activeInHierarchy)
                    {
                         PlayerUI.SetActive(false);
                    }
                }
                if (!isStateCoroutineActive)
                {
                    StartCoroutine(StageStartShakeIEnum());
                    isStateCoroutineActive = true;
                }
                break;

            case 1:
                SceneManagerScript.Instance.freezeGameDuringStart();
                if (!isStateCoroutineActive)
                {
                    StartCoroutine(BossBoulderDropping());
                    isStateCoroutineActive = true;
                }
                break;

            case 2:
                SceneManagerScript.Instance.freezeGameDuringStart();
                if (!isStateCoroutineActive)
                {
                    StartCoroutine(BossEntrance());
                    isStateCoroutineActive = true;
                }
                break;

            case 3:
                SceneManagerScript.Instance.freezeGameDuringStart();
                // State 3 has its own guard, isFightQueueActive, which is never cleared, so the
                // fight cue runs once and FightQueueEnum moves straight to state 4.
                if (!isFightQueueActive)
                {
                    StartCoroutine(FightQueueEnum());
                    isFightQueueActive = true;
                }
                break;

            case 4:
                // Arrows are shown again only when PlayerUI exists and was hidden; moving to state
                // 5 straight after makes this block run for a single frame.
                if(PlayerUI != null)
                {
                    if (!PlayerUI.activeInHierarchy)
                    {
                        PlayerUI.SetActive(true);
                        ArrowVisibilityToggler.instance.ToggleVisibility(true);
                    }
                }
                SceneManagerScript.Instance.UnpauseGame();
                CurrentState = 5;
                break;

        }
    }

    private IEnumerator StageStartShakeIEnum()
    {
        SceneManagerScript.Instance.freezeGameDuringStart();
        // The 2.1 s wait outlasts the 2.0 passed to ShakeCameraForSec, so with the first 1 s,
        // state 1 begins about 3.1 s in.
        yield return new WaitForSeconds(1.0f);
        CameraScript.instance.ShakeCameraForSec(2.0f, 0.13f);
        yield return new WaitForSeconds(2.1f);
        CurrentState = 1;
        isStateCoroutineActive = false;
    }

    /// <summary>
    /// listOfBossBoulders needs at least three entries, each with a GenericBoulderDrop. They are
    /// released 0.5 s apart after a 1 s delay, and state 2 follows about 2.5 s after this coroutine
    /// starts.
    /// </summary>
    private IEnumerator BossBoulderDropping()
    {
        yield return new WaitForSeconds(1.0f);
        listOfBossBoulders[0].GetComponent<GenericBoulderDrop>().SetIsEnteringToTrue();
        yield return new WaitForSeconds(0.5f);
        listOfBossBoulders[1].GetComponent<GenericBoulderDrop>().SetIsEnteringToTrue();
        yield return new WaitForSeconds(0.5f);
        listOfBossBoulders[2].GetComponent<GenericBoulderDrop>().SetIsEnteringToTrue();
        yield return new WaitForSeconds(0.5f);
        CurrentState = 2;
        isStateCoroutineActive = false;
    }

    private IEnumerator BossEntrance()
    {
        yield return new WaitForSeconds(0.1f);
        BossDouble.GetComponent<GenericBoulderDrop>().SetIsEnteringToTrue();
        SceneManagerScript.Instance.freezeGameDuringStart();
        yield return new WaitForSeconds(0.5f);
        CurrentState = 3;
        isStateCoroutineActive = false;
    }

    /// <summary>
    /// listOfFightQueue needs two entries: the first cue shows after 2.5 s for 1.2 s, then the bell
    /// plays at the main camera and the second cue shows for 1.2 s, about 4.9 s in all.
    /// </summary>
    private IEnumerator FightQueueEnum()
    {
        yield return new WaitForSeconds(2.5f);
        if (!listOfFightQueue[0].activeInHierarchy)
        {
            listOfFightQueue[0].SetActive(true);
        }

        yield return new WaitForSeconds(1.2f);
        listOfFightQueue[0].SetActive(false);

        if (!listOfFightQueue[1].activeInHierarchy)
        {
            AudioSource.PlayClipAtPoint(BellSFX, Camera.main.transform.position);
            listOfFightQueue[1].SetActive(true);
        }

        yield return new WaitForSeconds(1.2f);
        listOfFightQueue[1].SetActive(false);
        CurrentState = 4;
    }
}

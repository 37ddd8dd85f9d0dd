/*
 * Runs the opening of the scene with build index 1: two dialogue panels, each held until a key is
 * pressed, then a timed two-cue fight announcement with a bell. After that the game unpauses and
 * the player UI, tutorial canvas and arrows appear. Update drives a currentState switch until
 * isDialoguesEnded is set, and FightQueueEnum moves the state to 3, which falls to the default
 * case. In any other scene nothing happens beyond Start hiding the UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    public static DialogueManager instance;

    public List<GameObject> listOfFirstDialogues;

    public List<GameObject> listOfFightQueue;

    public GameObject PlayerUICanvas;
    public GameObject TutorialCanvas;

    public AudioClip BellSFX;

    private int currentState;

    private bool isDialoguesEnded;

    private bool isFightQueueActive;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start hides the arrows, dialogues, player UI and optional tutorial canvas, so the
        // sequence decides when they appear.
        ArrowVisibilityToggler.instance.ToggleVisibility(false);
        //All list elements deactivates on startup of scene
        foreach (GameObject itemDialogue in listOfFirstDialogues)
        {
            if (itemDialogue.activeInHierarchy)
            {
                itemDialogue.SetActive(false);
            }
        }
        if (PlayerUICanvas.activeInHierarchy)
        {
            PlayerUICanvas.SetActive(false);
        }
        if (TutorialCanvas != null)
        {
            if (TutorialCanvas.activeInHierarchy)
            {
                TutorialCanvas.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isDialoguesEnded)
        {
            RunFirstDialogueEnum();
        }
    }

    private void RunFirstDialogueEnum()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1)
        {
            switch (currentState)
            {
                case 0:
                    if (!listOfFirstDialogues[0].activeInHierarchy)
                    {
                        listOfFirstDialogues[0].SetActive(true);
                    }
                    SceneManagerScript.Instance.freezeGameDuringStart();
                    // anyKeyDown is true only on the frame a key is pressed, so each press moves
                    // on by one panel.
                    if (Input.anyKeyDown)
                    {
                        listOfFirstDialogues[0].SetActive(false);
                        currentState = 1;
                    }
                    break;

                case 1:
                    if (!listOfFirstDialogues[1].activeInHierarchy)
                    {
                        listOfFirstDialogues[1].SetActive(true);
                    }
                    SceneManagerScript.Instance.freezeGameDuringStart();
                    if (Input.anyKeyDown)
                    {
                        listOfFirstDialogues[1].SetActive(false);
                        currentState = 2;
                    }
                    break;

                case 2:
                    SceneManagerScript.Instance.freezeGameDuringStart();
                    // The guard is never cleared, so the cue starts once, and state 2 keeps the
                    // game frozen until the cue sets state 3.
                    if (!isFightQueueActive)
                    {
                        StartCoroutine(FightQueueEnum());
                        isFightQueueActive = true;
                    }
                    break;

                // Runs for a single frame, because isDialoguesEnded stops Update from calling here
                // again.
                default:
                    SceneManagerScript.Instance.UnpauseGame();
                    isDialoguesEnded = true;
                    PlayerUICanvas.SetActive(true);
                    TutorialCanvas.SetActive(true);
                    ArrowVisibilityToggler.instance.ToggleVisibility(true);
                    break;
            }
        }
    }

    private IEnumerator FightQueueEnum()
    {
        // Timing: a 0.5 s delay, the first cue for 1.2 s, then the bell at the main camera and the
        // second cue for 1.2 s, about 2.9 s in all.
        yield return new WaitForSeconds(0.5f);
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
        currentState = 3;
    }
}

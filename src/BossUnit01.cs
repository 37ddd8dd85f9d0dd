/*
 * Keeps the boss on one boulder from a list and moves it to another when the player touches it,
 * when its boulder starts falling, or as boulders are lost. The count of objects tagged
 * BossBoulder sets the phase broadcast to child scripts: 2 with two left and 3 with one. A jump
 * flag drives a per-frame glide to the new boulder and notifies the animator and BossAttacks.
 * Destroying the boss, which happens once its boulder is gone, triggers the stage clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossUnit01 : MonoBehaviour
{
    private int NumberOfBossBoulderExisiting;

    public GameObject CurrentBoulderOn;
    public List<GameObject> ListOfBouldersInput;
    private List<GameObject> ListOfBoulders;
    public GameObject PlayerUnit;

    private float JumpingCD = 0.8f; // Temp Set to 0.8s
    private float CurrentJumpingCD;
    public bool isJumping = false;
    public bool isFalling = false;
    public bool PrioritizeAttack = false;

    public bool isFallingFromPotHole = false;
    public bool isFallingFromTop = false;

    private Animator anim;

    void OnDestroy()
    {
        if(SceneManagerScript.Instance != null)
        {
            SceneManagerScript.Instance.LoadStageClear();
        }     
    }

    void Start()
    {
        // This shares the inspector's list rather than copying it, so the removals below also
        // change ListOfBouldersInput.
        ListOfBoulders = ListOfBouldersInput;
        // Needs at least one boulder assigned, or the indexing throws.
        CurrentBoulderOn = ListOfBoulders[0];

        anim = GetComponent<Animator>();
    }

    void Update()
    {
        // Final BOSS STAGE
        if (GameObject.FindGameObjectsWithTag("BossBoulder").Length == 1)
        {
            if (CurrentBoulderOn.gameObject != null)
            {
                transform.position = CurrentBoulderOn.transform.position;
            }
            else
                Destroy(gameObject);

            BroadcastMessage("ChangeAttackPattern", 3);
        }
        else if (CurrentBoulderOn != null)
        {
            if (GameObject.FindGameObjectsWithTag("BossBoulder").Length == 2)
            {
                BroadcastMessage("ChangeAttackPattern", 2);
            }

            if (isJumping)
            {
                // A coroutine starts every frame while jumping; each one moves the boss 8% of the
                // remaining distance after 0.1 seconds, e.g. 2 units left becomes 1.84.
                StartCoroutine(Jumping());
            }
            else
            {
                transform.position = CurrentBoulderOn.transform.position;
            }
        }
        else
        {
            Destroy(gameObject);
        }

        if (CurrentJumpingCD > 0)
        {
            CurrentJumpingCD -= Time.deltaTime;
        }

        if (isJumping && CurrentBoulderOn != null)
        {
            // The glide never reaches the target exactly, so it snaps within 0.03 units to let the
            // equality check below end the jump.
            if (Vector3.Distance(transform.position, CurrentBoulderOn.transform.position) < 0.03f)
            {
                transform.position = CurrentBoulderOn.transform.position;
            }

            if (transform.position == CurrentBoulderOn.transform.position)
            {
                isJumping = false;
                transform.GetComponentInChildren<Boss01AnimScript>().IsNOTJumpingAnim();
            }
        }

        if(CurrentBoulderOn != null)
        {
            if(CurrentBoulderOn.GetComponent<BossBoulder>().GetFallingStatus())
            {
                RandomiseNextBoulder();
            }
        }

        // When the last listed boulder falls, the boss falls with it and is drawn behind other
        // sprites, deeper at -6 when falling from the top, or after a 0.5 second delay when
        // falling through a pothole.
        if(ListOfBoulders.Count == 1 && CurrentBoulderOn != null)
        {
            if(CurrentBoulderOn.GetComponent<BossBoulder>().GetFallingStatus())
            {
                transform.GetComponentInChildren<Boss01AnimScript>().IsFallingAnim();

                transform.GetComponentInChildren<SpriteRenderer>().sortingOrder = -3;

                if(isFallingFromTop)
                {
                    transform.GetComponentInChildren<SpriteRenderer>().sortingOrder = -6;
                }

                if (isFallingFromPotHole)
                {
                    StartCoroutine(ChangeLayerAgain());
                }             
            }
        }
    }


    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Touching the player makes the boss hop away at most once per 0.8 seconds, and not at all
        // while GiantSlam holds PrioritizeAttack.
        if(CurrentJumpingCD <= 0)
        {
            if (collider.gameObject == PlayerUnit)
            {
                if (PrioritizeAttack == true)
                    return;
                else
                {
                    RandomiseNextBoulder();
                    CurrentJumpingCD = JumpingCD;
                }                 
            }
        }
    }

    private void RemoveDestroyedBoulderFromList(GameObject BoulderToRemove)
    {
        ListOfBoulders.Remove(BoulderToRemove);
    }

    private void IsJumping()
    {
        isJumping = true;
        transform.GetComponentInChildren<Boss01AnimScript>().IsJumpingAnim();
        // Lets BossAttacks on this object or its children push its cooldown back because of the
        // jump.
        BroadcastMessage("ResetCDTimerOnJumping");
    }

    private void RandomiseNextBoulder()
    {
        // Walks back so that removing an entry skips none of the rest.
        for (int i = ListOfBoulders.Count - 1; i >= 0; i--)
        {
            // Destroyed boulders compare equal to null under Unity's rules, so this drops them
            // from the list.
            if (ListOfBoulders[i] == null)
                ListOfBoulders.Remove(ListOfBoulders[i]);
        }

        // Jumps only when another tagged boulder exists; the loop redraws until it lands on a
        // boulder other than the current one.
        if (GameObject.FindGameObjectsWithTag("BossBoulder").Length > 1)
        {
            GameObject newBoulder = CurrentBoulderOn;
            while (newBoulder == CurrentBoulderOn)
            {
                newBoulder = ListOfBoulders[Random.Range(0, ListOfBoulders.Count)];
                if (newBoulder != CurrentBoulderOn)
                {
                    CurrentBoulderOn = newBoulder;
                    newBoulder = null;
                    IsJumping();
                }
            }
        }
    }

    private IEnumerator Jumping()
    {
        yield return new WaitForSeconds(0.1f);
        if (CurrentBoulderOn != null)
            transform.position = Vector3.Lerp(transform.position, CurrentBoulderOn.transform.position, 0.08f);
    }

    private IEnumerator ChangeLayerAgain()
    {
        yield return new WaitForSeconds(0.5f);
        transform.GetComponentInChildren<SpriteRenderer>().sortingOrder = -6;
    }
}

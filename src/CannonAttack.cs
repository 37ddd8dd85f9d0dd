/*
 * Runs a turret's attack loop. After a start-up delay it aims at the player every frame, and each
 * time an interval timer runs out it picks one attack pattern and launches it as a coroutine that
 * spawns shells or bombs over time. Attack chooses the pattern from a random roll that two
 * counters can override, then rearms the timer with a base interval plus any extra time the chosen
 * coroutine set before its first yield. The static freeze flag halts timers and spawning in every
 * instance at once. SetIsDestroyToTrue stops further attacks, but aiming goes on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CannonAttack : MonoBehaviour
{
    /// <summary>
    /// Static, so freezing one cannon freezes every CannonAttack; it gates the whole Update and is
    /// checked again before spawns.
    /// </summary>
    public static bool isCannonFrozen = false;
    public GameObject PlayerUnit;
    public GameObject ArenaArea;
    /// <summary>
    /// Half-width and half-height of the arena sprite's world bounds, read once in Start; random
    /// and napalm bomb positions use them as offsets from the world origin.
    /// </summary>
    private float ArenaHorzExtent;
    private float ArenaVertExtent;


    public float delayDuration;
    private float currentDelayTimer;
    private float currentIntervalTimer;

    /// <summary>
    /// Extra seconds added to the next interval only; some coroutines set it and Attack clears it.
    /// </summary>
    private float extraIntervalTime;

    public GameObject CannonBallGenericPrefab;
    public GameObject BombPrefab;
    public GameObject CannonBallDEFLECTABLEPrefab;
    public GameObject GiantBombPrefab;

    public bool isAttacking;
    public bool isDestroyed;

    private Animator Anim;

    /// <summary>
    /// Base shot spacing in seconds; bomb patterns derive their waits from it, e.g. 0.5 - 0.3 = 0.2
    /// s wind-up and 0.5 - 0.2 = 0.3 s recovery.
    /// </summary>
    private float firingRate = 0.5f;
    private float intervalBeforeNextAtk = 7.0f;

    private int currentAttackState;
    private int DeflectableAttackCycle;
    private int NaplamBombAttackCycle;

    // Start is called before the first frame update
    void Start()
    {

        //set timers
        currentDelayTimer = delayDuration;
        // The first attack comes one second after the start-up delay ends.
        currentIntervalTimer = 1f;

        //0 is base and 1 is turret in hierarchy
        Anim = this.transform.parent.transform.GetChild(1).GetComponent<Animator>();


        //get arena sizing
        ArenaHorzExtent = ArenaArea.GetComponent<SpriteRenderer>().bounds.extents.x;
        ArenaVertExtent = ArenaArea.GetComponent<SpriteRenderer>().bounds.extents.y;

    }

    // Update is called once per frame
    void Update()
    {
        if (isCannonFrozen == false)
        {
            // Nothing, not even aiming, happens until delayDuration has run down.
            if (currentDelayTimer > 0) //delay then start cannon actions
            {
                currentDelayTimer -= Time.deltaTime;
            }
            else
            {
                //always look at player
                gameObject.transform.up = this.PlayerUnit.transform.position - gameObject.transform.position;

                // A destroyed cannon keeps turning toward the player, but its interval timer
                // stops, so Attack is never called again.
                if (isDestroyed == false)
                {
                    if (currentIntervalTimer > 0)
                    {
                        currentIntervalTimer -= Time.deltaTime;
                    }
                    else
                    {
                        Attack();
                    }
                }
            }

            if (isDestroyed == true)
            {
                isAttacking = false;
            }
            Anim.SetBool("IsAttacking", isAttacking);
        }
    }

    private void Attack()
    {

        // Integer Random.Range excludes the upper bound, so the roll is 1 to 4; states 0 and 5
        // come only from the counters below.
        currentAttackState = Random.Range(1, 5);


        if (NaplamBombAttackCycle == 5)
        {
            currentAttackState = 5;
            NaplamBombAttackCycle = 0;//reset
        }

        // Checked after the napalm override, so it wins when both trigger. Starting with both
        // counters at 0, attacks run random, random, generic, random, generic, napalm, generic,
        // random, generic, random. The eleventh finds napalm at 5 and deflectable at 2 at once, so
        // it fires generic shots and still zeroes the napalm counter.
        if (DeflectableAttackCycle == 2)
        {
            currentAttackState = 0;
            DeflectableAttackCycle = 0;//reset
        }

        switch (currentAttackState)
        {
            case 1:
                StartCoroutine(ShootGIANTBomb(1));
                break;

            case 2:
                StartCoroutine(ShootBombAOEHorz());
                break;

            case 3:
                StartCoroutine(ShootBombAOEVert());
                break;

            case 4:
                StartCoroutine(ShootBombAOERANDOM());
                break;

            case 5:
                StartCoroutine(NaplamBomb());
                break;

            default:
                StartCoroutine(ShootCannonGeneric(5));
                break;
        }

        DeflectableAttackCycle++;
        NaplamBombAttackCycle++;

        // StartCoroutine runs a coroutine up to its first yield at once, so the horizontal,
        // vertical and random patterns have already set extraIntervalTime here; e.g. horizontal
        // gives 7 + 2 = 9 seconds to the next attack.
        ResetIntervalTimerCD(extraIntervalTime);

        extraIntervalTime = 0;
    }

    private IEnumerator ShootCannonGeneric(int NumberOfShots)
    {
        for(int i = 0; i < NumberOfShots; i++)
        {
            // A shot skipped while frozen or destroyed is not made up later, and the loop moves on
            // without waiting.
            if (isCannonFrozen == false && isDestroyed == false)
            {
                Instantiate(CannonBallGenericPrefab, transform.position, transform.rotation);
                isAttacking = true;
                yield return new WaitForSeconds(firingRate);
            }
        }
        yield return new WaitForSeconds(intervalBeforeNextAtk);
    }

    private IEnumerator ShootGIANTBomb(int NumberOfShots)
    {
        for (int i = 0; i < NumberOfShots; i++)
        {
            if (isCannonFrozen == false)
            {
                isAttacking = true;
                yield return new WaitForSeconds(firingRate - 0.3f);
                // Spawns on the player's position after a 0.2 s wind-up, so it hits where the
                // player stands then, not where they stood when the attack began.
                Instantiate(GiantBombPrefab, this.PlayerUnit.transform.position, this.PlayerUnit.transform.rotation);
                yield return new WaitForSeconds(firingRate + 0.5f);
            }
        }
        yield return new WaitForSeconds(intervalBeforeNextAtk);
    }

    private IEnumerator ShootBombAOEHorz()
    {

        extraIntervalTime = 2;

        // Snapshot taken once; later bombs step from it even if the player moves.
        Vector2 TargetPosition = PlayerUnit.transform.position;
        for (int i = 0; i < 2; i++)
        {
            if(isCannonFrozen == false)
            {
                isAttacking = true;
                yield return new WaitForSeconds(firingRate - 0.3f);
                Instantiate(BombPrefab, TargetPosition, this.PlayerUnit.transform.rotation);
                TargetPosition.x += 3;
                yield return new WaitForSeconds(firingRate - 0.2f);
            }
        }
        //go back
        if (isCannonFrozen == false)
        {
            isAttacking = true;
            yield return new WaitForSeconds(firingRate - 0.3f);
            // After the loop x has moved +6, so subtracting 9 puts the third bomb 3 units left of
            // the start, giving bombs at 0, +3 and -3 around the snapshot.
            TargetPosition.x -= 9;
            Instantiate(BombPrefab, TargetPosition, this.PlayerUnit.transform.rotation);
        }
    }

    private IEnumerator ShootBombAOEVert()
    {

        extraIntervalTime = 2;

        Vector2 TargetPosition = PlayerUnit.transform.position;
        for (int i = 0; i < 2; i++)
        {
            if (isCannonFrozen == false)
            {
                isAttacking = true;
                yield return new WaitForSeconds(firingRate - 0.3f);
                Instantiate(BombPrefab, TargetPosition, this.PlayerUnit.transform.rotation);
                TargetPosition.y += 3;
                yield return new WaitForSeconds(firingRate - 0.2f);
            }
                
        }
        //go back
        if (isCannonFrozen == false)
        {
            isAttacking = true;
            yield return new WaitForSeconds(firingRate - 0.3f);
            // Same pattern on the y axis: bombs at 0, then +3, then -3 from the snapshot.
            TargetPosition.y -= 9;
            Instantiate(BombPrefab, TargetPosition, this.PlayerUnit.transform.rotation);
        }
    }

    private IEnumerator ShootBombAOERANDOM()
    {
        // Checked only once, so freezing mid-pattern does not stop the remaining bombs.
        if (isCannonFrozen == false)
        {

            extraIntervalTime = 3;

            isAttacking = true;
            yield return new WaitForSeconds(firingRate - 0.3f);
            Instantiate(BombPrefab, this.PlayerUnit.transform.position, this.PlayerUnit.transform.rotation);
            yield return new WaitForSeconds(firingRate - 0.2f);

            for (int i = 0; i < 4; i++)
            {
                isAttacking = true;
                yield return new WaitForSeconds(firingRate - 0.3f);
                // Four more bombs at uniformly random points within the arena extents around the
                // world origin, each with the same 0.2 s wind-up and 0.3 s recovery.
                Instantiate(BombPrefab, new Vector2(Random.Range(-1 * ArenaHorzExtent, ArenaHorzExtent), Random.Range(-1 * ArenaVertExtent, ArenaVertExtent)), this.PlayerUnit.transform.rotation);
                yield return new WaitForSeconds(firingRate - 0.2f);
            }
        }

    }

    private IEnumerator NaplamBomb()
    {
        if (isCannonFrozen == false)
        {
            // Columns start at x = -(halfWidth - 0.5) and step 2.2 to the right; rows start at
            // halfHeight - 2 and step 2.2 down.
            float TargetPosHorz = (ArenaHorzExtent - 0.5f);
            float TargetPosVert = (ArenaVertExtent - 2);

            for (int j = 0; j < 4; j++)
            {
                isAttacking = true;

                for (int i = 0; i < 5; i++)
                {
                    // Leaves three cells of the 4 by 5 grid empty in rows 1 and 2, but still
                    // advances the column so the gaps stay aligned, giving 17 bombs.
                    if ((j == 1 && i == 2) || (j == 2 && i == 1) || (j == 2 && i == 3))
                    {
                        TargetPosHorz -= 2.2f;
                    }
                    else
                    {
                        Instantiate(BombPrefab, new Vector2(-1 * TargetPosHorz, TargetPosVert), transform.rotation);
                        TargetPosHorz -= 2.2f;
                    }

                }

                TargetPosHorz = (ArenaHorzExtent - 0.5f);
                TargetPosVert -= 2.2f;


                // Rows appear 0.5 s apart, top to bottom.
                yield return new WaitForSeconds(firingRate);
            }
        }


    }

    private void ResetIntervalTimerCD(float extraIntervalTimeInput)
    {
        currentIntervalTimer = intervalBeforeNextAtk + extraIntervalTimeInput;
    }

    /// <summary>
    /// Called by CannonHeart once health is zero or below; it sets the flag Update reads and
    /// switches the turret animator to its destroyed state.
    /// </summary>
    public void SetIsDestroyToTrue()
    {
        isDestroyed = true;
        Anim.SetBool("IsDestroyed", isDestroyed);
    }
}

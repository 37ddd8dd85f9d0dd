/*
 * Aims the shooter at the player each frame and, when its cooldown runs out, starts an attack
 * coroutine picked from the boss phase. The coroutines fire bile prefabs singly or in five-way
 * spreads, and they hold fire while the parent BossUnit01 is jumping or its boulder falls. That
 * unit sets the phase through ChangeAttackPattern broadcasts and delays attacks through
 * ResetCDTimerOnJumping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossAttacks : MonoBehaviour
{
    private GameObject TargetToAtk;

    public GameObject BigBilePREFAB;
    private float bossState = 1f;
    private int CurrentAttackType;

    public float ShootingRate = 0.5f;
    public float BossAttackCD = 6f;
    public float BossRageCD = 4f;
    private float CurrentBossAttackCD;

    // Start is called before the first frame update
    void Start()
    {
        TargetToAtk = GameObject.FindGameObjectWithTag("Player");
        CurrentBossAttackCD = 3f;
    }

    public GameObject WarningGiantSlamFeedback;
    public GameObject Boss01Animator;

    // Update is called once per frame
    void Update()
    {
        transform.up = TargetToAtk.transform.position - transform.position;

        if(CurrentBossAttackCD <= 0)
        {
            if (bossState == 1f)
            {
                CurrentAttackType = 0;
            }

            if (bossState == 2f)
            {
                // Random.Range with ints excludes the upper bound, so phase 2 picks pattern 0 or 1
                // and phase 3 picks 2 to 5.
                CurrentAttackType = Random.Range(0, 2);
            }

            if (bossState == 3f)
            {
                CurrentAttackType = Random.Range(2, 6);
                // Phase 3 shortens every later cooldown to BossRageCD.
                BossAttackCD = BossRageCD;
            }

            switch (CurrentAttackType)
            {
                case 0:
                    StartCoroutine(AttackPattern1());
                    break;
                case 1:
                    StartCoroutine(AttackPattern2());
                    break;
                case 2:
                    StartCoroutine(AttackPattern3());
                    break;
                case 3:
                    StartCoroutine(AttackPattern4());
                    break;
                case 4:
                case 5:
                    // Rolls of 4 or 5, half of all phase 3 rolls, slam only if the player is
                    // within 3.2 units; otherwise the return skips ResetCDTimer, so the cooldown
                    // stays spent and a new roll happens next frame.
                    if (Vector2.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, transform.position) < 3.2f)
                            StartCoroutine(GiantSlam());                 
                    else
                        return;
                    break;
            }

            // Update does not wait for the started coroutine, so this cooldown alone spaces one
            // pattern from the next.
            ResetCDTimer();
        }
        else
        {
            CurrentBossAttackCD -= Time.deltaTime;
        }
    }

    private IEnumerator AttackPattern1()
    {
        // The two volleys overlap: the second starts 2 seconds in, while the first's eight shots,
        // spaced by ShootingRate, take 4 seconds at the default 0.5.
        StartCoroutine(ShootBile(8));

        yield return new WaitForSeconds(2f);

        StartCoroutine(ShootBile(5));

        yield return new WaitForSeconds(3f);
    }

    private IEnumerator AttackPattern2()
    {
        StartCoroutine(ShootBile(3));

        yield return new WaitForSeconds(ShootingRate * 4);

        StartCoroutine(FIVESpreadBileShot());

        yield return new WaitForSeconds(ShootingRate * 4);
    }

    private IEnumerator AttackPattern3()
    {
        StartCoroutine(FIVESpreadBileShot());

        yield return new WaitForSeconds(ShootingRate * 3);

        StartCoroutine(FIVESpreadBileShot());

        yield return new WaitForSeconds(ShootingRate * 6);
    }

    private IEnumerator AttackPattern4()
    {
        StartCoroutine(ShootBile(10));

        yield return new WaitForSeconds(2f);

        StartCoroutine(FIVESpreadBileShot());

        yield return new WaitForSeconds(ShootingRate * 3);
    }

    private IEnumerator ShootBile(int ShotsPerAtk)
    {
        for (int i = 0; i < ShotsPerAtk; i++)
        {
            // Each shot waits ShootingRate before firing; an iteration where the boss is jumping
            // or its boulder is falling fires nothing and waits nothing, so that shot is lost
            // rather than delayed.
            if(!gameObject.transform.GetComponentInParent<BossUnit01>().isJumping && !gameObject.transform.GetComponentInParent<BossUnit01>().CurrentBoulderOn.GetComponent<BossBoulder>().GetFallingStatus())
            {  
                yield return new WaitForSeconds(ShootingRate);

                Instantiate(BigBilePREFAB, transform.position, transform.rotation);
            }
        }

        yield return new WaitForSeconds(1f);
    }

    private IEnumerator FIVESpreadBileShot()
    {
        yield return new WaitForSeconds(ShootingRate);

        if(!gameObject.transform.GetComponentInParent<BossUnit01>().isJumping && !gameObject.transform.GetComponentInParent<BossUnit01>().CurrentBoulderOn.GetComponent<BossBoulder>().GetFallingStatus())
        {
            // Turns -60 and then +20 per shot, firing at -40, -20, 0, 20 and 40 degrees from the
            // aim; the leftover +40 is undone when Update re-aims next frame.
            transform.rotation *= Quaternion.Euler(0.0f, 0.0f, -60);

            for (int i = 0; i < 5; i++)
            {
                transform.rotation *= Quaternion.Euler(0.0f, 0.0f, 20f);
                Instantiate(BigBilePREFAB, transform.position, transform.rotation);
            }
        }       
    }

    private IEnumerator GiantSlam()
    {
        // Stops BossUnit01 from hopping to another boulder on player contact while the slam
        // warning shows.
        transform.GetComponentInParent<BossUnit01>().PrioritizeAttack = true;

        GameObject WarningZone = Instantiate(WarningGiantSlamFeedback, transform.position, transform.rotation);
        WarningZone.transform.SetParent(gameObject.transform);

        yield return new WaitForSeconds(3f);

        Destroy(WarningZone);

        if (gameObject != null)
        {
            // The slam animation plays only if the boulder has not started falling during the 3
            // second warning.
            if (!gameObject.transform.GetComponentInParent<BossUnit01>().CurrentBoulderOn.GetComponent<BossBoulder>().GetFallingStatus())
            {
                Boss01Animator.GetComponent<Boss01AnimScript>().BossIsJumpSlamming();
            }

            transform.GetComponentInParent<BossUnit01>().PrioritizeAttack = false;
        }
    }

    private void SwitchAttackMode(int AttackTypeNumber)
    {
        CurrentAttackType = AttackTypeNumber;
    }

    public void ResetCDTimerOnJumping()
    {
        // Raises the remaining cooldown to at least half of BossAttackCD and never lowers it; e.g.
        // with 6, a remaining 1 becomes 3 and a remaining 4 stays.
        if (CurrentBossAttackCD < (BossAttackCD / 2))
        {
            CurrentBossAttackCD = BossAttackCD / 2;
        }
    }

    private void ResetCDTimer()
    {
        CurrentBossAttackCD = BossAttackCD;
    }

    private void ChangeAttackPattern(int ModeInput)
    {
        bossState = ModeInput;
    }
}

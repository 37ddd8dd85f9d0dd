/*
 * Moves an enemy in two states. In WALK it chases the player until within targetDist, then
 * snapshots the player's position and switches to STOP. In STOP it is placed directly on a circle
 * of the given radius around that snapshot and swings back and forth along it. It returns to WALK
 * once the player is farther than targetDist. Like the hopper, it destroys itself outside the
 * world-limit bounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MantisAI : EnemyAI {



    float dist;
    public float radius = 0.5f;
    public float targetDist;
    public float distThresh;

	public float circspd = 0.5f; 

    Vector3 perpendVect;

	public bool offSetCenter = true;

    public Vector2 offSet;

    float curve;
    float counttime;


    Vector2 stopPos;

    ENEMYSTATE state;
    // Use this for initialization


    public override void Start() {

        base.Start();
        state = ENEMYSTATE.WALK;
    }

    // Update is called once per frame
    protected override void Update() {
        if (gameObject.CompareTag("Enemy"))
        {
            if ((gameObject.transform.position.y <= (-1 * GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.y))
                || (gameObject.transform.position.y >= GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.y)
                || (gameObject.transform.position.x >= GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.x +3)
                || (gameObject.transform.position.x <= (-1 * GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.x) -3))
            {
                DestroyEnemy();
            }
        }

        dist = Vector2.Distance(playerTransform.position, transform.position);

        switch (state)
        {
            case ENEMYSTATE.STOP:
                if (dist > targetDist)
                {
                    state = ENEMYSTATE.WALK;
                }
                else
                {
                    Strafe();
                }
                break;
            case ENEMYSTATE.WALK:
                Chase();
                if (dist < targetDist)
                {
                    stopPos = playerTransform.position;
                    // The chase direction's angle turned half a turn points from the snapshot back
                    // toward the enemy, so the orbit starts on the enemy's side of the player.
                    curve = Mathf.Atan2(targetDirection.y, targetDirection.x) - Mathf.PI;
                    state = ENEMYSTATE.STOP;
                }
                break;
        }
    }

    IEnumerator StrafeMovement()
    {
        float timePassed = 0.0f;

        while (timePassed < 2.0f)
        {
            MoveCW();
            timePassed += Time.deltaTime;
            yield return null;
        }
    }

    void Strafe()
    {
        counttime += Time.deltaTime;
        // A 4-second cycle: the angle rises for the first 2 seconds and falls for the next 2; on
        // the frame that passes 4, the timer resets without moving.
        if (counttime > 0 && counttime < 2)
        {
           MoveCW();
        }
        else if (counttime >= 2 && counttime < 4)
        {
            MoveCCW();
        }
        else if (counttime >= 4)
        {
            counttime = 0;
        }
    }

    void MoveCW()
    {
        Debug.Log("CW");
        // Velocity is cleared because the position is written directly each frame, and leftover
        // physics motion would pull it off the circle.
        rb.velocity = Vector3.zero;

        curve += circspd * Time.deltaTime;

        Vector2 offset = new Vector2(radius * Mathf.Cos(curve), radius * Mathf.Sin(curve));        
        // E.g. radius 0.5 and curve 0 place it 0.5 units right of stopPos; curve π/2 places it 0.5
        // units above.
        transform.position = new Vector2(stopPos.x + offset.x, stopPos.y + offset.y);
    }

    void MoveCCW()
    {
        Debug.Log("CCW");
        rb.velocity = Vector3.zero;
        curve -= circspd * Time.deltaTime;

        Vector2 offset = new Vector2(radius * Mathf.Cos(curve), radius * Mathf.Sin(curve));
        transform.position = new Vector2(stopPos.x + offset.x, stopPos.y + offset.y);
    }
}

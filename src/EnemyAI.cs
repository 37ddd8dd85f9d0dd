/*
 * Base for chasing enemies. Start gathers the rigidbody, an optional wave manager, the player and
 * three border markers that subclasses use to keep movement in bounds. Chase pushes toward the
 * player and stores the direction that RotateEnemy and subclass animation read. DestroyEnemy
 * reports the death to the wave manager, if any, before removing the object.
 */
using UnityEngine;

public class EnemyAI : BumperUNIT{

    protected bool isDead = false;
    protected WaveManager waveManager;

    protected Transform playerTransform;
    protected Vector2 targetDirection;

    //For map limitation

    protected Transform TLBorderTrans;
    protected Transform TRBorderTrans;
    protected Transform BLBorderTrans;



    public float speed;
    public float spdCompens;

    bool isFalling = false;

    public float sensitivity = 5f;

    // Start is called before the first frame update
    public virtual void Start(){
        rb = GetComponent<Rigidbody2D>();

        if (GameObject.FindWithTag("WaveController") != null)
        {
            GameObject CurrentWaveController = GameObject.FindWithTag("WaveController");
            waveManager = CurrentWaveController.GetComponent<WaveManager>();
        }
        


        // Unlike the wave controller, the player and the TL, TR and BL markers are looked up
        // without a null check, so each must exist.
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;

        //For map limitation
        TLBorderTrans = GameObject.FindGameObjectWithTag("TL").transform;
        TRBorderTrans = GameObject.FindGameObjectWithTag("TR").transform;
        BLBorderTrans = GameObject.FindGameObjectWithTag("BL").transform;

    }

    public virtual void Chase(){
        targetDirection = (playerTransform.position - transform.position).normalized;
        // The force is scaled by frame time, so the push per second stays about the same at any
        // frame rate.
        rb.AddForce(targetDirection * sensitivity * speed * Time.deltaTime);
    }


    public void RotateEnemy(){
        float AngleRad = Mathf.Atan2(targetDirection.y, targetDirection.x);
        float angle = (180/Mathf.PI) * AngleRad;
        // Covers 90% of the gap to the target angle per call; a fixed 90-degree offset is added to
        // the heading first.
        angle = Mathf.LerpAngle(transform.eulerAngles.z, angle + 90, 0.9f);
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        targetDirection = targetDirection.normalized;
    }

    public void DestroyEnemy(){
        isDead = true;
        if(waveManager != null)
        {
            // The wave manager is optional, so scenes without a WaveController still let enemies
            // die.
            waveManager.DecreaseEnemies();
        }
        
        Destroy(this.gameObject);
    }

    protected virtual void SetANIMIsFallingToTrue()
    {
        if (gameObject.GetComponent<Animator>()!=null)
        {

            gameObject.GetComponent<Animator>().SetBool("IsFalling", true);
        }
        // Set whether or not an Animator exists, so falling logic works on enemies without one.
        isFalling = true;
    }

    public bool GetIsFalling()
    {
        return isFalling;
    }
}

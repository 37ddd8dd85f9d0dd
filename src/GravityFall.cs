/*
 * Makes objects fall off the play area: IsFalling switches an object to physics falling, turns off
 * its collisions, changes its draw order and tells tagged objects to play their fall, then adds it
 * to a list. Update checks that list each frame against the lower edge of the world, taken from
 * half the height of the WorldLimit sprite, and removes objects that pass it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GravityFall : MonoBehaviour {
    public static GravityFall instance;

    /// <summary>
    /// Holds objects passed to IsFalling until they drop below the world edge.
    /// </summary>
    List<GameObject> FallingObject = new List<GameObject>();
    /// <summary>
    /// Half the height of the WorldLimit sprite's bounds; an object counts as gone once its y is at
    /// or below the negative of this value.
    /// </summary>
    private float WorldVertExtent;
    private GameObject ObjectToDestroy;

    [SerializeField]
    private AudioClip RockFallSFX;

    void Awake() {
        instance = this;
    }

    void Start() {
        WorldVertExtent = GameObject.FindWithTag("WorldLimit").GetComponent<SpriteRenderer>().bounds.extents.y;
    }

    // Update is called once per frame
    void Update() {
        // Boss boulders shake the camera when they pass the edge.
        if (FallingObject.Count > 0) {
            for (int i = 0; i < FallingObject.Count; i++) {
                if (FallingObject[i] != null) {
                    if (FallingObject[i].transform.position.y <= -WorldVertExtent) {
                        if (FallingObject[i].CompareTag("BossBoulder")) {
                            Camera.main.SendMessage("AdjustCameraShake", 0.3f);
                            Camera.main.SendMessage("ShakeCamera");
                        }
                        // One object is removed a frame; others that crossed stay listed and are
                        // taken on the next frames.
                        ObjectToDestroy = FallingObject[i];
                        FallingObject.Remove(FallingObject[i]);
                        break;
                    }
                }
            }
        }
        // Enemies are told to run DestroyEnemy instead of being destroyed here.
        if (ObjectToDestroy != null) {
            if (ObjectToDestroy.CompareTag("Enemy")) {
                ObjectToDestroy.SendMessage("DestroyEnemy");
            } else {
                Destroy(ObjectToDestroy);
            }
        }
    }

    /// <summary>
    /// The two order flags set separate draw orders: ChangingOrderLayerInput sends the sprite and
    /// its first child sprite to -4, and IsPotHole then moves the object to -6 half a second later;
    /// isTopBorder sets -7.
    /// </summary>
    public void IsFalling(GameObject gameobjectInput, bool ChangingOrderLayerInput, bool IsPotHole, bool isTopBorder) {
        if (gameobjectInput.GetComponent<Rigidbody2D>() != null) {
            // A gravity scale of 5 with rotation unlocked and a torque of 100 makes the object
            // drop fast while spinning.
            gameobjectInput.GetComponent<Rigidbody2D>().gravityScale = 5;
            gameobjectInput.GetComponent<Rigidbody2D>().freezeRotation = false;
            gameobjectInput.GetComponent<Rigidbody2D>().AddTorque(100);
        }

        if (gameobjectInput.GetComponent<Collider2D>() != null) {
            gameobjectInput.GetComponent<Collider2D>().enabled = false;
        }

        // Boss boulders have colliders on their children too, so each child's collider is switched
        // off.
        if (gameobjectInput.CompareTag("BossBoulder")) {
            for (int i = 0; i < gameobjectInput.transform.childCount; i++) {
                gameobjectInput.transform.GetChild(i).GetComponent<Collider2D>().enabled = false;
            }
        }

        if (ChangingOrderLayerInput == true) {
            if (gameobjectInput.GetComponent<SpriteRenderer>() != null)
                gameobjectInput.GetComponent<SpriteRenderer>().sortingOrder = -4;

            if (gameobjectInput.transform.GetComponentInChildren<SpriteRenderer>() != null) {
                gameobjectInput.transform.GetComponentInChildren<SpriteRenderer>().sortingOrder = -4;
            }

            if (IsPotHole) {
                StartCoroutine(ChangeLayerAgain(gameobjectInput));
            }
        }

        if (isTopBorder) {
            gameobjectInput.GetComponent<SpriteRenderer>().sortingOrder = -7;
        }

        FallingObject.Add(gameobjectInput);

        // For boss boulders it plays the rock sound and tells the Boss01 object which edge the
        // boulder fell from.
        if (gameobjectInput.CompareTag("BossBoulder")) {
            AudioSource.PlayClipAtPoint(RockFallSFX, Camera.main.transform.position);
            gameobjectInput.GetComponent<BossBoulder>().SetIsFallingToTrue();

            GameObject.FindGameObjectWithTag("Boss01").GetComponent<BossUnit01>().isFallingFromTop = isTopBorder;
            GameObject.FindGameObjectWithTag("Boss01").GetComponent<BossUnit01>().isFallingFromPotHole = IsPotHole;
        }
        if (gameobjectInput.CompareTag("Enemy")) {
            gameobjectInput.SendMessage("SetANIMIsFallingToTrue");
        }
        // Only the first child is checked for the DefBoss tag.
        if (gameobjectInput.transform.childCount > 0) {
            if (gameobjectInput.transform.GetChild(0).CompareTag("DefBoss")) {
                gameobjectInput.transform.GetChild(0).SendMessage("SetANIMIsFallingToTrue");
            }
        }
    }

    IEnumerator ChangeLayerAgain(GameObject ObjectToChangeLayer) {
        yield return new WaitForSeconds(0.5f);
        ObjectToChangeLayer.GetComponent<SpriteRenderer>().sortingOrder = -6;
    }
}

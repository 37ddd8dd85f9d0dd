/*
 * Makes a bomb that removes itself if it lies outside the sprite bounds of the Arena-tagged
 * object, checked in both Awake and Start. Otherwise it shows a warning zone, and two seconds
 * later it shakes the camera, plays an explosion animation and fires a six-way ring of explosion
 * prefabs before destroying itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BombExplosion : MonoBehaviour
{
    public GameObject ExplosionPrefab;
    public GameObject WarningZonePrefab;
    public GameObject ExplosionAnimPrefab;
    GameObject ArenaArea;

    float ExplosionDelayTime = 3.0f;

    private void Awake()
    {
        DestroyThisIfOutsideBound();
    }

    // Start is called before the first frame update
    void Start()
    {
        DestroyThisIfOutsideBound();
        StartCoroutine(Explosion());
    }

    IEnumerator Explosion()
    {
        GameObject WarningZone = Instantiate(WarningZonePrefab, transform.position, Quaternion.identity);

        // The warning zone stays up for a fixed two seconds.
        yield return new WaitForSeconds(2.0f);

        Destroy(WarningZone);
        Camera.main.GetComponent<CameraScript>().ShakeCameraForSec(0.2f, 0.10f);
        Instantiate(ExplosionAnimPrefab, transform.position, Quaternion.identity);

        Quaternion AdjustedAttackPoint = transform.rotation;
        // Adds 60 degrees around Z before each spawn, so the six explosions face offsets of 60,
        // 120 … 360 from this object's rotation.
        for (int x = 0; x < 6; x++)
        {
            AdjustedAttackPoint.eulerAngles += new Vector3(0, 0, 60);
            Instantiate(ExplosionPrefab, transform.position, AdjustedAttackPoint);
        }

        Destroy(gameObject);
    }

    void DestroyThisIfOutsideBound()
    {
        if (GameObject.FindGameObjectWithTag("Arena").GetComponent<SpriteRenderer>().sprite.bounds.Contains(gameObject.transform.position) == false)
        {
            Destroy(gameObject);
        }
    }
}

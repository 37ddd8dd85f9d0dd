/*
 * Spawns a warning zone at this object's position, waits ExplosionDelayTime seconds, then removes
 * the zone and fires a full ring of explosion prefabs. It then shakes the main camera, leaves a
 * one-shot animation prefab behind and destroys itself. The whole sequence runs in one coroutine
 * started from Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BigMamaExplosion : MonoBehaviour
{
    public GameObject ExplosionPrefab;
    public GameObject WarningZonePrefab;
    public GameObject BigMamaExplosionANIMPrefab;

    float ExplosionDelayTime = 4.0f;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Explosion());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Explosion()
    {
        GameObject WarningZone = Instantiate(WarningZonePrefab, transform.position, Quaternion.identity);

        yield return new WaitForSeconds(ExplosionDelayTime);

        Destroy(WarningZone);

        Quaternion AdjustedAttackPoint = transform.rotation;
        // Rotation starts at this object's rotation and adds 15 degrees around Z before each
        // spawn, so the 24 spawns face offsets of 15, 30 … 360 and cover a full circle.
        for (int x = 0; x < 24; x++)
        {
            AdjustedAttackPoint.eulerAngles += new Vector3(0, 0, 15);
            Instantiate(ExplosionPrefab, transform.position, AdjustedAttackPoint);
        }

        Camera.main.GetComponent<CameraScript>().ShakeCameraForSec(0.4f, 0.4f);

        Instantiate(BigMamaExplosionANIMPrefab, transform.position, Quaternion.identity);

        Destroy(gameObject);
    }

}

using UnityEngine;

/// <summary>
/// Follows the Player-tagged object in x and y, keeping its own z, and adds a random offset while a
/// shake lasts. Disabling it stops the following.
/// </summary>
public class CameraScript : MonoBehaviour
{
    public static CameraScript instance;

    public float shakeDuration = 0.2f;
    public float shakeMagnitude = 0.1f;

    private float currentShakeTimer;
    private float currentShakeMagnitude;
    private Vector3 shakeOffset;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        Vector3 followPosition = transform.position - shakeOffset;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            followPosition.x = player.transform.position.x;
            followPosition.y = player.transform.position.y;
        }

        shakeOffset = Vector3.zero;
        if (currentShakeTimer > 0)
        {
            currentShakeTimer -= Time.deltaTime;
            shakeOffset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * currentShakeMagnitude;
        }
        transform.position = followPosition + shakeOffset;
    }

    public void ShakeCameraForSec(float seconds, float magnitude)
    {
        currentShakeTimer = seconds;
        currentShakeMagnitude = magnitude;
    }

    // Reached by SendMessage from BumperUNIT and GravityFall.
    public void ShakeCamera()
    {
        ShakeCameraForSec(shakeDuration, shakeMagnitude);
    }

    public void AdjustCameraShake(float magnitude)
    {
        shakeMagnitude = magnitude;
    }
}

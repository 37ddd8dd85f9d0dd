/*
 * Plays an explosion sound at the main camera's position, and separately removes its own object on
 * request.
 */
using UnityEngine;

public class DestroyThisFunction : MonoBehaviour
{
    [SerializeField] private AudioClip explosionSFX;

    public void Explode()
    {
        AudioSource.PlayClipAtPoint(explosionSFX, Camera.main.transform.position);
    }

    public void DestroyThis()
    {
        Destroy(gameObject);
    }
}

/*
 * Plays the falling sound at most once per instance, and not while the source is already playing.
 */
using UnityEngine;

public class ShooterAnimController : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource; // Sfx for enemy falling

    private bool isPlayedOnce;

    public void ShooterFalling() {
        if(!audioSource.isPlaying && !isPlayedOnce) {
            audioSource.Play();
            isPlayedOnce = true;
        }
    }
}

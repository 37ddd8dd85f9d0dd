using UnityEngine;

public class BossAnimScript : MonoBehaviour
{
    [SerializeField] AudioSource audioSource;
    private bool isPlayedOnce = false;
    private bool isFalling = false;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void EndCharging()
    {
        GetComponent<Animator>().SetBool("IsCharging", false);
    }

    public void SetANIMIsFallingToTrue()
    {
        GetComponent<Animator>().SetBool("IsFalling", true);
        isFalling = true;
    }

    // this is for the SFX boss slaming on the arena
    public void IsFalling()
    {
        // Plays the slam sound only once per object, even if the animation event fires again.
        if(audioSource.isPlaying == false && isPlayedOnce == false)
        {
            audioSource.Play();
            isPlayedOnce = true;
        }
    }

    public bool GetIsFalling()
    {
        return isFalling;
    }
}

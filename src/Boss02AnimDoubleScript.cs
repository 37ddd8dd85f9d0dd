using UnityEngine;

public class Boss02AnimDoubleScript : MonoBehaviour
{
    Vector3 TargetEndingPosition;

    // Start is called before the first frame update
    void Start()
    {
        // Slides 2.5 units straight down at 1 unit per second, so the animation flag is set after
        // about 2.5 seconds.
        TargetEndingPosition = transform.position;
        TargetEndingPosition.y -= 2.5f;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, TargetEndingPosition, Time.deltaTime);
        // Exact equality works because MoveTowards lands exactly on the target once within one
        // step.
        if(transform.position == TargetEndingPosition)
        {
            GetComponent<Animator>().SetBool("IsAnimEnded", true);
        }
    }

    public void GoNextState()
    {
        GameDirectorFinale.instance.SetCurrentState(23, false, false);
    }
}

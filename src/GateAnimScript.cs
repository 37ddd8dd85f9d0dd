/*
 * Sets GameDirectorFinale to its ESTABILISHCONTROL state, with both flags false.
 */
using UnityEngine;

public class GateAnimScript : MonoBehaviour
{
    void GoNextDirectorState(){
        GameDirectorFinale.instance.SetCurrentState((int)GameDirectorFinale.eBaseBossState.ESTABILISHCONTROL,false,false);
    }
}

/*
 * Cross-fades a results medal coin's Animation to its idle clip.
 */
using UnityEngine;

public class s_ResultsCoin : MonoBehaviour
{
    // Generic stuff
    public Animation anim;


    void ShowEvent()
    {
        anim.CrossFade("results_coin_idle");
    }

}

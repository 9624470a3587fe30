/*
 * Crossfades the assigned Animation to the golem idle clip over 0.7 seconds.
 */
using UnityEngine;

public class s_IntroGolem : MonoBehaviour {

    [SerializeField]
    private Animation anim; 
    private void MovingLeftMiddleEvent()
    {
        anim.CrossFade("iceGolem_idle", 0.7f);
    }
    
}

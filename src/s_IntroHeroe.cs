/*
 * Crossfades the assigned Animation to the hero idle clip over 0.6 seconds.
 */
using UnityEngine;

public class s_IntroHeroe : MonoBehaviour
{
    public Animation anim;
    private void FinishMoveEvent()
    {
        anim.CrossFade("intro_heroe_idle", 0.6f);
    }
}

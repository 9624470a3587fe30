/*
 * Show plays the show animation only when the segment is inactive; an animation event then
 * switches to idle.
 */
using UnityEngine;

public class s_BonusOrb_segment : MonoBehaviour {

    public Animation anim;

    public void Show() {
        if (!gameObject.activeSelf) {
            gameObject.SetActive(true);
            anim.Play("bonusOrb_segment_show");
        }
    }

    private void OnShowEvent() {
        anim.Play("bonusOrb_segment_idle");
    }
}

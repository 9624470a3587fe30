/*
 * The hide animation's event turns off the particle effect, the top itself and the first three
 * segments.
 */
using UnityEngine;

public class s_BonusOrb_top : MonoBehaviour {

    public s_BonusOrb_segment[] segment;
    public ParticleSystem fx_0;

    public Animation anim;

    private void OnHideEvent() {
        fx_0.gameObject.SetActive(false);

        gameObject.SetActive(false);


        for (int i = 0; i < 3; i++)
            segment[i].gameObject.SetActive(false);
    }
}

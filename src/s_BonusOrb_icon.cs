using UnityEngine;


/// <summary>
/// Drives the orb's top piece and ring from a level counter; level 3 or more starts a looping pulse
/// of the ring scale.
/// </summary>
public class s_BonusOrb_icon : MonoBehaviour {
    public s_BonusOrb_top topObj;
    public Transform ringTr;
    public Rigidbody2D ringRigid;
    public GameObject iconObj;
    public GameObject iconObj_gs;

    public float forceRotationAngle = 5f;

    int level;

    public bool complete;

    float timeCounter;
    float completeAnimSpeed = 10f;

    /// <summary>
    /// Going from zero to at least one shows the top with all three segments hidden first, so each
    /// segment plays its show animation; going back to zero or below plays the hide animation.
    /// </summary>
    public void SetLevel(int value) {
        if (level <= 0 && value >= 1) {
            topObj.gameObject.SetActive(true);
            for (int i = 0; i < 3; i++)
                topObj.segment[i].gameObject.SetActive(false);

            topObj.anim.Play("bonusOrb_top_show");
            topObj.fx_0.playbackSpeed = 1f;
            ringRigid.MoveRotation(forceRotationAngle);

            // Nudges the ring down by 0.1 so the physics body reacts when the top appears.
            ringRigid.MovePosition(ringRigid.position + new Vector2(0f, -0.1f));
        }
        else if (level > 0 && value <= 0) {
            topObj.anim.Play("bonusOrb_top_hide");

            topObj.fx_0.Stop();
            topObj.fx_0.playbackSpeed = 1.8f;

            complete = false;

        }
        level = value;

        // Segments with index below value are shown; Show does nothing for one already active, so
        // repeated calls at the same or a higher level do not replay its animation. Only a complete
        // top that falls back below three hides its segments first.
        for (int i = 0; i < 3; i++) {
            if (complete && value < 3)
                topObj.segment[i].gameObject.SetActive(false);

            if (i <= value - 1)
                topObj.segment[i].Show();
        }


        // The complete flag keeps this from resetting the pulse on every later call at level 3 or
        // more.
        if (level >= 3 && !complete) {
            topObj.fx_0.gameObject.SetActive(true);
            timeCounter = 0f;

            complete = true;
        }
    }


    void Update () {
        if (complete) {
            timeCounter += Time.deltaTime * completeAnimSpeed;
            // 6.283 is about one full sine period, so the wrap causes no visible jump in scale.
            if (timeCounter >= 6.283f)
                timeCounter = 0f;

            float pulse = Mathf.Sin(timeCounter) * 0.04f;
            ringTr.localScale = new Vector3(1f + pulse, 1f + pulse, 1f);
        }
        else if (timeCounter > 0f) {
            timeCounter -= Time.deltaTime * completeAnimSpeed * 2f;
            float pulse = Mathf.Sin(timeCounter) * 0.04f;
            ringTr.localScale = new Vector3(1f + pulse, 1f + pulse, 1f);
        }
    }
}

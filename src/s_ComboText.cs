/*
 * Shows one combo message at a world position with an animation, a particle effect and a sound.
 * Show does nothing before Start has set instance or while results are shown. ShowObject stops a
 * still-running show's particles before starting again. Update counts down 2 seconds only while
 * isStoped is set, then deactivates the message.
 */
using UnityEngine;

public class s_ComboText : MonoBehaviour
{
    public static s_ComboText instance;

    [SerializeField] GameObject obj;
    [SerializeField] TMPro.TextMeshPro txt;

    [SerializeField] ParticleSystem fx;

    [SerializeField] Transform tr;

    [SerializeField] Animation anim;

    public static void Show(int iCombo, Vector3 iPos)
    {
        if((instance != null) && (!s_Common.isResultsNow))
        {
            instance.ShowObject(iCombo, iPos);
        }
    }

    bool isStoped;

    string originalText;

    void ShowObject(int iCombo, Vector3 iPos)
    {
        if(!isStoped)
        {
            Stop();
        }

        // originalText, read in Start, is a format string that receives the combo count.
        txt.text = string.Format(originalText, iCombo);

        tr.position = iPos;
        obj.SetActive(true);

        // Clearing the flag after Stop keeps Update's hide countdown from running during the new
        // show.
        isStoped = false;

        anim.Play("comboText_show_0");

        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_comboComplete);
    }

    void Stop()
    {
        fx.Stop(true);

        isStoped = true;
    }

    float killCounter = 2f;

	void Start ()
    {
        instance = this;

        originalText = s_TextData.comboComplete.text;

        string newString = string.Format(originalText, 5);

        s_TextData.AssignText(txt.gameObject, s_TextData.comboComplete, newString);
	}
	
	void Update ()
    {
        if(isStoped)
        {
            killCounter -= Time.deltaTime;

            if(killCounter <= 0)
            {
                // The counter is reset only here, when it expires; it is not reset when a new show
                // starts.
                killCounter = 2f;

                obj.SetActive(false);

                isStoped = false;
            }
        }
	}
}

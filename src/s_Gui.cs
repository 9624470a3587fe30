using UnityEngine;

//for starting delay of gui
public class s_Gui : MonoBehaviour
{
    public Animation anim;
    private float startDelay;
    
    // Use this for initialization
    void Start()
    {
        anim.Play("gui_beforeStart");
        startDelay = s_Const.guiStartDelay;
    }

    // Update is called once per frame
    void Update()
    {
        if (startDelay > 0)
        {
            startDelay -= Time.deltaTime;
            if (startDelay <= 0)
            {
                startDelay = 0;
                anim.Play("gui_start_0");
            }
        }
    }
}

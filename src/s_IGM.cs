/*
 * Runs the pause menu. Open shows it, freezes game time, pauses audio and disables the cursor
 * light; Close undoes these and plays the closing animation. CloseEvent then hides the menu and
 * clears isIgmNow. While visible and not animating, Update handles Cancel, lights and clicks the
 * buttons owned by this object, and closes the menu on a click outside them. The cheat buttons
 * forward to s_Results.
 */
using UnityEngine;

public class s_IGM : MonoBehaviour
{
    public static s_IGM instance = null;

    public GameObject igmObj;

    //spawn objects data
    public s_Button sButtonContinue;
    public s_Button sButtonOptions;
    public s_Button sButtonReplay;
    public s_Button sButtonExit;

    public GameObject cheatsObj;
    public s_Button sButtonResults_cheat;
    public s_Button sButtonComplete_cheat;
    public s_Button sButtonCompleteGold_cheat;
    
    public Animator anim;

    //анимация в данный момент проигрывается
    private bool isAnimation;
    
    //позиция курсора
    public Vector2 mPos = new Vector2(0f, 0f);
    
    /// <summary>
    /// The setter toggles both this object and igmObj, so hiding the menu also stops its Update.
    /// </summary>
    private bool visible;
    public bool Visible
    {
        get
        {
            return visible;
        }
        set
        {
            visible = value;
            gameObject.SetActive(visible);
            igmObj.SetActive(visible);
        }
    }

    // Use this for initialization
    void Start()
    {
        instance = this;

        Initialize();
        Visible = false;
    }

    public void Initialize()
    {
        sButtonContinue.AssignTextData(s_TextData.igm_buttonContinue);
        sButtonOptions.AssignTextData(s_TextData.igm_buttonOptions);
        sButtonReplay.AssignTextData(s_TextData.igm_buttonReplay);
        sButtonExit.AssignTextData(s_TextData.igm_buttonExit);

        // The cheat buttons keep their own text and only capture their text color here.
        sButtonResults_cheat.SaveDefaultColor();
        sButtonComplete_cheat.SaveDefaultColor();
        sButtonCompleteGold_cheat.SaveDefaultColor();
    }

    // Update is called once per frame
    void Update()
    {
        if (Visible)
        {
            bool cursorOut = false;

            //mouse click
            if ((s_Common.CheckMouseBlock(TCheckMouseBlock.IGM)) && (!isAnimation))
            {
                if(Input.GetButtonDown("Cancel"))
                {
                    Close();
                    return;
                }

                //положение курсора на экране
                mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // Only buttons whose owner has this object's name respond.
                cursorOut = !s_Button.UpdateCursor(mPos, this.gameObject);

                if (Input.GetButtonDown("Fire1"))
                {
                    if (cursorOut)
                    {
                        Close();
                    }
                }
            }
        }
    }

    public void Open()
    {
        // The cheat buttons appear only while the cheats flag is set.
        cheatsObj.SetActive(s_Common.cheats);

        Visible = true;

        //анимация открытия
        anim.StopPlayback();
        anim.Play("igm_open");
        anim.Update(Time.deltaTime);//для того, чтобы на экране не было лишнего кадра, когда при открытии окна кнопка уже выбрана
                                    //ну на сочленение с новой сценой для скринов
        s_Common.forceDisplaceShaderOff = true;
        isAnimation = true;

        //флаг включения IGM
        s_Common.isIgmNow = true;

        //музыка заглушается
        s_Audio.instance.Pause(true);

        Time.timeScale = 0; //На следующий кадр игра замирает, и коровы останавливаются, но ГУИ его вновь запускает

        s_CursorLight.instance.enabled = false;
    }

    /// <summary>
    /// Clears isAnimation, so Update accepts input again.
    /// </summary>
    public void OpenEvent()
    {
        isAnimation = false;
    }

    public void Close()
    {
        // Game time resumes when closing starts, while isIgmNow stays true until CloseEvent.
        Time.timeScale = 1;
        //анимация закрытия
        anim.Play("igm_close");
        isAnimation = true;

        s_Common.forceDisplaceShaderOff = false;

        //музыка разглушается
        s_Audio.instance.Pause(false);

        s_CursorLight.instance.enabled = true;
    }

    public void CloseEvent()
    {
        isAnimation = false;

        //флаг закрытия IGM
        s_Common.isIgmNow = false;
        Visible = false;
    }

    //buttons
    public void Continue()
    {
        Close();
    }
        
    public void Options()
    {
    }

    public void Replay()
    {
        s_Message.Show(TMessageName.Replay);
    }

    public void Exit()
    {
        s_Message.Show(TMessageName.ExitToShop);
    }

    public void ResultsCheat()
    {
        if (s_Tutorial.instance != null)
        {
            s_Tutorial.instance.Finish();
        }
        Close();
        s_Results.instance.Open();
    }

    public void CompleteLevelCheat()
    {
        Close();
        s_Results.instance.CheatComplete(false);
    }

    public void CompleteLevelGoldCheat()
    {
        Close();
        s_Results.instance.CheatCompleteGold();
    }
}

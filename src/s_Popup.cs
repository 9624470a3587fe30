/*
 * A modal level-info popup shown during play. Open reads the current location and level from
 * shared instances, fills the same task, medal and panel displays that the map's level panel uses,
 * pauses scaled time and plays the opening animation. Closing takes two steps: Close restores the
 * time scale and starts the closing animation, and CloseEvent later hides the objects and clears
 * s_Common.isPopupNow. isAnimating is set when each animation starts and cleared by OpenEvent or
 * CloseEvent, and Update ignores input while it is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class s_Popup : MonoBehaviour
{
    public static s_Popup instance;
    public Animator anim;
    public GameObject popupObj;
    public s_Button buttonClose;

    public GameObject[] panels;
    public GameObject txtTitleObj;
    public GameObject txtTask_0a;
    public GameObject txtTask_0b;
    public GameObject txtTask_1;
    public s_LevelPanel_stage[] task_0_stages3;
    public s_LevelPanel_stage task_0_stage1;
    public GameObject task0_medal_0;
    public GameObject task0_medal_1;
    public GameObject task1_medal;

    bool isAnimating;

    int location;

    public int Location
    {
        get {return location;}
        set 
        { 
            location = value;
            // Location only assigns the rune captions; it must be set before Level, which builds
            // its title from it.
            s_TextData.AssignText(txtTask_0a, s_TextData.levPanel_task_runes);
            s_TextData.AssignText(txtTask_0b, s_TextData.levPanel_task_runes);
        }
    }

    int level;

    public int Level
    {
        get {return level;}
        set 
        { 
            level = value;
            bonusLevel = s_LevelsData.levels[level, s_Player.saveData.difficulty].additionalTask;

            int kind = s_Player.GetRuneColorFromLevel(level);

            string title = s_TextData.levPanel_locations[location].text + " " + (level+1).ToString() + " " + s_TextData.levPanel_level;

            s_TextData.AssignText(txtTitleObj, s_TextData.levPanel_locations[location], title);

            //runes
            for (int i = 0, n = task_0_stages3.Length; i < n; i++)
            {
                // Null slots are skipped. Slot i shows target task_0[i] and lights up when the
                // saved task0 flag for this level and slot is set.
                if (task_0_stages3[i] != null)
                {
                    task_0_stages3[i].Text = s_LevelsData.levels[level, s_Player.saveData.difficulty].task_0[i].ToString();

                    task_0_stages3[i].IsEnabled = s_Player.saveData.data[s_Player.saveData.difficulty].task0[ level, i ];
                    
                    task_0_stages3[i].Kind = kind;
                }
            }

            task_0_stage1.Text = s_LevelsData.levels[level, s_Player.saveData.difficulty].task_0[0].ToString();

            task_0_stage1.IsEnabled = s_Player.saveData.data[s_Player.saveData.difficulty].task0[ level, 0 ];

            task_0_stage1.Kind = kind;

            //objective:
            if (location == 0)
            {
                // SPIDERS
                int count = s_LevelsData.levels[level, s_Player.saveData.difficulty].task_1;

                // A count of 3 passes spiders2; a count of 5 or more passes spiders5.
                if (count < 5)
                {
                    title = string.Format(s_TextData.levPanel_task_1[location].text, s_LevelsData.levels[level, s_Player.saveData.difficulty].task_1, s_TextData.spiders2);
                }
                else
                {
                    title = string.Format(s_TextData.levPanel_task_1[location].text, s_LevelsData.levels[level, s_Player.saveData.difficulty].task_1, s_TextData.spiders5);
                }
            }
            else
            {
                title = string.Format(s_TextData.levPanel_task_1[location].text, s_LevelsData.levels[level, s_Player.saveData.difficulty].task_1);
            }

            s_TextData.AssignText(txtTask_1, s_TextData.levPanel_task_1[location], title);

            //medals
            task0_medal_0.SetActive(s_Player.saveData.data[s_Player.saveData.difficulty].levels[ level ] >= 2);
            
            // Status 2 shows both rune medals; status 3 or more adds the objective medal.
            task0_medal_1.SetActive(s_Player.saveData.data[s_Player.saveData.difficulty].levels[ level ] >= 2);

            task1_medal.SetActive(s_Player.saveData.data[s_Player.saveData.difficulty].levels[ level ] >= 3);

            // Exactly one layout is active: the bonus one for levels with an additional task, the
            // plain one otherwise.
            panels[0].SetActive(!bonusLevel);

            panels[1].SetActive(bonusLevel);
        }
    }

    public bool Visible
    {
        get { return visible; }
        set 
        { 
            visible = value; 

            // Both this component's object and popupObj follow the flag.
            gameObject.SetActive(visible); 

            popupObj.SetActive(visible);
        }
    }
    bool bonusLevel;
    bool visible;

    public Vector2 mPos = new Vector2(0f, 0f);

    void Start()
    {
        instance = this;
        // Starts hidden, so nothing shows until Open.
        Visible = false;
    }

    void Update()
    {
        if (Visible)
        {
            bool cursorOut = false;
            // Input counts only when the popup holds the mouse block and no animation is running.
            if (s_Common.CheckMouseBlock(TCheckMouseBlock.Popup) && !isAnimating)
            {
                // Cancel closes the popup except during a tutorial.
                if (Input.GetButtonDown("Cancel") && !s_Common.isTutorialNow)
                {
                    Close();
                    return;
                }

                mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // UpdateCursor returns true when the cursor is over the window's own controls;
                // its negation is used as cursorOut for the click-to-close check below.
                cursorOut = !s_Button.UpdateCursor(mPos, gameObject);

                // A click outside the popup closes it, except during a tutorial; the return skips
                // the tutorial notification below.
                if (Input.GetButtonDown("Fire1") && !s_Common.isTutorialNow)
                {
                    if (cursorOut)
                    {
                        Close();
                        return;
                    }
                }

                // Any click that did not close the popup is reported to the tutorial.
                if (Input.GetButtonDown("Fire1"))
                {
                    s_Tutorial.CheckForTutorialAction(TTutorialAction.Click);
                }
            }
        }
    }

    public void Open()
    {
        if(s_Location.instance != null)
        {
            // If an instance is missing, the previous location or level stays in place.
            Location = s_Location.instance.location;
        }

        s_LevelOptions lvlOptions = s_LevelOptions.instance;
        if(lvlOptions != null)
        {
            Level = lvlOptions.level;
        }

        Visible = true;

        anim.StopPlayback();
        anim.Play("popup_open");
        // Forces an immediate Animator step so the opening state is evaluated before time is
        // paused.
        anim.Update(Time.deltaTime);

        s_Common.forceDisplaceShaderOff = true;
        isAnimating = true;
        s_Common.isPopupNow = true;
        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_panel_open);

        // Pauses scaled time while the popup is open; Close sets it back to 1.
        Time.timeScale = 0f;

        s_CursorLight.instance.enabled = false;
    }

    public void OpenEvent()
    {
        isAnimating = false;
    }

    public void Close()
    {
        Time.timeScale = 1f;
        anim.Play("popup_close");
        isAnimating = true;
        s_Common.forceDisplaceShaderOff = false;
        s_CursorLight.instance.enabled = true;
    }

    public void CloseEvent()
    {
        isAnimating = false;
        s_Common.isPopupNow = false;
        Visible = false;
    }
}

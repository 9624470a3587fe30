/*
 * Runs the options panel. Open fills checkboxes and labels from save data, greys out Hardcore
 * until it is unlocked and plays the opening animation. While the panel is open and not animating,
 * Update handles Cancel and lights and clicks buttons owned by this panel. It also closes the
 * panel on a click outside them and passes hits on Trackbar-tagged colliders to their sliders.
 * Close saves the data; CloseEvent hides the panel and clears isOptionsNow.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class s_Options : MonoBehaviour
{
	public static s_Options instance;
	public s_CheckBox tutorialCheckBox;
    public s_CheckBox fullscreenCheckBox;
    public s_CheckBox cursorCheckBox;

    public s_CheckBox normalCheckBox;
    public s_CheckBox hardCheckBox;
    public s_CheckBox hardcoreCheckBox;
    
    public GameObject txtTitle;
	public GameObject txtMusic, txtSfx;
    public GameObject txtTutorial, txtFullscreen, txtCursor;
    public GameObject txtDifficulty, txtNormal, txtHard, txtHardcore;
    public Color hardcoreAvaliableColor, hardcoreNotAvaliableColor;
    public s_Button buttonApply;
	public Animator anim;
	
	//анимация в данный момент проигрывается
	private bool isAnimating = false;
	private Vector3 mPos = new Vector3(0f, 0f, 0f);

    public void Open()
    {
        instance = this;

        // These assignments run each checkbox setter, so opening the panel re-applies the
        // fullscreen and cursor settings, not just the tick marks.
        tutorialCheckBox.IsChecked = s_Player.saveData.tutorial;
        fullscreenCheckBox.IsChecked = s_SaveData.fullscreen;
        cursorCheckBox.IsChecked = s_SaveData.cursor;
        
        InitializeDifficultyCheckboxes();
		
		s_TextData.AssignText(txtTitle, s_TextData.options_title);
		s_TextData.AssignText(txtMusic, s_TextData.options_music);
        s_TextData.AssignText(txtSfx, s_TextData.options_sfx);

        s_TextData.AssignText(txtTutorial, s_TextData.options_tutorial);
        s_TextData.AssignText(txtFullscreen, s_TextData.options_fullscreen);
        s_TextData.AssignText(txtCursor, s_TextData.options_cursor);

        if (txtDifficulty != null)
        {
            s_TextData.AssignText(txtDifficulty, s_TextData.options_difficulty);
        }

        if (txtNormal != null)
        {
            s_TextData.AssignText(txtNormal, s_TextData.options_normal);
        }

        if (txtHard != null)
        {
            s_TextData.AssignText(txtHard, s_TextData.options_hard);
        }

        // Hardcore unlocks after completing HARD or through the cheat flag.
        // completedDifficulties must have at least two entries.
        bool wasHardcoreOpened = s_Player.saveData.completedDifficulties[(int)TDifficulty.HARD];
        // The cheat flag only matters when HARD has not been completed.
        if (!wasHardcoreOpened)
        {
            wasHardcoreOpened = s_Common.cheatHardcoreOpened;
        }
        if (txtHardcore != null)
        {
            s_TextData.AssignText(txtHardcore, s_TextData.options_hardcore);
            TextMeshPro t = txtHardcore.GetComponent<TextMeshPro>();
            if(t != null)
            {
                if(wasHardcoreOpened)
                {
                    t.color = hardcoreAvaliableColor;
                }
                else
                {
                    t.color = hardcoreNotAvaliableColor;
                }
            }
        }
        if(hardcoreCheckBox != null)
        {
            // s_Button.OnClick checks this flag, so a disabled checkbox ignores OnClick and shows
            // its disabled sprite.
            hardcoreCheckBox.Disabled = !wasHardcoreOpened;
        }

        buttonApply.AssignTextData(s_TextData.options_buttonApply);

        gameObject.SetActive(true);

        anim.Play("options_open");
		
		isAnimating = true;
		
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_panel_open);

        s_Common.isOptionsNow = true;
    }

    void Update()
    {
        bool cursorOut = false;

        //mouse click
		if ((!isAnimating) && (s_Common.CheckMouseBlock(TCheckMouseBlock.Options)))
        {
			if(Input.GetButtonDown("Cancel"))
			{
				Close();
				return;
			}
			
			//положение курсора на экране
			mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			// Buttons are handled before the outside-click test. A click on a button is processed
			// there, and cursorOut is then false.
			cursorOut = !s_Button.UpdateCursor(mPos, this.gameObject);
			
			if(Input.GetButtonDown("Fire1"))
			{
				if (cursorOut)
				{
					Close();
					return;
				}
			}

            //sound sliders
            RaycastHit2D[] hit = Physics2D.RaycastAll(mPos, Vector2.zero);
            // Each overlapping Trackbar-tagged collider gets the world hit point. UpdateMouse uses
            // it as the knob's new x while that slider is being dragged.
            foreach (RaycastHit2D h in hit)
            {
                Transform htr = h.transform;
                if (htr != null)
                {
                    if (htr.CompareTag("Trackbar"))
                    {
                        h.collider.GetComponent<s_HorizontalTrackBar>().UpdateMouse(h.point);
                    }
                }
            }
        }
    }

	public void Close()
    {
		anim.Play("options_close");
		isAnimating = true;
		// Settings are saved when the closing animation starts, before CloseEvent hides the panel.
		s_SaveData.SaveCommonData();
        s_SaveData.SaveCurrentProfile();
    }

	private void OpenEvent()
	{
		isAnimating = false;
	}

	private void CloseEvent()
	{
		isAnimating = false;
		gameObject.SetActive(false);
        s_Common.isOptionsNow = false;
	}

	//common
	public void InitializeDifficultyCheckboxes()
    {
		// Checks only the box that matches the saved difficulty and unchecks the others; a value
		// that matches none leaves all three unchecked. s_CheckBox also calls this after a
		// difficulty click.
		int difficulty = s_Player.saveData.difficulty;
        if (normalCheckBox != null)
        {
            normalCheckBox.IsChecked = (difficulty == (int)TDifficulty.NORMAL);
        }
        if (hardCheckBox != null)
        {
            hardCheckBox.IsChecked = (difficulty == (int)TDifficulty.HARD);
        }
        if(hardcoreCheckBox != null)
        {
            hardcoreCheckBox.IsChecked = (difficulty == (int)TDifficulty.HARDCORE);
        }
    }
}

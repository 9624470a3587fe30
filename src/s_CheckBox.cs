/*
 * Adds a checkbox to s_Button. The IsChecked setter shows or hides the tick object and, depending
 * on checkBoxName, writes the value to save data and applies it: tutorial, fullscreen or cursor.
 * The three difficulty boxes act as a radio group. CheckBoxClick stores the chosen difficulty and
 * asks the owning s_Options to recheck all three.
 */
using System.Collections;
using UnityEngine;

public class s_CheckBox : s_Button
{
	public TCheckBoxName checkBoxName;

	//ссылка на объект, который включается(выключается) при изменении флага IsChecked
	public GameObject checkedObj;

	//включен или нет чекбокс
	private bool isChecked;
	/// <summary>
	/// Each assignment re-applies the side effects, including the assignments s_Options makes when
	/// it opens; for example, ChangeFullScreen runs again. Unchecking the tutorial finishes the
	/// running tutorial unless it is the hint tutorial.
	/// </summary>
	public bool IsChecked
	{
		get
		{
			return isChecked;
		}
		set
		{
			isChecked = value;

			//галка в объекте видна при включенном чекбоксе
			checkedObj.SetActive(isChecked);

			if(checkBoxName == TCheckBoxName.Tutorial)
			{
				s_Player.saveData.tutorial = IsChecked;
				if (!isChecked)
				{
					s_Tutorial st = s_Tutorial.instance;
					if (st != null)
					{
						if (st.tutorialName != TTutorialName.Hint_Tutorial)
						{
							s_Tutorial.instance.Finish();
						}
					}
				}
			}
			else if(checkBoxName == TCheckBoxName.Fullscreen)
			{
				s_SaveData.fullscreen = isChecked;
				s_Common.ChangeFullScreen(isChecked);
				if(!isChecked)
				{
					StartCoroutine(CenteringAppWindow());
				}
			}
			else if(checkBoxName == TCheckBoxName.Cursor)
			{
				s_SaveData.cursor = isChecked;
				s_Common.ChangeCursor(isChecked);
			}
		}
	}

    /// <summary>
    /// Acts only when the owner is named Options and has an s_Options component. Other owners get
    /// no radio refresh.
    /// </summary>
    void UpdateDifficulty()
    {
        if(owner != null)
        {
            if(owner.name == "Options")
            {
                s_Options sOptions = owner.GetComponent<s_Options>();
                if (sOptions != null)
                {
                    sOptions.InitializeDifficultyCheckboxes();
                }
            }
        }
    }
	//нажатие на чекбокс
	public void CheckBoxClick()
	{
        // Clicking an already selected difficulty leaves it checked. Only names other than the
        // three difficulties toggle.
        if (checkBoxName == TCheckBoxName.Normal)
        {
            s_Player.saveData.difficulty = (int)TDifficulty.NORMAL;
            UpdateDifficulty();
        }
        else if (checkBoxName == TCheckBoxName.Hard)
        {
            s_Player.saveData.difficulty = (int)TDifficulty.HARD;
            UpdateDifficulty();
        }
        else if (checkBoxName == TCheckBoxName.Hardcore)
        {
            s_Player.saveData.difficulty = (int)TDifficulty.HARDCORE;
            UpdateDifficulty();
        }
        else
        {
            IsChecked = !IsChecked;
        }
    }

    /// <summary>
    /// Centers the window several times using real-time waits, which still run while timeScale is
    /// 0. Each try checks fullscreen again, so switching it back on stops further moves. With
    /// s_Game present there are 3 tries 0.01 s apart, one more at once, then 3 tries 0.1 s apart:
    /// seven in about 0.33 s.
    /// </summary>
    IEnumerator CenteringAppWindow()
    {
        if (s_Game.instance == null)
        {
            yield return new WaitForFixedUpdate();
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSecondsRealtime(0.01f);
                if (!s_SaveData.fullscreen)
                {
                    s_WinApi_Window.CenteringWindow();
                }
            }
        }
        if (!s_SaveData.fullscreen)
        {
            s_WinApi_Window.CenteringWindow();
        }
        for(int i = 0; i < 3; i++)
        {
            yield return new WaitForSecondsRealtime(0.1f);
            if(!s_SaveData.fullscreen)
            {
                s_WinApi_Window.CenteringWindow();
            }
        }
    }
}

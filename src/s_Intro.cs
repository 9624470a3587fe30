/*
 * Drives the intro story scene. Start fills the texts and dialogs, hides the cursor and the skip
 * label, and sets animStage to 1. Until the scene starts finishing, each frame shows the cursor
 * and skip label when the mouse moves and hides them after two idle seconds, using either s_Cursor
 * or the system cursor as the saved setting chooses. Clicks that s_Button.UpdateCursor does not
 * take advance animStage from 2, 4 or 6, stages that other code sets. Skip ends the intro and
 * loads Location_0.
 */
using UnityEngine;
using TMPro;

public class s_Intro : MonoBehaviour
{
    public static s_Intro instance;

    public Animation anim;

    public GameObject bgObj;
    public GameObject shopObj;

    public TextMeshPro skipTxt;
    public TextMeshPro[] clickToContinueTxt;
    public s_StoryDialog[] dialogsTxt;

	public Animation intro2loop_fadeOut;

    public int animStage;

	private float cursorTimer = 0f;
	private Vector3 cursorPrevious = new Vector2(0, 0);
	/// <summary>
	/// The smallest world-space shift on either axis that counts as movement; at 0.05 per frame,
	/// two frames reach 0.1 and show the cursor.
	/// </summary>
	private float cursorDelta = 0.1f;
	private float cursorHideDelay = 2f;
	private bool cursorVisible = false;

	private bool isFinishingNow = false;

	// Start is called before the first frame update
	void Start()
	{
		instance = this;

		skipTxt.text = s_TextData.skip;
		for (int count = clickToContinueTxt.Length, j = 0; j < count; j++)
        {
			clickToContinueTxt[j].text = s_TextData.clickToContinue;
		}

		dialogsTxt[0].AssignTextData(s_TextData.story_intro_0);
		dialogsTxt[1].AssignTextData(s_TextData.story_intro_1);
		dialogsTxt[2].AssignTextData(s_TextData.story_intro_2);

		animStage = 1;

		cursorPrevious = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		cursorVisible = false;
		cursorTimer = 0f;

		if (s_SaveData.cursor)
		{			
			if (s_Cursor.instance != null)
			{				
				s_Cursor.instance.SetVisible(false);
			}
		}
		else
		{
			Cursor.visible = false;
		}
		skipTxt.gameObject.SetActive(false);
	}

	public void Skip()
	{
		// Stops Update from toggling the cursor or reacting to clicks while the scene fades out.
		isFinishingNow = true;
		s_LevelsList.loadLevel = 0;
		s_Fade.ChangeScene("Location_0", "slow", false);
		if (s_SaveData.cursor)
		{
			if (s_Cursor.instance != null)
			{
				s_Cursor.instance.SetVisible(true);
			}
		}
		else
		{
			Cursor.visible = true;
		}
	}

	void GotoShopScene()
	{
		bgObj.SetActive(false);
		shopObj.SetActive(true);
		anim.Play("intro_fadeIn_1");
    }

	void FinishIntro()
	{
		Skip();

	}

	// Update is called once per frame
	void Update()
	{
		if (!isFinishingNow)
		{

		Vector3 cursor = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (Mathf.Abs(cursorPrevious.x - cursor.x) >= cursorDelta || Mathf.Abs(cursorPrevious.y - cursor.y) >= cursorDelta)
		{
			cursorPrevious = cursor;
			cursorTimer = 0f;
			cursorVisible = true;
			if(s_SaveData.cursor)
			{
				if(s_Cursor.instance != null)
				{
					s_Cursor.instance.SetVisible(cursorVisible);
				}
			}
            else
            {
				Cursor.visible = cursorVisible;
            }
			skipTxt.gameObject.SetActive(cursorVisible);
		}
		else
		{
			cursorTimer += Time.deltaTime;
			if (cursorTimer >= cursorHideDelay)
			{
				cursorTimer = 0f;
				cursorVisible = false;
				if (s_SaveData.cursor)
				{
					if (s_Cursor.instance != null)
					{
						s_Cursor.instance.SetVisible(cursorVisible);
					}
				}
				else
				{
					Cursor.visible = cursorVisible;
				}
				skipTxt.gameObject.SetActive(cursorVisible);
				// Moves the reference point so that slow drift gathered while idle is not counted
				// as movement later.
				cursorPrevious = cursor;
			}
		}

		if (Input.GetButtonDown("Fire1"))
		{
			if (!s_Button.UpdateCursor(cursor, gameObject))
			{
				switch (animStage)
				{
					// Stage 2 is set by s_IntroBackground.Dialog_0; the click cross-fades to the
					// next background and hides the prompt. Stage 3 then ignores clicks until
					// Dialog_1 sets stage 4.
					case 2:
						if (s_IntroBackground.instance != null)
						{
							s_IntroBackground.instance.PlayCross("intro_bg_1");
							s_IntroBackground.instance.continueClickObj.SetActive(false);
						}
						animStage = 3;
						break;
					case 4:
						if (s_IntroBackground.instance != null)
						{
							s_IntroBackground.instance.continueClickObj.SetActive(false);
						}
						anim.Play("intro_fadeOut_0");
						animStage = 5;
						break;
					case 6:
						anim.Play("intro_fadeOut_1");
						animStage = 7;
						break;
				}
			}
		}

		}
	}
}

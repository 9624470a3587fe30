/*
 * Shows modal messages drawn as an unrolling paper scroll. The static Show creates the prefab that
 * matches a TMessageName. AssignTextTo then fills its text and up to two buttons from s_TextData
 * and calls Open, which starts the animation and sets the shared s_Common.isMessageNow flag.
 * Update unrolls the scroll on unscaled time and afterwards handles Esc through onEscape and
 * button hover. The public handlers such as ExitToShop, Replay or the Final_*_Close methods act as
 * button actions; Close destroys the object and clears isMessageNow.
 */
using UnityEngine.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class s_Message : MonoBehaviour
{

	public static s_Message instance = null;

	public TextMeshPro txt;
	public s_Text_SM2 txt_sm2;
	public TMessageName messageName;
	public bool unscaled;
	public Transform tr;

	public Transform topTr;
	public Transform bottomTr;
	public SpriteRenderer shadowRend;

	public s_MessageScroll paperScroll;
	public s_Button button0;
	public s_Button button1;

	public UnityEvent onEscape;

	private Color startShadowColor;
	/// <summary>
	/// Height factor from the txt_Message; it sets how far the top and bottom rods move apart in
	/// Scroll.
	/// </summary>
	private float height;
	private float timeCounter;
	/// <summary>
	/// 0 before Open, 1 while the scroll unrolls, 2 once it is fully open and taking input.
	/// </summary>
	private int animStage;
	/// <summary>
	/// Unroll rate per unscaled second; at 3 the scroll opens fully in about a third of a second.
	/// </summary>
	private float speed = 3f;
	/// <summary>
	/// Text scale at full progress; AssignTextTo replaces it with the message's textScale.
	/// </summary>
	private Vector2 startScale = new Vector2(0.25f,0.25f);
	private bool fadeinText;
	private Color startTxtColor;

	public static void Show(TMessageName iMessageName)
	{
		// Nothing is shown when s_Common or s_CommonPrefabs has no instance, or when the name has
		// no case below.
		s_Common comRef = s_Common.instance;
		if (comRef != null)
		{
			s_CommonPrefabs msgPrefabs = s_CommonPrefabs.instance;
			if (msgPrefabs != null)
			{
				switch (iMessageName)
				{
					case TMessageName.ExitGame:
						// Every case creates its own prefab at the world origin. Confirmations get
						// Yes/No buttons, and notices get a single Continue button.
						GameObject g0 = Instantiate(msgPrefabs.messages.exitGame, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g0, s_TextData.msg_exit, s_TextData.msg_buttonYes, s_TextData.msg_buttonNo);
						break;
					case TMessageName.ExitToShop:
						GameObject g1 = Instantiate(msgPrefabs.messages.exitToShop, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g1, s_TextData.msg_exittoshop, s_TextData.msg_buttonYes, s_TextData.msg_buttonNo);
						break;
					case TMessageName.Replay:
						GameObject g2 = Instantiate(msgPrefabs.messages.replay, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g2, s_TextData.msg_replay, s_TextData.msg_buttonYes, s_TextData.msg_buttonNo);
						break;
					case TMessageName.ProfilesCount:
						GameObject g3 = Instantiate(msgPrefabs.messages.profilesCount, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g3, s_TextData.msg_profilescount, s_TextData.msg_buttonContinue);
						break;
					case TMessageName.ProfileName:
						GameObject g4 = Instantiate(msgPrefabs.messages.profileName, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g4, s_TextData.msg_profilename, s_TextData.msg_buttonContinue);
						break;
					case TMessageName.ProfileEmpty:
						GameObject g5 = Instantiate(msgPrefabs.messages.profileEmpty, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g5, s_TextData.msg_profileempty, s_TextData.msg_buttonContinue);
						break;
					case TMessageName.NoProfiles:
						GameObject g6 = Instantiate(msgPrefabs.messages.noProfiles, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g6, s_TextData.msg_noprofiles, s_TextData.msg_buttonContinue);
						break;
					case TMessageName.BadProfile:
						GameObject g7 = Instantiate(msgPrefabs.messages.badProfile, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g7, s_TextData.msg_badprofile, s_TextData.msg_buttonContinue);
						break;
					case TMessageName.ProfileNotFound:
						GameObject g8 = Instantiate(msgPrefabs.messages.profileNotFound, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g8, s_TextData.msg_profilenotfound, s_TextData.msg_buttonContinue);
						break;
					case TMessageName.DeleteProfile:
						GameObject g9 = Instantiate(msgPrefabs.messages.deleteProfile, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g9, s_TextData.msg_ays, s_TextData.msg_buttonYes, s_TextData.msg_buttonNo);
						break;
					case TMessageName.CoinsLeft:
						GameObject g10 = Instantiate(msgPrefabs.messages.coinsLeft, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g10, s_TextData.msg_сoinsLeft, s_TextData.msg_buttonYes, s_TextData.msg_buttonNo);
						break;
					case TMessageName.ShaderNotSupported:
						GameObject g11 = Instantiate(msgPrefabs.messages.shaderNotSupported, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g11, s_TextData.msg_shaderNotSupported, s_TextData.msg_buttonContinue);
						break;
					case TMessageName.Final_0:
						GameObject g12 = Instantiate(msgPrefabs.messages.final0, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g12, s_TextData.msg_final_0, s_TextData.msg_buttonContinue);
						break;
					case TMessageName.Final_1:
						GameObject g13 = Instantiate(msgPrefabs.messages.final1, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g13, s_TextData.msg_final_1, s_TextData.msg_buttonContinue);
						break;
					case TMessageName.Final_2:
						GameObject g14 = Instantiate(msgPrefabs.messages.final2, new Vector3(0, 0, 0), Quaternion.identity);
						AssignTextTo(g14, s_TextData.msg_final_2, s_TextData.msg_buttonContinue);
						break;
				}
			}
		}
	}

	// Message name, 2 buttons
	public static void AssignTextTo(GameObject iMsgObj, txt_Message iTxtMsg, txt_Button iBtn0, txt_Button iBtn1)
	{
		// A prefab without an s_Message component is left as created, with no text filled in and
		// not opened.
		s_Message msgRef = iMsgObj.GetComponent<s_Message>();
		if (msgRef != null)
		{
			msgRef.AssignText(iTxtMsg);
			msgRef.AssignButton(msgRef.button0, iBtn0);
			msgRef.AssignButton(msgRef.button1, iBtn1);
			// Captured after AssignText so that Scroll's fade-in ends exactly at these values at
			// progress 1.
			msgRef.startScale = iTxtMsg.textScale;
			msgRef.startTxtColor = msgRef.txt.color;
			msgRef.Open();
		}
	}

	// Message name, 1 button
	public static void AssignTextTo(GameObject iMsgObj, txt_Message iTxtMsg, txt_Button iBtn0)
	{
		// The null second button is skipped by AssignButton, so that button keeps its prefab text.
		AssignTextTo(iMsgObj,iTxtMsg,iBtn0,null);
	}

	// Message only
	public static void AssignTextTo(GameObject iMsgObj, txt_Message iTxtMsg)
	{
		AssignTextTo(iMsgObj, iTxtMsg, null, null);
	}

	public void AssignText(txt_Message iTxtMsg)
	{
		// The offset is added to the current position rather than assigned, so each call shifts
		// the message again.
		height = iTxtMsg.height;
		tr.localScale = new Vector3(iTxtMsg.scale.x, iTxtMsg.scale.y, 1f);
		tr.position += (Vector3)iTxtMsg.offSet;
		fadeinText = iTxtMsg.fadeinText;

		AssignTextTarget(txt, iTxtMsg);
		// In low quality mode the s_Text_SM2 copies are filled instead, including the shadow text,
		// and the TextMeshPro object is hidden.
		if(s_Common.lowQuality)
		if(txt_sm2!=null)
		{
			if (txt_sm2.txtObj != null) AssignTextTarget(txt_sm2.txtObj, iTxtMsg);
			if (txt_sm2.txtObj_shadow != null) AssignTextTarget(txt_sm2.txtObj_shadow, iTxtMsg);
			txt_sm2.gameObject.SetActive(true);
			txt.gameObject.SetActive(false);
		}
	}

	private void AssignTextTarget(TextMeshPro targetObj, txt_Message iTxtMsg)
	{
		targetObj.text = iTxtMsg.text;
		targetObj.fontSize = iTxtMsg.fontSize;
		targetObj.characterSpacing = iTxtMsg.spacing;
		targetObj.lineSpacing = iTxtMsg.leading;
		// Alignment is combined from separate horizontal and vertical settings by
		// s_TextData.Aligment.
		targetObj.alignment = s_TextData.Aligment(iTxtMsg.alignmentX, iTxtMsg.alignmentY);
		targetObj.enableWordWrapping = iTxtMsg.wordWrap;
		targetObj.transform.localScale = iTxtMsg.textScale;
	}

	private void AssignButton(s_Button iBtn, txt_Button iTxtData)
	{
		if (iBtn != null)
		if (iTxtData != null)
		{
			iBtn.AssignTextData(iTxtData);
		}
	}

	public void Open()
	{
		// The shadow colour is taken before Scroll(0) so its alpha scales from the full value; at
		// progress 0 the shadow is transparent and the rods sit at ±0.25.
		startShadowColor = shadowRend.color;
		name = "Message";
		Scroll(0f);
		animStage = 1;
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_message_open);
		// Shared flag that stays true until Close clears it.
		s_Common.isMessageNow = true;
	}

	public void Close()
	{
		Destroy(gameObject);
		s_Common.isMessageNow = false;
	}

    private void Update()
    {
		switch (animStage)
		{
			case 1:
				// Unscaled time keeps the unroll running while Time.timeScale is 0. Clamping the
				// counter to 1 makes the last frame of stage 1 draw the fully open scroll.
				timeCounter += Time.unscaledDeltaTime * speed;
				if (timeCounter >= 1)
				{
					animStage = 2;
					timeCounter = 1;
				}
				// SmoothStep eases both ends: a counter of 0.25 gives 3·0.0625 − 2·0.015625 =
				// 0.15625.
				float progress = Mathf.SmoothStep(0, 1, timeCounter);
				Scroll(progress);
				break;
			case 2:
				// обработка клика вне бумаги
				bool outside = false;
				// Если нажали Esc, то вызываем обработчик onEscape
				if (Input.GetButtonDown("Cancel"))
				{
					// ResetInputAxes after the handler clears all button states for the rest of
					// the frame, so the same Esc press doesn't reach other Update handlers.
					onEscape.Invoke();
					Input.ResetInputAxes();
					return;
				}
				// Перемещение курсора
				Vector3 mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// Unlike the main menu, this passes the message's own object to UpdateCursor.
				outside = !s_Button.UpdateCursor((Vector2)mPos, gameObject);
				break;
		}
    }

	// Scroll is 0 to 1
	void Scroll(float progress)
	{
		// The rod offset grows from 0.25 at progress 0 to 0.25 + 1.62 × height at 1; with height 1
		// that is 1.87.
		float scrollHeight = 0.25f + progress * 1.62f * height;
		topTr.localPosition = new Vector2(0, scrollHeight);
		bottomTr.localPosition = new Vector2(0, -scrollHeight);

		Color c = startShadowColor;
		shadowRend.color = new Color(c.r, c.g, c.b, c.a*progress);

		// The paper height is the rod offset scaled by 0.7/1.87: with height 1 it starts near
		// 0.094 and reaches 0.7 fully open. s_MessageScroll clamps it to 0..1.
		paperScroll.Height = scrollHeight/1.87f*0.7f;

		if (fadeinText)
		{ 
			// With fadeinText on, the text stretches vertically and fades in together with the
			// paper.
			txt.transform.localScale = new Vector2(startScale.x, startScale.y * progress);
			Color txtCol = startTxtColor;
			txt.color = new Color(txtCol.r, txtCol.g, txtCol.b, txtCol.a * progress);
		}
	}

	public void ExitGame()
	{
		Application.Quit();
	}

	public void ExitToShop()
	{
		// Audio is unpaused and time scale restored before the scene change. A last opened level
		// of 0 or below leads to MainMenu instead of Shop.
		s_Audio.instance.Pause(false);
		Time.timeScale = 1;
		int lastOpenedLevel = s_Player.GetLastOpenedLevel(s_Player.saveData.difficulty);
		if (lastOpenedLevel >= 1)
		{
			s_Fade.ChangeScene("Shop", "middle", false);
		}
		else
		{
			s_Fade.ChangeScene("MainMenu", "middle", false);
		}
	}

	public void Replay()
	{
		s_Audio.instance.Pause(false);
		Time.timeScale = 1;

		// Reloads whichever scene is active.
		string replayLevel = SceneManager.GetActiveScene().name;
		s_Fade.ChangeScene(replayLevel, "middle", false);
	}

	public void DeleteProfile()
	{
		if(s_ChoosePlayer.instance!=null)s_ChoosePlayer.instance.DoDeleteCurrent();
		Close();
	}

	public void ContinueToMap()
	{
		s_ShopAndMap sm = s_ShopAndMap.instance;
		if (sm != null) sm.DoOpen();
		Close();
	}

	public void ApplicationQuit()
	{
		Application.Quit();
	}

	public void Final_0_Close()
	{
		// Closed first, so the message shown next keeps input blocked.
		Close();
		// Chains the final messages by completed difficulty: without HARD, Final_1 is shown;
		// without HARDCORE, Final_2 is shown; with both, the credits open directly.
		if (!s_Player.saveData.completedDifficulties[(int)TDifficulty.HARD])
		{
			Show(TMessageName.Final_1);
		}
		else if (!s_Player.saveData.completedDifficulties[(int)TDifficulty.HARDCORE])
		{
			Show(TMessageName.Final_2);
		}
		else
		{
			// Clearing exitToCredits keeps the main menu's Open from diverting to the credits
			// panel later.
			s_Player.exitToCredits = false;
			if (s_Credits.instance != null) s_Credits.instance.Open();
		}
	}

	public void Final_1_Close()
	{
		Close();
		s_Player.exitToCredits = false;
		if (s_Credits.instance != null) s_Credits.instance.Open();
	}

	public void Final_2_Close()
	{
		Close();
		s_Player.exitToCredits = false;
		if (s_Credits.instance != null) s_Credits.instance.Open();
	}

	public void OpenEnterName()
	{ 
		Close();
	}
}

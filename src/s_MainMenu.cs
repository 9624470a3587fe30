/*
 * Drives the main menu scene. Start localizes the button and welcome texts and plays the show
 * animation. On the first entry into the menu during the run, it also loads the last used profile
 * or opens the profile creation panels. Update handles Esc and cursor hover only after OnShow
 * clears isAnimating and the mouse isn't blocked. The button handlers lead to the difficulty
 * panel, scene changes through s_Fade, the credits panel, the exit confirmation message and a
 * cycling gameplay mode selector. The static mainMenuFirstEnter flag outlives scene loads, so
 * later visits keep the current s_Player.saveData.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using System.Linq;
using System.Xml.Serialization;

public class s_MainMenu : MonoBehaviour
{
	public static s_MainMenu instance;

	// gui
	public s_ChoosePlayer sChoosePlayer;
	public s_EnterName sEnterName;
	public s_MM_WelcomePanel sWelcomePanel;
	public s_Button buttonPlay;
	public s_Button buttonAchievements;
	public s_Button buttonOptions;
	public s_Button buttonExit;
	public s_Button buttonCredits;
	public s_Button buttonChooseGamePlay;
	public s_Button buttonCheat_hardcore;
	public s_NewGame sNewGame;
	public s_Credits sCredits;
	public Animation anim;// для анимации показа/скрытия панели с кнопками
	public GameObject panelObj;
	public SpriteRenderer fadeRend;
	public GameObject enLogo;
	public GameObject ruLogo;
	public GameObject deLogo;
	// Для ChooseGameplay
	private static bool mainMenuFirstEnter = true;
	/// <summary>
	/// Scratch value for ChooseGameplay; the real mode is stored in s_Const.GamePlay.
	/// </summary>
	private int gamePlayChoose;

	/// <summary>
	/// Starts true so Update ignores input until OnShow runs after the show animation.
	/// </summary>
	private bool isAnimating = true;

	public Vector2 mPos = new Vector2(0f,0f);

	void Start()
	{
		instance = this;
		Initialize();
		// If s_Player.exitToCredits is set, Open hands over to the credits panel and deactivates
		// this object, but the rest of Start still runs.
		Open(true);

		// With the saved cursor option on, the s_Cursor object is shown; otherwise the system
		// cursor is made visible.
		if (s_SaveData.cursor)
		{
			if(s_Cursor.instance!=null)s_Cursor.instance.SetVisible(true);
		}
		else
		{
			Cursor.visible = true;
		}
		ChooseLogotipLanguage();


		//--
		// Если это самый первый вход в главное меню, то пытаемся загрузить последний используемый профиль
		// Иначе оставляем всё как есть
		if (mainMenuFirstEnter)
		{
			if (s_SaveData.lastProfile != string.Empty)
			{
				// A null result from LoadProfileData leads to the same profile creation panels as
				// the case with no last profile.
				s_Player.saveData = s_SaveData.LoadProfileData(s_SaveData.lastProfile);
				if (s_Player.saveData != null)
				{
					sWelcomePanel.SetName(s_Player.saveData.playerName);
				}
				else
				{
					// проверь, есть ли хоть один профиль
					CreateFirstPlayer();
				}
			}
			else // иначе, это когда игрок ни разу не запускал игру (последний профиль не указан)
			{
				// проверь, есть ли хоть один профиль
				CreateFirstPlayer();
			}
			// Cleared after the first pass, so later entries only refresh the welcome name from
			// the profile already in memory.
			mainMenuFirstEnter = false;
		}
		else // если главное меню было открыто чуть позже после первого входа в него
		{
			if (s_Player.saveData != null)
			{
				sWelcomePanel.SetName(s_Player.saveData.playerName);
			}
		}
	}

	void Update()
	{
		bool outside = false;
		// Input counts only when nothing blocks the mouse and the show animation has finished; Esc
		// opens the exit confirmation rather than quitting directly.
		if (s_Common.CheckMouseBlock(TCheckMouseBlock.All) && !isAnimating)
		{
			// Если нажали Esc, то выходим из игры
			if (Input.GetButtonDown("Cancel"))
			{
				Exit();
				return;
			}
			// Перемещение курсора
			mPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Button hover is refreshed every frame from the mouse position converted to world
			// space.
			outside = !s_Button.UpdateCursor(mPos, null);
		}
	}

	public void Open(bool iFirst)
	{
		// On a return with exitToCredits set, the menu panel stays hidden and the credits panel
		// opens instead of the show animation.
		if(s_Player.exitToCredits)
		{
			Credits();
			return;
		}

		gameObject.SetActive(true);
		// if first - play animation after the fade
		// else - just show with animation
		if (iFirst)
		{
			// Only the first show turns the fade sprite on before playing mm_showFirst; later
			// shows play mm_show alone.
			fadeRend.gameObject.SetActive(true);
			anim.Play("mm_showFirst");
		}
		else
		{
			anim.Play("mm_show");
		}
		isAnimating = true;

	}

	void Initialize()
	{

		// Until a profile name is known, the welcome line is formatted with the generic
		// s_TextData.player name; Start later replaces it through SetName.
		string formatedMessage = string.Format(s_TextData.mm_welcomeMessage_0.text, s_TextData.player);
		s_TextData.AssignText(sWelcomePanel.txt_0, s_TextData.mm_welcomeMessage_0, formatedMessage);
		s_TextData.AssignText(sWelcomePanel.txt_1, s_TextData.mm_welcomeMessage_1);

		buttonPlay.AssignTextData(s_TextData.mm_buttonPlay);
		buttonAchievements.AssignTextData(s_TextData.mm_buttonAchievements);
		buttonOptions.AssignTextData(s_TextData.mm_buttonOptions);
		buttonExit.AssignTextData(s_TextData.mm_buttonExit);
		buttonCredits.AssignTextData(s_TextData.mm_buttonCredits);
		// The label is built from the enum name of the current gameplay mode.
		buttonChooseGamePlay.txt.text = "GamePlay: " + s_Const.GamePlay.ToString();

		// Open hardcore cheat
		buttonCheat_hardcore.gameObject.SetActive(s_Common.cheats);
		if (s_Common.cheats)
		{
			if (buttonCheat_hardcore.gameObject.activeSelf)
			{
				buttonCheat_hardcore.Disabled =
			s_Common.cheatHardcoreOpened;
			}
		}
	}

	public void WelcomePanelClick()
	{
		sChoosePlayer.Open();
	}

	public void Play()
	{
		// Если сложность не выбрана, то предложить выбрать её
		if (!s_Player.saveData.difficultyWasChosen)
		{
			sNewGame.Open();
			return;
		}
		// A last opened level of 1 or more goes to the Shop scene; 0 or below means a fresh run
		// and plays the Intro.
		int lastOpenedLevel = s_Player.GetLastOpenedLevel(s_Player.saveData.difficulty);
		if (lastOpenedLevel>=1)
		{
			s_Fade.ChangeScene("Shop", "middle", false);
		}
		else
		{
			s_Fade.ChangeScene("Intro", "slow", false);
		}

	}

	public void Achievements()
	{
	}

	public void Exit()
	{
		s_Message.Show(TMessageName.ExitGame);
	}

	public void Credits()
	{
		// Открыть панель титров
		gameObject.SetActive(false);
		sCredits.Open();
	}

	public void ChooseGameplay()
	{
		// Cycles the mode with wrap-around: with total 3, a current value of 2 is incremented to 3
		// and reset to 0, giving 0→1→2→0.
		gamePlayChoose = (int)s_Const.GamePlay; //0 1 2
		int total = (int)TGamePlay.total; //3
		gamePlayChoose++;
		if (gamePlayChoose >= total)
		{
			gamePlayChoose = 0;
		}
		s_Const.GamePlay = (TGamePlay)gamePlayChoose;
		buttonChooseGamePlay.txt.text = "GamePlay: " + s_Const.GamePlay.ToString();
	}

	public void OpenHardcore()
	{
		// Clearing difficultyWasChosen makes the next Play open the difficulty panel, where
		// cheatHardcoreOpened unlocks the hardcore choice.
		s_Player.saveData.difficultyWasChosen = false;
		s_Common.cheatHardcoreOpened = true;
		buttonCheat_hardcore.Disabled = true;
	}

	void CreateFirstPlayer()
	{
		// Opens the profile list and the name entry panel together when no usable profile was
		// found.
		sChoosePlayer.Open();
		sEnterName.Open();
	}

	void OnShow()
	{
		// Re-enables input handling in Update and sets the welcome panel's doAnimate flag once the
		// menu is shown.
		isAnimating = false;
		sWelcomePanel.doAnimate = true;
	}

	void ChooseLogotipLanguage()
	{
		// An empty debugLanguage follows the system language and switches only the Russian and
		// English logos, leaving deLogo as it is. A debug value of "ru" or "de" forces that logo,
		// and any other value shows the English one.
		if(s_Common.debugLanguage==string.Empty)
		{
			if (Application.systemLanguage == SystemLanguage.Russian)
			{
				enLogo.SetActive(false);
				ruLogo.SetActive(true);
			}
			else
			{
				enLogo.SetActive(true);
				ruLogo.SetActive(false);
			}
		}
        else
        {
			if(s_Common.debugLanguage== "ru")
			{
				enLogo.SetActive(false);
				ruLogo.SetActive(true);
				deLogo.SetActive(false);
			}
			else if (s_Common.debugLanguage == "de")
			{
				enLogo.SetActive(false);
				ruLogo.SetActive(false);
				deLogo.SetActive(true);
			}
			else
			{
				enLogo.SetActive(true);
				ruLogo.SetActive(false);
				deLogo.SetActive(false);
			}
        }
	}
}

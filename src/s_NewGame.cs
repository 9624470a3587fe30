using UnityEngine;
using TMPro;

/// <summary>
/// Difficulty choice panel; s_Common.isNewGameNow is true from Open until CloseEvent.
/// </summary>
public class s_NewGame : MonoBehaviour
{

	public s_Button hardcoreButton;
	public GameObject txtTitle;
	public GameObject txtNormal;
	public GameObject txtHard;
	public GameObject txtHardcore;
	public GameObject txtNA;
	public Animation anim;
	bool isAnimating;

	private Vector3 mPos = new Vector3();


    private void Start()
    {
		Open();
	}

    // Показать панель
    public void Open()
	{
		// При открытии панели это значит, что выбор уровня сложности ещё не состоялся

		s_TextData.AssignText(txtTitle, s_TextData.newGame_title);
		s_TextData.AssignText(txtNormal, s_TextData.newGame_normal);
		s_TextData.AssignText(txtHard, s_TextData.newGame_hard);
		s_TextData.AssignText(txtHardcore, s_TextData.newGame_hardcore);
		s_TextData.AssignText(txtNA, s_TextData.newGame_na);

		// если hard уже был пройден ...
		bool hardcoreOpened = s_Player.saveData.completedDifficulties[(int)TDifficulty.HARD];
		// или был открыт как cheat
		if (!hardcoreOpened) hardcoreOpened = s_Common.cheatHardcoreOpened;
		txtHardcore.SetActive(hardcoreOpened);
		txtNA.SetActive(!hardcoreOpened);
		hardcoreButton.Disabled = !hardcoreOpened;

		gameObject.SetActive(true);

		// Set before the open animation so other menus block the mouse while this panel is up.
		s_Common.isNewGameNow = true;
		anim.Play("newGame_open");
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_panel_open);
		// Cleared by the OpenEvent animation event; until then Esc and outside clicks are ignored.
		isAnimating = true;

	}

	public void Close()
	{
		isAnimating = true;
		anim.Play("newGame_close");
	}

	void OpenEvent()
	{
		isAnimating = false;
	}

	/// <summary>
	/// Animation event at the end of newGame_close; hides the panel and releases the mouse block.
	/// </summary>
	void CloseEvent()
	{
		gameObject.SetActive(false);
		s_Common.isNewGameNow = false;
		isAnimating = false;
	}

	/// <summary>
	/// The chosen difficulty is already in saveData; the flag is set and the profile saved before
	/// the scene change.
	/// </summary>
	void StartGame()
	{
		CloseEvent();

		// Отмечаем, что сложность выбрана 
		s_Player.saveData.difficultyWasChosen = true;
		s_SaveData.SaveCurrentProfile();

		// Если игрок уже проходил уровни, переходим в Магазин
		int lastOpenedLevel = s_Player.GetLastOpenedLevel(s_Player.saveData.difficulty);
		// Already played levels on this difficulty go to the shop, otherwise the intro plays.
		if (lastOpenedLevel>=1)
		{
			s_Fade.ChangeScene("Shop", "middle", false);
		}
		// если игрок впервые в игре, то показываем введение
		else if (s_Player.saveData.difficultyWasChosen)
		{
			s_Fade.ChangeScene("Intro","slow",false);
		}
	}

	public void Normal()
	{
		s_Player.saveData.difficulty = (int)TDifficulty.NORMAL;
		StartGame();
	}

	public void Hard()
	{
		s_Player.saveData.difficulty = (int)TDifficulty.HARD;
		StartGame();
	}

	public void HardCore()
	{
		s_Player.saveData.difficulty = (int)TDifficulty.HARDCORE;
		StartGame();
	}


	void Update()
    {
		// Механизм закрытия панели если:
		bool outside = false;
		// Esc or a click outside the panel closes it; neither runs during an open or close
		// animation.
		if (!isAnimating && s_Common.CheckMouseBlock(TCheckMouseBlock.NewGame))
		{
			// Если нажали Esc, то закрываем панель
			if (Input.GetButtonDown("Cancel"))
			{
				Close();
				return;
			}
			// Перемещение курсора
			mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			outside = !s_Button.UpdateCursor((Vector2)mPos, gameObject);

			// Если кликнули и курсор снаружи панели, то просто закрываем её
			if (Input.GetButtonDown("Fire1") && outside)
			{
				Close();
				return;
			}
		}
	}
}

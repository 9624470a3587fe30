/*
 * Builds the main menu scene: it registers the clips, then adds the background and the menu panel
 * with its buttons and welcome panel, then the hidden sub-panels for choosing a player, entering a
 * name, starting a new game, options, credits and awards. The Achievements and Options buttons are
 * created without a handler, and they get their panel's Open as a listener once that panel exists.
 * Several helpers add Extras entries that describe live state as text: the chosen profile, the
 * slider volumes with the mixer's dB value, each check box, and each award's medal and progress.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The "MainMenu" scene: menu buttons, welcome panel, player list, enter name, new game, options, credits and awards.</summary>
public static partial class Scenes
{
	/// <summary>Set by --shader-not-supported: the main menu then holds s_ShaderNotSupported.</summary>
	public static bool ShaderNotSupported;

	static readonly Color white = new Color(1, 1, 1, 1);

	public static void MainMenu()
	{
		Clip("mm_showFirst", 1f, (1f, "OnShow"));
		Clip("mm_show", 0.5f, (0.5f, "OnShow"));
		Clip("choosePlayer_open", 0.4f, (0.4f, "OpenEvent"));
		Clip("choosePlayer_close", 0.3f, (0.3f, "CloseEvent"));
		Clip("enterName_open", 0.3f, (0.3f, "OpenEvent"));
		Clip("newGame_open", 0.4f, (0.4f, "OpenEvent"));
		Clip("newGame_close", 0.3f, (0.3f, "CloseEvent"));
		Clip("credits_open", 0.5f, (0.5f, "OnShowEvent"));
		Clip("credits_closed", 0.5f);
		Clip("awards_open", 0.6f, (0.3f, "MiddleEvent"), (0.6f, "OpenEvent"));
		var prefabs = Common("MainMenu");
		var bg = Obj("Background");
		Sprite(bg, "mainmenu_background");

		var mm = Panel<s_MainMenu>("MainMenu");
		var go = mm.gameObject;
		mm.anim = Animation(go);
		mm.panelObj = Obj("panel", go);
		Sprite(mm.panelObj, "mainmenu_panel");
		mm.fadeRend = Sprite(Obj("fade", go, active: false), "mainmenu_fade");
		// The three logos share one position, and only the German one starts hidden. Each sprite
		// name comes from the object name, such as "mainmenu_enLogo".
		mm.enLogo = Obj("enLogo", go, 0, 3.8f);
		mm.ruLogo = Obj("ruLogo", go, 0, 3.8f);
		mm.deLogo = Obj("deLogo", go, 0, 3.8f, false);
		foreach (var l in new[] { mm.enLogo, mm.ruLogo, mm.deLogo }) Sprite(l, "mainmenu_" + l.name);
		mm.buttonPlay = Button("buttonPlay", go, go, 0, 1.5f, mm.Play);
		// Achievements and Options get no handler here; listeners are added once the awards and
		// options panels are built.
		mm.buttonAchievements = Button("buttonAchievements", go, go, 0, 0.7f, null);
		mm.buttonOptions = Button("buttonOptions", go, go, 0, -0.1f, null);
		mm.buttonCredits = Button("buttonCredits", go, go, 0, -0.9f, mm.Credits);
		mm.buttonExit = Button("buttonExit", go, go, 0, -1.7f, mm.Exit);
		mm.buttonChooseGamePlay = Button("buttonChooseGamePlay", go, go, -6.5f, -4.8f, mm.ChooseGameplay, 4.5f);
		mm.buttonCheat_hardcore = Button("buttonCheat_hardcore", go, go, 6.5f, -4.8f, mm.OpenHardcore, 4.5f);
		mm.buttonCheat_hardcore.txt.text = "Cheat: open hardcore";

		var welcome = Obj<s_MM_WelcomePanel>("WelcomePanel", go, 6.2f, 4.3f);
		welcome.rb = welcome.gameObject.AddComponent<Rigidbody2D>();
		welcome.txt_0 = Text("txt_0", welcome.gameObject, 0, 0.2f).gameObject;
		welcome.txt_1 = Text("txt_1", welcome.gameObject, 0, -0.3f).gameObject;
		// An invisible 5 x 1.2 button covers the welcome panel, so a click anywhere on it calls
		// WelcomePanelClick.
		Button("area", go, welcome.gameObject, 0, 0, mm.WelcomePanelClick, 5, 1.2f).invisible = true;
		mm.sWelcomePanel = welcome;

		mm.sChoosePlayer = ChoosePlayer();
		mm.sEnterName = EnterName();
		mm.sNewGame = NewGame();
		var options = Options();
		mm.buttonOptions.onClick.AddListener(options.Open);
		mm.sCredits = Credits(prefabs);
		var awards = Awards(bg);
		mm.buttonAchievements.onClick.AddListener(awards.Open);
		if (ShaderNotSupported) Obj<s_ShaderNotSupported>("ShaderNotSupported");
	}

	static s_ChoosePlayer ChoosePlayer()
	{
		var cp = Panel<s_ChoosePlayer>("ChoosePlayer", active: false);
		var go = cp.gameObject;
		cp.anim = Animation(go);
		// A 5 x 5 box centred 0.5 up spans x -2.5..2.5 and y -2..3, the same edges that rect
		// holds.
		Box(go, 5, 5, "ChoosePlayer").offset = new Vector2(0, 0.5f);
		cp.rect = new Rect(-2.5f, -2f, 2.5f, 3f); // width and height hold the right and top edges
		cp.titleObj = Text("title", go, 0, 3.6f).gameObject;
		// An invisible button over the same 5 x 5 area as the box.
		Button("list", go, go, 0, 0.5f, null, 5, 5).invisible = true;
		cp.lightObj = Obj("light", go, 0, 0, false);
		Sprite(cp.lightObj, "choosePlayer_light");
		cp.lightTr = cp.lightObj.transform;
		cp.defaultColor = new Color(0.8f, 0.8f, 0.8f, 1);
		cp.lightedColor = white;
		cp.chosenColor = new Color(1, 0.85f, 0.3f, 1);
		// Splits the 5-unit list height into count bands, with name i centred in band count - i -
		// 1, so name_0 is on top. For example, with count 5, dY = 1, name_0 sits at y = 2.5 and
		// name_4 at y = -1.5.
		float dY = 5f / cp.count;
		cp.namesText = new TextMeshPro[cp.count];
		for (int i = 0; i < cp.count; i++) cp.namesText[i] = Text("name_" + i, go, 0, -2 + dY * (cp.count - i - 0.5f));
		cp.sBtn_choose = Button("Choose", go, go, -2.7f, -2.7f, cp.ChooseCurrent);
		cp.sBtn_create = Button("Create", go, go, 0, -2.7f, cp.CreateNew);
		cp.sBtn_delete = Button("Delete", go, go, 2.7f, -2.7f, cp.DeleteCurrent);
		var tb = Obj<s_VerticalTrackBar>("Trackbar", go, 3.2f);
		// The track box, 0.6 x 4.4 and raised 0.33, spans y -1.87..2.53. The handle starts near
		// the top, at 2.14.
		Box(tb.gameObject, 0.6f, 4.4f, "Trackbar").offset = new Vector2(0, 0.33f);
		tb.drag = Obj("handle", tb.gameObject, 0, 2.14f);
		Sprite(tb.drag, "trackbar_handle");
		tb.sCP = cp;
		cp.sVertTb = tb;
		// The invisible scroll button covers exactly the track box.
		cp.scrollButton = Button("scroll", go, tb.gameObject, 0, 0.33f, null, 0.6f, 4.4f);
		cp.scrollButton.invisible = true;
		// Shows the chosen profile's name, or "-" when chosenProfile is negative.
		Extras.Add((go, () => "chosen: " + (cp.chosenProfile >= 0 ? s_SaveData.profiles[cp.chosenProfile].name : "-")));
		return cp;
	}

	static s_EnterName EnterName()
	{
		var en = Panel<s_EnterName>("EnterName", active: false);
		var go = en.gameObject;
		Sprite(go, "enterName_panel");
		en.anim = Animation(go);
		en.title = Text("title", go, 0, 1.2f).gameObject;
		en.txtEdit = Text("txtEdit", go, 0, 0.3f);
		en.txtEdit.color = white;
		// Each edit to the field calls ValueChanged. The caret below is placed at the same height
		// as txtEdit.
		en.inputFld = Obj<InputField>("input", go);
		en.inputFld.onValueChanged.AddListener(en.ValueChanged);
		en.blinkTr = Obj("caret", go, 0, 0.3f).transform;
		Sprite(en.blinkTr.gameObject, "enterName_caret");
		en.blinkAnim = Animation(en.blinkTr.gameObject);
		en.buttonOk = Button("OK", go, go, -1.4f, -1f, en.Apply);
		en.buttonCancel = Button("Cancel", go, go, 1.4f, -1f, en.Close);
		return en;
	}

	static s_NewGame NewGame()
	{
		var ng = Panel<s_NewGame>("NewGame", active: false);
		var go = ng.gameObject;
		Sprite(go, "newGame_panel");
		ng.anim = Animation(go);
		ng.txtTitle = Text("txtTitle", go, 0, 2f).gameObject;
		// the difficulty names are the buttons' labels
		ng.txtNormal = Button("Normal", go, go, 0, 0.8f, ng.Normal).txt.gameObject;
		ng.txtHard = Button("Hard", go, go, 0, 0, ng.Hard).txt.gameObject;
		// Only Hardcore keeps its button; Normal and Hard keep only their label objects.
		ng.hardcoreButton = Button("Hardcore", go, go, 0, -0.8f, ng.HardCore);
		ng.txtHardcore = ng.hardcoreButton.txt.gameObject;
		ng.txtNA = Text("txtNA", go, 0, -1.6f).gameObject;
		return ng;
	}

	/// <summary>The options panel; the one of a level (no difficulty boxes) opens over the pause menu.</summary>
	static s_Options Options(bool difficulty = true)
	{
		// These clips are registered on every call, so both the menu's options and the pause
		// menu's options have them.
		Clip("options_open", 0.4f, (0.4f, "OpenEvent"));
		Clip("options_close", 0.3f, (0.3f, "CloseEvent"));
		var op = Panel<s_Options>("Options", active: false);
		var go = op.gameObject;
		Sprite(go, "options_panel");
		op.anim = Animator(go);
		op.txtTitle = Text("txtTitle", go, 0, 4.2f).gameObject;
		op.txtMusic = Text("txtMusic", go, -4, 3).gameObject;
		op.txtSfx = Text("txtSfx", go, -4, 2.2f).gameObject;
		// Index 0 is music and 1 is sfx, each slider at the height of its label.
		Slider(op, "Music", 0, 3);
		Slider(op, "Sfx", 1, 2.2f);
		op.txtTutorial = Text("txtTutorial", go, -4, 1.2f).gameObject;
		op.txtFullscreen = Text("txtFullscreen", go, -4, 0.5f).gameObject;
		op.txtCursor = Text("txtCursor", go, -4, -0.2f).gameObject;
		// Each effect lambda adds text to the box's Extras line; the tutorial box adds nothing.
		op.tutorialCheckBox = CheckBox(op, "TutorialBox", TCheckBoxName.Tutorial, 2, 1.2f, () => "");
		op.fullscreenCheckBox = CheckBox(op, "FullscreenBox", TCheckBoxName.Fullscreen, 2, 0.5f, () => Screen.fullScreen ? " (full screen)" : " (window)");
		op.cursorCheckBox = CheckBox(op, "CursorBox", TCheckBoxName.Cursor, 2, -0.2f, () => Cursor.visible ? " (system cursor)" : " (game cursor)");
		if (difficulty)
		{
			op.txtDifficulty = Text("txtDifficulty", go, -4, -1.1f).gameObject;
			op.txtNormal = Text("txtNormal", go, -5, -1.9f).gameObject;
			op.txtHard = Text("txtHard", go, -1, -1.9f).gameObject;
			op.txtHardcore = Text("txtHardcore", go, 3, -1.9f).gameObject;
			op.hardcoreAvaliableColor = white;
			op.hardcoreNotAvaliableColor = new Color(0.5f, 0.5f, 0.5f, 1);
			op.normalCheckBox = CheckBox(op, "NormalBox", TCheckBoxName.Normal, -3.5f, -1.9f, () => "");
			op.hardCheckBox = CheckBox(op, "HardBox", TCheckBoxName.Hard, 0.5f, -1.9f, () => "");
			op.hardcoreCheckBox = CheckBox(op, "HardcoreBox", TCheckBoxName.Hardcore, 4.5f, -1.9f, () => "");
		}
		// Apply calls Close, so any changes are applied in Close or earlier.
		op.buttonApply = Button("Apply", go, go, 0, -3.5f, op.Close);
		return op;
	}

	/// <summary>A volume slider (tag "Trackbar") with its knob, under an invisible button so a press on it is not a click outside.</summary>
	static void Slider(s_Options op, string name, int index, float y)
	{
		var tb = Obj<s_HorizontalTrackBar>(name, op.gameObject, 0, y);
		// The box is 4.2 x 0.6 and shifted 0.33 right. The invisible area button below repeats
		// that size and offset.
		Box(tb.gameObject, 4.2f, 0.6f, "Trackbar").offset = new Vector2(0.33f, 0);
		tb.dragIndex = index;
		tb.sOptions = op;
		tb.drag = Obj("knob", tb.gameObject);
		Sprite(tb.drag, "slider_knob");
		Button("area", op.gameObject, tb.gameObject, 0.33f, 0, null, 4.2f, 0.6f).invisible = true;
		string param = index == 0 ? "musicVolume" : "sfxVolume";
		Extras.Add((tb.gameObject, () =>
		{
			// Reads the mixer parameter at the moment the entry is asked for. GetFloat's bool
			// result is not checked.
			s_Audio.instance.mixer.GetFloat(param, out float db);
			// Formatted with the invariant culture, for example "slider Music: 0.75 (mixer
			// musicVolume -2.5 dB)".
			return FormattableString.Invariant($"slider {name}: {(index == 0 ? s_SaveData.music : s_SaveData.sfx):0.00} (mixer {param} {db:0.0} dB)");
		}));
	}

	static s_CheckBox CheckBox(s_Options op, string name, TCheckBoxName kind, float x, float y, Func<string> effect)
	{
		// Created with no handler, then CheckBoxClick is added as the click listener.
		var cb = Button<s_CheckBox>(name, op.gameObject, op.gameObject, x, y, null, 0.5f, 0.5f);
		cb.onClick.AddListener(cb.CheckBoxClick);
		cb.checkBoxName = kind;
		cb.checkedObj = Obj("check", cb.gameObject, active: false);
		Sprite(cb.checkedObj, "checkbox_check");
		// For example, "checkbox FullscreenBox: on (full screen)".
		Extras.Add((cb.gameObject, () => "checkbox " + name + ": " + (cb.IsChecked ? "on" : "off") + (cb.Disabled ? " (disabled)" : "") + effect()));
		return cb;
	}

	static s_Credits Credits(GameObject prefabs)
	{
		var cr = Panel<s_Credits>("Credits", active: false);
		var go = cr.gameObject;
		cr.anim = Animation(go);
		cr.sTr = Obj("scroll", go).transform;
		// The title and name texts are built under prefabs as templates, both white.
		cr.pTitle = Text("title", prefabs).gameObject;
		cr.pName = Text("name", prefabs).gameObject;
		cr.pTitle.GetComponent<TextMeshPro>().color = cr.pName.GetComponent<TextMeshPro>().color = white;
		cr.leadingBlock = 0.4f;
		cr.startY = -4f;
		cr.minY = -3.5f;
		cr.maxY = 3.5f;
		cr.fadeInObj = Obj("fadeIn", go);
		Sprite(cr.fadeInObj, "credits_fadeIn");
		cr.buttonClose = Button("buttonClose", go, go, 7.5f, -4.6f, cr.Close);
		return cr;
	}

	static s_Awards Awards(GameObject mmBg)
	{
		var aw = Panel<s_Awards>("Awards", active: false);
		var go = aw.gameObject;
		aw.anim = Animation(go);
		aw.titleObj = Text("title", go, 0, 4.9f).gameObject;
		aw.mmBgObj = mmBg;
		// Four colours, shared by every slot as both title colours and text colours.
		var colors = new[] { new Color(0.6f, 0.6f, 0.6f, 1), new Color(0.8f, 0.5f, 0.2f, 1), new Color(0.8f, 0.8f, 0.8f, 1), new Color(1, 0.85f, 0.3f, 1) };
		for (int i = 0; i < 11; i++) AwardSlot(go, i, colors);
		aw.backButton = Button("buttonBack", go, go, 0, -4.9f, aw.Close);
		return aw;
	}

	/// <summary>One award: panel (its sprite shows the medal), icon, progress bar, three medal marks, name, description and value.</summary>
	static void AwardSlot(GameObject awards, int index, Color[] colors)
	{
		// Two columns with even indexes on the left, and a row every two slots, 1.5 apart. For
		// example, index 7 is at (4.8, 3.8 - 4.5) = (4.8, -0.7).
		var slot = Obj<s_awardSlot>("award_" + index, awards, index % 2 == 0 ? -4.8f : 4.8f, 3.8f - 1.5f * (index / 2));
		var go = slot.gameObject;
		slot.awardIndex = index;
		slot.panelSprRend = Sprite(go, "award_panel_0");
		slot.pPanelSprites = new[] { Art("award_panel_0"), Art("award_panel_1"), Art("award_panel_2"), Art("award_panel_3") };
		slot.iconSprRend = Sprite(Obj("icon", go, -3.8f), "award_icon_gray_" + index);
		slot.pIconGrayscale = Art("award_icon_gray_" + index);
		slot.pIconOpened = Art("award_icon_" + index);
		slot.progressTr = Obj("progress", go, 0, -0.55f).transform;
		Sprite(slot.progressTr.gameObject, "award_progress");
		slot.medalsTr = new Transform[3];
		// The three medal marks sit at the progress bar's height.
		for (int m = 0; m < 3; m++) Sprite((slot.medalsTr[m] = Obj("medal_" + m, go, 0, -0.55f).transform).gameObject, "award_medal_" + m);
		slot.nameText = Text("name", go, -3, 0.4f);
		slot.descriptionText = Text("description", go, -3, 0);
		slot.valueText = Text("value", go, 2.5f, 0.4f);
		slot.titleColors = slot.textColors = colors;
		// Substring(12) strips "award_panel_" to leave the medal digit, so "award_panel_2" gives
		// "2". Progress is localScale.x times 100, so 0.45 shows as 45%.
		Extras.Add((go, () => FormattableString.Invariant(
			$"award {index}: medal {slot.panelSprRend.sprite.name.Substring(12)} of 3, progress {slot.progressTr.localScale.x * 100:0}%")));
	}
}

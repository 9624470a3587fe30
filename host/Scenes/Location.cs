/*
 * Builds a level scene for one location, in a fixed order: the clips with their timed events
 * first, then the shared prefabs, the main camera with a second displacement camera, the HUD, the
 * "Game" object with its twelve levels, and the remaining managers. One flat sprite array, indexed
 * by type * 6 + colour, is made once and handed to every piece, level, prefab and the editor.
 * Several helpers add Extras entries that pair an object with a function; the function builds a
 * text description of live state, such as the board, the hinted cells or the earned results, when
 * it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The level scenes Location_0..4: the common objects, the level prefabs, the HUD, the object
/// "Game" holding the location's 12 levels (s_LevelsList shows the one loadLevel names), the
/// bonus orb, the pop-up, the pause menu, the results and the game input. Creation order is the
/// start order the scripts need (HUD before Game, Game before the levels, the levels before the
/// bonus orb).
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Board spacing in world units, and the board centre's x offset. Cell column x sits at BoardX
	/// + (x - 3.5) * CellSize, so column 0 is at 1.07 - 4.2 = -3.13 and column 7 is at 5.27.
	/// </summary>
	const float CellSize = 1.2f, BoardX = 1.07f;
	/// <summary>
	/// Colours gives one letter per kind 0..5, and it also sets the colour order in PieceArt. Types
	/// gives one letter per (int)TObjectType for BoardText.
	/// </summary>
	const string Colours = "RBYGVC", Types = ".sbhetlrpkwf";

	/// <summary>
	/// Each clip gets a name, a length in seconds and optional (time, event) pairs. Each pair names
	/// a method and the point in the clip at which it runs. Clips of length 0 are single poses.
	/// </summary>
	static void LevelClips()
	{
		Clip("game_beforeStart", 0f);
		Clip("game_start_0", 1.5f, (1.5f, "FinishStartLevelAnimEvent"));
		Clip("gui_beforeStart", 0f);
		Clip("gui_start_0", 1f);
		Clip("runes_place_open", 1f, (0.5f, "StartFx"), (1f, "OnFinishOpening"));
		Clip("runes_place_close", 1f, (1f, "OnFinishClosing"));
		Clip("bonusOrb_top_show", 0.5f);
		Clip("bonusOrb_top_hide", 0.5f, (0.5f, "OnHideEvent"));
		Clip("bonusOrb_segment_show", 0.3f, (0.3f, "OnShowEvent"));
		Clip("bonusOrb_segment_idle", 1f);
		Clip("hint_arrow_show", 0.5f);
		Clip("comboText_show_0", 1.5f, (1.5f, "Stop"));
		Clip("popup_open", 0.3f, (0.3f, "OpenEvent"));
		Clip("popup_close", 0.3f, (0.3f, "CloseEvent"));
		Clip("igm_open", 0.3f, (0.3f, "OpenEvent"));
		Clip("igm_close", 0.3f, (0.3f, "CloseEvent"));
		Clip("results_panel_open", 1f);
		Clip("results_coin_show", 0.5f, (0.5f, "ShowEvent"));
		Clip("results_coin_idle", 1f);
		// Makes five camera displacement clips of the same length, each ending with the same
		// finish event.
		foreach (var d in new[] { "0", "1", "holyExplosion", "chainLightning", "bonusExplosion" })
			Clip("camera_displacement_" + d, 0.5f, (0.5f, "OnFinishAnimEvent"));
		Clip("asteroid_0_kill", 0.5f, (0.5f, "OnKillEvent"));
		Clip("chainLightning_fadeout", 0.3f, (0.3f, "KillEvent"));
		Clip("lavaObject_explosion", 1f, (1f, "Kill"));
		Clip("freezed_0_freeze", 0.5f);
	}

	/// <summary>Location N: levels N*12 .. N*12+11.</summary>
	public static void Location(int location)
	{
		// Clips are registered before any object names one as its default clip, in the same way as
		// the intro.
		LevelClips();
		var prefabs = Common("Location_" + location);
		// The main camera's script and the displacement object are linked both ways: the camera
		// also gets that object's own Camera component.
		var cam = UnityEngine.Camera.main.gameObject.AddComponent<s_Camera_Game>();
		var disp = Obj<s_Camera_Displacement>("DisplacementCamera");
		cam.sDispCam = disp;
		cam.dispCam = disp.gameObject.AddComponent<UnityEngine.Camera>();
		disp.pDisplacementObj = DisplacementObj(prefabs);
		// Built once, so every piece and prefab indexes the same array.
		var art = PieceArt();
		LevelPrefabs(prefabs, art);

		var gui = Obj<s_Gui>("Gui");
		gui.anim = Animation(gui.gameObject);
		RunesPlace(gui.gameObject);
		Watches(gui.gameObject);
		var levelPanel = Obj<s_guiLevelPanel>("GuiLevelPanel", gui.gameObject, -7, 3.4f);
		levelPanel.buttonObj = Button("LevelButton", null, levelPanel.gameObject, 0, 0, levelPanel.OnClick, 1.2f, 0.6f);
		Set(levelPanel, "txt", levelPanel.buttonObj.txt);
		var panel = Obj<s_Panel>("Panel", gui.gameObject, -7.2f, -4.6f);
		panel.buttonPause = Button("Pause", null, panel.gameObject, -1.3f, 0, panel.Pause, 1.2f, 0.6f);
		panel.buttonShuffle = Button("Shuffle", null, panel.gameObject, 0, 0, panel.Shuffle, 1.2f, 0.6f);
		panel.buttonTasks = Button("Tasks", null, panel.gameObject, 1.3f, 0, panel.Tasks, 1.2f, 0.6f);
		// The labels are the button names: Pause, Shuffle and Tasks.
		foreach (var b in new[] { panel.buttonPause, panel.buttonShuffle, panel.buttonTasks }) b.txt.text = b.name;

		var game = Obj<s_Game>("Game");
		game.shake = game.gameObject.AddComponent<s_Shake>();
		game.anim = Animation(game.gameObject);
		game.scorePanel = Obj<s_ScorePanel>("Score", game.gameObject, -7, 4.6f);
		game.scorePanel.scoreTxt = Text("scoreTxt", game.scorePanel.gameObject, 0, 0, "0");
		// The field is assigned inside the argument, so the sprite goes onto the stored object.
		// underlayLight below starts inactive.
		Sprite(game.underlaySimple = Obj("underlaySimple", game.gameObject, BoardX), "underlay_simple");
		Sprite(game.underlayLight = Obj("underlayLight", game.gameObject, BoardX, 0, false), "underlay_light");
		Task1(location, game.gameObject, prefabs);
		var list = Obj<s_LevelsList>("LevelsList", game.gameObject);
		list.levels = new GameObject[12];
		// The global level number is location * 12 + i, while the object name uses number % 12.
		// For example, location 2 with i = 0 gives level 24, named "Level_0".
		for (int i = 0; i < 12; i++) list.levels[i] = Level(list.gameObject, location * 12 + i, art);

		BonusOrb();
		Obj<s_LevelEffects>("LevelEffects");
		Hint();
		ComboText();
		Popup();
		Igm();
		Results(prefabs);
		Obj<s_Input_Game>("Input");
		Sprite(Obj<s_CursorLight>("CursorLight").gameObject, "cursor_light");
		Obj<s_Shuffle>("Shuffler");
		Obj<s_Algorithms>("Algorithms");
		Obj<s_Location>("Location").location = location;
		// Runs after the list is filled, because it receives every level.
		LevelTutorials(list);
		if (LevelEditor) Editor(prefabs, art);
	}

	/// <summary>Placeholder art of every piece: "Rune_R", "SpecialRune_B", ... (art[type * 6 + colour]).</summary>
	static Sprite[] PieceArt() =>
		Enum.GetNames(typeof(TObjectType)).SelectMany(t => Colours.Select(c => Art(t + "_" + c))).ToArray();

	/// <summary>A piece: its sprite, a shadow child and an inactive overlay child (fx0).</summary>
	static T Piece<T>(string name, GameObject parent, float x, float y, Sprite[] art, TObjectType type = TObjectType.Rune, int kind = 0) where T : s_Object
	{
		var p = Obj<T>(name, parent, x, y);
		p.sprRend = p.gameObject.AddComponent<SpriteRenderer>();
		p.art = art;
		p.type = type;
		p.kind = kind;
		// kind % 6 keeps the index inside the type's six sprites. For example, kind 8 picks colour
		// 2.
		p.sprRend.sprite = art[(int)type * 6 + kind % 6];
		Sprite(p.shadowObj = Obj("shadow", p.gameObject), "piece_shadow");
		// The overlay starts active only for types other than Rune.
		Sprite(p.fx0 = Obj("fx", p.gameObject, active: type != TObjectType.Rune), "piece_overlay");
		return p;
	}

	/// <summary>
	/// One level: s_LevelOptions (plain runes and special runes, one minute, six colours of equal
	/// weight) and s_Level with its 64 cells of kind 9 (filled at random), row 0 on top; inactive
	/// until s_LevelsList shows it. `screen` prints its board.
	/// </summary>
	static GameObject Level(GameObject list, int number, Sprite[] art)
	{
		var go = Obj("Level_" + number % 12, list, active: false);
		var opt = go.AddComponent<s_LevelOptions>();
		opt.level = number;
		opt.time = 60;
		// Six equal weights, one per colour.
		opt.colors = new[] { 1, 1, 1, 1, 1, 1 };
		opt.specialRunes = new TObjectOptions { dropChance = 20f, max = 4 };
		var level = go.AddComponent<s_Level>();
		level.sLevOpt = opt;
		for (int i = 0; i < 64; i++)
		{
			// Cells are laid out row by row. For i = 13, x = 5 and y = 1, placed at (1.07 + 1.5 *
			// 1.2, 2.5 * 1.2) = (2.87, 3.0). Row 0 is at y = 4.2, the top.
			int x = i % 8, y = i / 8;
			var cell = Piece<s_LevelObject>("cell_" + x + "_" + y, go, BoardX + (x - 3.5f) * CellSize, (3.5f - y) * CellSize, art);
			// Piece already chose the sprite with its default kind 0, so setting kind 9 afterwards
			// does not change the sprite.
			cell.kind = 9;
			cell.defaultKillAnimation = true;
			// Each box is one cell in size, so neighbouring boxes meet edge to edge.
			Box(cell.gameObject, CellSize, CellSize);
		}
		LevelBonus(go, opt, number);
		level.shuffleDummyTr = Obj("ShuffleDummy", go, BoardX).transform;
		// The lambda is stored rather than called, so BoardText reads the level's state at the
		// moment the entry is asked for.
		Extras.Add((go, () => BoardText(level)));
		return go;
	}

	/// <summary>
	/// The board as `screen` shows it: a row a line, row 0 on top, a cell a column as colour and type
	/// letters; "--" is an empty cell or one in motion.
	/// </summary>
	static string BoardText(s_Level level)
	{
		var sb = new StringBuilder("board (colour " + Colours + ", type " + Types + " = rune special burning holy electric time lava roots spider rock wall frozen; -- empty)");
		// If Level is null, the text holds only the legend line. Cells are indexed [x, y].
		for (int y = 0; level.Level != null && y < level.height; y++)
		{
			sb.Append("\nrow ").Append(y).Append(':');
			for (int x = 0; x < level.width; x++)
			{
				var o = level.Level[x, y];
				// A cell shows as a colour letter plus a type letter; for example, kind 2 with
				// type index 1 gives "Ys". A kind outside 0..5 shows '?' in place of the colour
				// letter.
				sb.Append(' ').Append(!o.ActiveAndVisible() || o.waitForDropOrSwap ? "--" : (o.kind >= 0 && o.kind < 6 ? Colours[o.kind] : '?') + Types.Substring((int)o.type, 1));
			}
		}
		// An X of -1 means no cell is selected, and then no line is added.
		if (level.checkedObject.X != -1) sb.Append("\nselected ").Append(level.checkedObject.X).Append(',').Append(level.checkedObject.Y);
		return sb.ToString();
	}

	/// <summary>s_Prefabs: the pooled swap, drop and kill pieces, the selection, the flying runes, the piece looks and the effects.</summary>
	static void LevelPrefabs(GameObject prefabs, Sprite[] art)
	{
		var p = Obj<s_Prefabs>("LevelPrefabs");
		p.pSwapObject = Piece<s_SwapObject>("swapObj", prefabs, 0, 0, art);
		p.pDropObject = Piece<s_DropObject>("dropObj", prefabs, 0, 0, art);
		var kill = Piece<s_KilledObject>("killObj", prefabs, 0, 0, art);
		// The light starts hidden. The kill colours below are six entries left at default
		// (all-zero) colour.
		Sprite(kill.killLightObj = Obj("killLight", kill.gameObject, active: false), "kill_light");
		kill.kill_fxs = new[] { Obj<ParticleSystem>("fx_0", kill.gameObject), Obj<ParticleSystem>("fx_1", kill.gameObject) };
		kill.killFxColors = new Color[6];
		p.pKillObject = kill;
		var chosen = Obj<s_ChosenObjectFx>("chosenObjFx", prefabs);
		chosen.tr = chosen.transform;
		chosen.fx0Spr = Sprite(Obj("fx0", chosen.gameObject), "chosen_fx0");
		chosen.fx1Spr = Sprite(Obj("fx1", chosen.gameObject), "chosen_fx1");
		chosen.fx0Tr = chosen.fx0Spr.transform;
		chosen.fx1Tr = chosen.fx1Spr.transform;
		chosen.fx0colors = new Color[6];
		chosen.fx1colors = new Color[6];
		// The chained assignment gives both arrays the same white value for each of the six
		// colours.
		for (int i = 0; i < 6; i++) chosen.fx0colors[i] = chosen.fx1colors[i] = new Color(1, 1, 1, 1);
		chosen.startScale = new Vector3(0.8f, 0.8f, 1);
		chosen.idleScale = Vector3.one;
		p.pChosenObjFx = chosen;
		p.pFlyingSpecialRune = new s_FlyingSpecialRune[6];
		p.pRunes_idle = new s_Object[6];
		p.pRooted1Objects = new s_Object[6];
		// walls[d][c] holds defence level d and colour c: four levels of six colours each.
		var walls = new s_Object[4][];
		for (int d = 0; d < 4; d++) walls[d] = new s_Object[6];
		for (int c = 0; c < 6; c++)
		{
			var fly = Obj<s_FlyingSpecialRune>("flyingSpecialRune_" + Colours[c], prefabs);
			// The flying rune takes the SpecialRune sprite of colour c, using the same type * 6 +
			// colour index as Piece.
			fly.gameObject.AddComponent<SpriteRenderer>().sprite = art[(int)TObjectType.SpecialRune * 6 + c];
			p.pFlyingSpecialRune[c] = fly;
			p.pRunes_idle[c] = Piece<s_Object>("rune_" + Colours[c], prefabs, 0, 0, art, TObjectType.Rune, c);
			p.pRooted1Objects[c] = Piece<s_Object>("rooted1_" + Colours[c], prefabs, 0, 0, art, TObjectType.RootedObject, c);
			p.pRooted1Objects[c].defence = 1;
			for (int d = 0; d < 4; d++)
			{
				walls[d][c] = Piece<s_Object>("wall" + d + "_" + Colours[c], prefabs, 0, 0, art, TObjectType.Wall, c);
				// Defence runs 1..4, so pWallObjects0 holds defence 1 and pWallObjects3 holds
				// defence 4.
				walls[d][c].defence = d + 1;
			}
		}
		p.pWallObjects0 = walls[0];
		p.pWallObjects1 = walls[1];
		p.pWallObjects2 = walls[2];
		p.pWallObjects3 = walls[3];
		p.effects = Effects(prefabs, art);
	}

	/// <summary>The effect prefabs (TEffectsPrefabs), each with the script and parts its code uses.</summary>
	static TEffectsPrefabs Effects(GameObject prefabs, Sprite[] art)
	{
		var e = new TEffectsPrefabs();
		// Plain uses the object's name as its sprite name as well. Explosion sets the kind and
		// adds an "fx" particle child without storing a reference to it.
		GameObject Plain(string name)
		{
			var go = Obj(name, prefabs);
			Sprite(go, name);
			return go;
		}
		GameObject Explosion(string name, TExplosionKind kind)
		{
			var x = Obj<s_Explosion>(name, prefabs);
			x.kind = kind;
			Obj<ParticleSystem>("fx", x.gameObject);
			return x.gameObject;
		}
		var asteroid = Obj<s_Asteroid>("asteroid", prefabs);
		asteroid.fx = Obj<ParticleSystem>("fx", asteroid.gameObject);
		Animation(asteroid.gameObject);
		e.pAsteroid = asteroid.gameObject;
		e.pAsteroidExplosion = Explosion("asteroidExplosion", TExplosionKind.Asteroid);
		e.pSpecialRunesKiller = Obj<s_SpecialRunesKiller>("specialRunesKiller", prefabs).gameObject;
		e.pSpecialRunesKillerExplosion = Explosion("specialRunesKillerExplosion", TExplosionKind.SpecialRunesKiller);
		e.pTimeImpulse = Obj<s_TimeRune_Impulse>("timeImpulse", prefabs).gameObject;
		// Only this prefab gets upgrade 6. pTimeRuneImpulse below uses the same script but keeps
		// its own value.
		e.pTimeImpulse.GetComponent<s_TimeRune_Impulse>().upgrade = 6;
		e.pScoreImpulse = Obj<s_ScoreImpulse>("scoreImpulse", prefabs).gameObject;
		var bonus = Obj<s_BonusImpulse>("bonusImpulse", prefabs);
		bonus.tr = bonus.transform;
		bonus.effectsObj = Obj("effects", bonus.gameObject);
		bonus.fx = Obj<ParticleSystem>("fx", bonus.effectsObj);
		bonus.dispSprRend = Sprite(Obj("disp", bonus.gameObject), "displacement");
		bonus.dispTr = bonus.dispSprRend.transform;
		e.pBonusImpulse = bonus.gameObject;
		var paint = Obj<s_PaintDrop>("paintDrop", prefabs);
		paint.tr = paint.transform;
		paint.effectsObj = Obj("effects", paint.gameObject);
		paint.fx = Obj<ParticleSystem>("fx", paint.effectsObj);
		paint.smokeFx = Obj<ParticleSystem>("smoke", paint.effectsObj);
		paint.dispSprRend = Sprite(Obj("disp", paint.gameObject), "displacement");
		paint.dispTr = paint.dispSprRend.transform;
		e.pPaintDrop = paint.gameObject;
		e.pBurningRuneExplosion = Explosion("burningRuneExplosion", TExplosionKind.BurningRune);
		var lightning = Obj<s_ChainLightning>("chainLightning", prefabs);
		lightning.tr = lightning.transform;
		lightning.fxTr = Obj("fx", lightning.gameObject).transform;
		lightning.anim = Animator(lightning.gameObject);
		e.pChainLightning = lightning.gameObject;
		e.pTimeRuneImpulse = Obj<s_TimeRune_Impulse>("timeRuneImpulse", prefabs).gameObject;
		e.pTimeRuneExplosion = Explosion("timeRuneExplosion", TExplosionKind.TimeRune);
		e.pHolyRuneExplosion = Explosion("holyRuneExplosion", TExplosionKind.HolyRune);
		var holy = Obj<s_HolyRune_Line>("holyRuneLine", prefabs);
		holy.fx = Obj<ParticleSystem>("fx", holy.gameObject);
		e.pHolyRuneLine = holy.gameObject;
		var lava = Obj<s_LavaExplosion>("lavaObjectExplosion", prefabs);
		Animation(lava.gameObject).defaultClip = "lavaObject_explosion";
		e.pLavaObjectExplosion = lava.gameObject;
		e.pRockObjectExplosion = Plain("rockObjectExplosion");
		e.pWallObjectExplosions = new[] { Plain("wallExplosion_0"), Plain("wallExplosion_1"), Plain("wallExplosion_2"), Plain("wallExplosion_3") };
		e.pPlatformExplosions = new[] { Plain("platformExplosion_0"), Plain("platformExplosion_1") };
		// Built as a full RootedObject piece, so its fx0 overlay is active, and the roots
		// animation with one common sprite and two root sprites is placed inside it.
		var roots = Piece<s_RootsExplosion>("rootsObjectExplosion", prefabs, 0, 0, art, TObjectType.RootedObject);
		var rootsAnim = roots.fx0.AddComponent<s_RootsAnim>();
		rootsAnim.commonTr = Sprite(Obj("common", roots.fx0), "roots_common").transform;
		rootsAnim.rootsTr = new[] { Sprite(Obj("root_0", roots.fx0), "root").transform, Sprite(Obj("root_1", roots.fx0), "root").transform };
		e.pRootsObjectExplosion = roots.gameObject;
		e.pSpiderObjectKill = Piece<s_SpiderKill>("spiderObjectKill", prefabs, 0, 0, art, TObjectType.SpiderObject).gameObject;
		var freeze = Obj<s_FreezeImpulse>("freezeImpulse", prefabs);
		freeze.spriteRnd = Sprite(Obj("sprite", freeze.gameObject), "freeze_impulse");
		freeze.spriteTr = freeze.spriteRnd.transform;
		e.pFreezeImpulse = freeze.gameObject;
		e.pFreezeImpulseExplosion = Explosion("freezeImpulseExplosion", TExplosionKind.FreezeImpulse);
		e.pFreezeObjectExplosion = Plain("freezeObjectExplosion");
		e.pAttackGolemImpulse = Obj<s_AttackGolemImpulse>("attackGolemImpulse", prefabs).gameObject;
		e.pAttackGolemExplosion = Explosion("attackGolemExplosion", TExplosionKind.AttackGolemImpulse);
		return e;
	}

	/// <summary>
	/// Makes the displacement prefab that s_Camera_Displacement holds: one sprite child and an
	/// Animation, plus two sprites for the script to choose between.
	/// </summary>
	static GameObject DisplacementObj(GameObject prefabs)
	{
		var d = Obj<s_DisplacementObj>("displacementObj", prefabs);
		d.tr = d.transform;
		d.sprRend = Sprite(Obj("sprite", d.gameObject), "displacement");
		d.spriteTr = d.sprRend.transform;
		d.anim = Animation(d.gameObject);
		d.sprites = new[] { Art("displacement_0"), Art("displacement_1") };
		return d.gameObject;
	}

	/// <summary>The runes place: the counter, its gates (open after the start animation) and the dummies the collected runes fly by.</summary>
	static void RunesPlace(GameObject gui)
	{
		var place = Obj<s_RunesPlace>("RunesPlace", gui, -7, -0.6f);
		// The place refers to its own object. dummyTop sits 1.5 above the centre and dummyBottom
		// sits at the centre.
		place.placeObj = place.gameObject;
		Sprite(place.gameObject, "runes_place");
		place.txt = Text("runes", place.gameObject, 0, -0.8f, "0");
		place.dummyTopTr = Obj("dummyTop", place.gameObject, 0, 1.5f).transform;
		place.dummyBottomTr = Obj("dummyBottom", place.gameObject).transform;
		var gates = Obj<s_RunesPlace_gates>("gates", place.gameObject);
		gates.anim = Animator(gates.gameObject);
		gates.fxObj = Obj("fx", gates.gameObject);
		place.sRunesGates = gates;
	}

	static void Watches(GameObject gui)
	{
		// The watches sit above the runes place in the HUD, and their max colour is pure red.
		var w = Obj<s_Watches>("Watches", gui, -7, 1.8f);
		w.fillRend = Sprite(Obj("fill", w.gameObject), "watches_fill");
		w.arrowTr = Sprite(Obj("arrow", w.gameObject), "watches_arrow").transform;
		w.timeTxt = Text("timeTxt", w.gameObject, 0, -0.9f);
		w.maxColor = new Color(1, 0, 0, 1);
	}

	/// <summary>The bonus orb at the point its impulses leave from: the fill and the six colour icons.</summary>
	static void BonusOrb()
	{
		// A null parent puts the orb at the scene root, outside Gui and Game. Its target is its
		// own transform.
		var orb = Obj<s_BonusOrb>("BonusOrb", null, -5.12f, -1.78f);
		Sprite(orb.fillObj = Obj("fill", orb.gameObject), "bonus_orb_fill");
		orb.targetTr = orb.transform;
		orb.icons = new s_BonusOrb_icon[6];
		for (int i = 0; i < 6; i++)
		{
			var icon = Obj<s_BonusOrb_icon>("icon_" + i, orb.gameObject);
			// Each of the six icons gets an inactive top with three inactive segments, a ring with
			// a Rigidbody2D, and a colour icon beside a grayscale copy.
			var top = Obj<s_BonusOrb_top>("top", icon.gameObject, active: false);
			top.anim = Animation(top.gameObject);
			top.fx_0 = Obj<ParticleSystem>("fx", top.gameObject, active: false);
			top.segment = new s_BonusOrb_segment[3];
			for (int s = 0; s < 3; s++)
			{
				top.segment[s] = Obj<s_BonusOrb_segment>("segment_" + s, top.gameObject, active: false);
				top.segment[s].anim = Animation(top.segment[s].gameObject);
			}
			icon.topObj = top;
			var ring = Obj("ring", icon.gameObject);
			icon.ringTr = ring.transform;
			icon.ringRigid = ring.AddComponent<Rigidbody2D>();
			Sprite(icon.iconObj = Obj("icon", icon.gameObject), "bonus_icon_" + i);
			Sprite(icon.iconObj_gs = Obj("icon_gs", icon.gameObject), "bonus_icon_gs_" + i);
			orb.icons[i] = icon;
		}
	}

	/// <summary>The hint arrow; `screen` names the two cells it points at.</summary>
	static void Hint()
	{
		var hint = Obj<s_Hint>("Hint");
		hint.hintObj = Obj("hintArrow", hint.gameObject, active: false);
		hint.hintTr = hint.hintObj.transform;
		Set(hint, "anim0", Animator(Sprite(Obj("arrow_0", hint.hintObj), "hint_arrow").gameObject));
		Set(hint, "anim1", Animator(Sprite(Obj("arrow_1", hint.hintObj), "hint_arrow").gameObject));
		Extras.Add((hint.hintObj, () =>
		{
			// Flattens the board, takes the two cells nearest the arrow, and orders them by y * 8
			// + x so the text reads row by row. For example, cells (4,2) and (3,2) give 20 and 19,
			// so the text is "hint 3,2 4,2".
			var cells = s_Level.instance.Level.Cast<s_LevelObject>()
				.OrderBy(c => Vector2.Distance(c.tr.position, hint.hintTr.position)).Take(2).OrderBy(c => c.pY * 8 + c.pX);
			return "hint " + string.Join(" ", cells.Select(c => c.pX + "," + c.pY));
		}));
	}

	static void ComboText()
	{
		// Every reference is set by field name. The inner "combo" object starts hidden, and the
		// animation sits on the parent.
		var combo = Obj<s_ComboText>("ComboText");
		var obj = Obj("combo", combo.gameObject, active: false);
		Set(combo, "obj", obj);
		Set(combo, "tr", obj.transform);
		Set(combo, "txt", Text("txt", obj));
		Set(combo, "fx", Obj<ParticleSystem>("fx", obj));
		Set(combo, "anim", Animation(combo.gameObject));
	}

	/// <summary>A goal slot (s_LevelPanel_stage or s_ResultsStage): the number and the rune, coloured when reached.</summary>
	static T Stage<T>(string name, GameObject parent, float x, float y) where T : Component
	{
		// Fields are set by name, so both stage types get the same layout. "completed" starts
		// hidden and "grayscale" visible, which is the unreached look. Each has four rune sprites.
		var s = Obj<T>(name, parent, x, y);
		Set(s, "txt", Text("txt", s.gameObject, 0, -0.5f));
		var done = Obj("completed", s.gameObject, active: false);
		var gs = Obj("grayscale", s.gameObject);
		Set(s, "completedObj", done);
		Set(s, "completedRend", Sprite(done, "stage_rune"));
		Set(s, "grayscaleObj", gs);
		Set(s, "grayscaleRend", Sprite(gs, "stage_rune_gs"));
		Set(s, "pRuneSprites", Enumerable.Range(0, 4).Select(i => Art("stage_rune_" + i)).ToArray());
		Set(s, "pRuneSprites_gs", Enumerable.Range(0, 4).Select(i => Art("stage_rune_gs_" + i)).ToArray());
		return s;
	}

	/// <summary>The level goals pop-up: panel 0 holds the three rune goals, panel 1 (bonus levels) the rune goal and the bonus task.</summary>
	static void Popup()
	{
		var popup = Obj<s_Popup>("Popup");
		var go = popup.gameObject;
		popup.anim = Animator(go);
		// The pop-up animator runs in unscaled time.
		EngineHost.Unscaled(popup.anim);
		popup.popupObj = Panel("PopupWindow", go);
		popup.buttonClose = Button("Close", go, popup.popupObj, 0, -3, popup.Close);
		popup.buttonClose.txt.text = "Close";
		popup.txtTitleObj = Text("title", popup.popupObj, 0, 3).gameObject;
		popup.panels = new[] { Obj("panel_0", popup.popupObj), Obj("panel_1", popup.popupObj) };
		popup.txtTask_0a = Text("task_0", popup.panels[0], 0, 1.5f).gameObject;
		popup.task_0_stages3 = new s_LevelPanel_stage[3];
		// The three goals sit at x = -1.5, 0 and 1.5.
		for (int i = 0; i < 3; i++) popup.task_0_stages3[i] = Stage<s_LevelPanel_stage>("stage_" + i, popup.panels[0], -1.5f + 1.5f * i, 0.5f);
		popup.task0_medal_0 = Sprite(Obj("medal", popup.panels[0], 0, -1.5f), "medal").gameObject;
		popup.txtTask_0b = Text("task_0", popup.panels[1], 0, 1.5f).gameObject;
		popup.task_0_stage1 = Stage<s_LevelPanel_stage>("stage", popup.panels[1], 0, 0.5f);
		popup.txtTask_1 = Text("task_1", popup.panels[1], 0, -0.5f).gameObject;
		popup.task0_medal_1 = Sprite(Obj("medal_0", popup.panels[1], -1, -1.5f), "medal").gameObject;
		popup.task1_medal = Sprite(Obj("medal_1", popup.panels[1], 1, -1.5f), "medal_task1").gameObject;
	}

	/// <summary>The pause menu: its buttons run in unscaled time, as does its animator.</summary>
	static void Igm()
	{
		var igm = Obj<s_IGM>("IGM");
		var go = igm.gameObject;
		igm.anim = Animator(go);
		EngineHost.Unscaled(igm.anim);
		igm.igmObj = Panel("PauseMenu", go);
		igm.sButtonContinue = Button("Continue", go, igm.igmObj, 0, 1.5f, igm.Continue);
		igm.sButtonOptions = Button("Options", go, igm.igmObj, 0, 0.5f, igm.Options);
		igm.sButtonReplay = Button("Replay", go, igm.igmObj, 0, -0.5f, igm.Replay);
		igm.sButtonExit = Button("Exit", go, igm.igmObj, 0, -1.5f, igm.Exit);
		// The cheat buttons sit in a column 4 units to the right of the menu.
		igm.cheatsObj = Obj("cheats", igm.igmObj, 4, 0);
		igm.sButtonResults_cheat = Button("ResultsCheat", go, igm.cheatsObj, 0, 1, igm.ResultsCheat);
		igm.sButtonComplete_cheat = Button("CompleteCheat", go, igm.cheatsObj, 0, 0, igm.CompleteLevelCheat);
		igm.sButtonCompleteGold_cheat = Button("CompleteGoldCheat", go, igm.cheatsObj, 0, -1, igm.CompleteLevelGoldCheat);
		foreach (var b in new[] { igm.sButtonResults_cheat, igm.sButtonComplete_cheat, igm.sButtonCompleteGold_cheat }) b.txt.text = b.name;
		// All seven buttons, cheats included, work in unscaled time and over a tutorial.
		foreach (var b in new[] { igm.sButtonContinue, igm.sButtonOptions, igm.sButtonReplay, igm.sButtonExit, igm.sButtonResults_cheat, igm.sButtonComplete_cheat, igm.sButtonCompleteGold_cheat })
			b.unscaledMode = b.ignoreTutorial = true;
		// Must follow the button creation above, because it adds a listener to sButtonOptions.
		PauseOptions(igm);
	}

	/// <summary>
	/// The pause menu's Options button also opens a level's options panel (no difficulty boxes),
	/// whose tutorial box ends a running tutorial; the panel works over a running tutorial, in
	/// unscaled time, as the pause menu does.
	/// </summary>
	static void PauseOptions(s_IGM igm)
	{
		// Passing false builds the panel without the difficulty row.
		var options = Options(false);
		EngineHost.Unscaled(options.anim);
		igm.sButtonOptions.onClick.AddListener(options.Open);
		// Scans the scene for buttons owned by the options panel: its check boxes, the invisible
		// slider areas and Apply. This has to run after Options has created them.
		foreach (var b in EngineHost.SceneObjects().Select(g => g.GetComponent<s_Button>()))
			if (b != null && b.owner == options.gameObject) b.ignoreTutorial = b.unscaledMode = true;
	}

	/// <summary>The results panel (shown when the level ends; its stages are step 9's).</summary>
	static void Results(GameObject prefabs)
	{
		var r = Obj<s_Results>("Results");
		var go = r.gameObject;
		r.anim = Animation(go);
		r.resultsObj = Panel("ResultsPanel", go);
		r.txtTitleObj = Text("title", r.resultsObj, 0, 3.5f).gameObject;
		r.panels = new[] { Obj("panel_0", r.resultsObj), Obj("panel_1", r.resultsObj) };
		// One list is shared by both panels, so the Extras entry covers every goal and medal.
		var earned = new List<GameObject>();
		// Panel 0 gets three rune goals. Panel 1 gets one goal plus the bonus task.
		r.task0data = ResultsGroup(r.panels[0], 3, false, earned);
		r.task1data = ResultsGroup(r.panels[1], 1, true, earned);
		// Lists only the items active in the hierarchy. A reached goal's "completed" child is
		// reported under its stage's name (for example "stage_1"), and coins under their own names
		// ("medal", "medal_1").
		Extras.Add((r.resultsObj, () => "earned: " + string.Join(", ", earned.Where(e => e.activeInHierarchy).Select(e => e.name == "completed" ? e.transform.parent.name : e.name))));
		r.buttonContinue = Button("Continue", go, r.resultsObj, 0, -3.5f, r.Continue);
		r.buttonExit = Button("Exit", go, r.resultsObj, -3, -3.5f, r.Exit);
		r.buttonReplay = Button("Replay", go, r.resultsObj, 3, -3.5f, r.Replay);
		r.pResultsImpulse = Obj<s_ResultsImpulse>("resultsImpulse", prefabs).gameObject;
		Sprite(r.pResultsImpulse, "results_impulse");
		r.bestPanelObj = Obj("best", r.resultsObj, 6, 0);
		r.bestPanel_title = Text("title", r.bestPanelObj, 0, 1);
		r.bestPanel_runes = Text("runes", r.bestPanelObj, 0, 0);
		r.bestPanel_score = Text("score", r.bestPanelObj, 0, -1);
	}

	/// <summary>A panel of the results: score, runes, the rune goals, the bonus task and the medals; `earned` gets the reached goals and the medals.</summary>
	static TResultsGroup ResultsGroup(GameObject panel, int stages, bool bonus, List<GameObject> earned)
	{
		s_ResultsCoin Coin(string name, float x)
		{
			var c = Obj<s_ResultsCoin>(name, panel, x, -2);
			Sprite(c.gameObject, "results_coin");
			c.anim = Animation(c.gameObject);
			earned.Add(c.gameObject);
			return c;
		}
		s_ResultsStage Goal(string name, float x, float y)
		{
			var s = Stage<s_ResultsStage>(name, panel, x, y);
			// Records the "completed" child that Stage created, not the stage itself.
			earned.Add(s.transform.Find("completed").gameObject);
			return s;
		}
		var g = new TResultsGroup
		{
			txtScoreObj_caption = Text("scoreCaption", panel, -2, 2.5f).gameObject,
			txtScoreObj_value = Text("score", panel, 2, 2.5f),
			txtTask0Obj_caption = Text("runesCaption", panel, -2, 1.5f).gameObject,
			txtTask0Obj_value = Text("runes", panel, 2, 1.5f),
			txtTask1Obj_caption = bonus ? Text("task1Caption", panel, -2, -1).gameObject : null,
			task_0_stages = new s_ResultsStage[3],
		};
		// Goals sit at x = -1.5 + 1.5 * i, y = 0.3. The bonus goal is at (2, -1) and its coin at x
		// = 1, beside the main coin at x = -1.
		for (int i = 0; i < stages; i++) g.task_0_stages[i] = Goal("stage_" + i, -1.5f + 1.5f * i, 0.3f);
		g.task0_medal = Coin("medal", -1);
		if (bonus)
		{
			g.task_1_stage = Goal("task1Stage", 2, -1);
			g.task1_medal = Coin("medal_1", 1);
		}
		return g;
	}
}

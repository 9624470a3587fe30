using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The tutorials: an s_Tutorial with its stages (s_TutorialObject: shadow, hint panel and text,
/// open clip, arrows at the targets) and what each stage waits for.
/// </summary>
public static partial class Scenes
{
	/// <summary>A tutorial with one inactive stage per setup; its texts come from the tut_* list of its name.</summary>
	static s_Tutorial Tutorial(TTutorialName name, GameObject parent, bool active, params Action<s_TutorialObject>[] stages)
	{
		Clip("tutorial_open", 0.5f, (0.5f, "OpenEvent"));
		var t = Obj<s_Tutorial>(name.ToString(), parent, active: active);
		t.tutorialName = name;
		t.sTutObjs = stages.Select((setup, i) =>
		{
			var s = Obj<s_TutorialObject>("Stage_" + i, t.gameObject, active: false);
			var go = s.gameObject;
			s.shadowRend = Sprite(Obj("shadow", go), "tutorial_shadow");
			s.shadowRend.color = new Color(0, 0, 0, 0.5f);
			var panel = Obj("panel", go, 0, -2.6f);
			s.panelTr = panel.transform;
			s.panelSprRend = Sprite(panel, "tutorial_panel");
			s.txt = Text("txt", panel);
			Set(s, "pTemplateSprites", Enumerable.Range(0, 5).Select(n => Art("tutorial_panel_" + n)).ToArray());
			Set(s, "unscaledUpdate", true);
			s.anim = Animator(go);
			EngineHost.Unscaled(s.anim);
			setup(s);
			return s;
		}).ToArray();
		return t;
	}

	/// <summary>
	/// A stage's setup: the action it waits for and its targets (buttons, a map level or a board
	/// cell, each with an arrow); next: the next stage opens at once (else it waits hidden for its own
	/// action); anyButton: on a stage that waits for no button, a click on any button also moves on
	/// and goes through. (The shop and the map report each click as Click after the button check,
	/// so a Click stage right after a button stage would pass at once.)
	/// </summary>
	static Action<s_TutorialObject> Step(TTutorialAction action, bool next = true, bool anyButton = false, params Component[] targets) => s =>
	{
		s.action = action;
		s.doContinue = next;
		s.buttonClickAnyPlace = s.clickUpdateAnyButton = anyButton;
		s.sBtn = targets.OfType<s_Button>().ToArray();
		s.sMapLev = targets.OfType<s_MapLevel>().FirstOrDefault();
		s.sLevObj = targets.OfType<s_LevelObject>().FirstOrDefault();
		foreach (var target in targets)
			Sprite(Obj("arrow", s.gameObject), "tutorial_arrow").transform.position = target.transform.position + new Vector3(0, 0.7f, 0);
		if (targets.Length > 0)
			Extras.Add((s.gameObject, () => "arrows: " + string.Join(", ", targets.Select(c => Program.PathOf(c.gameObject)))));
	};

	static readonly Action<s_TutorialObject> Click = Step(TTutorialAction.Click);

	/// <summary>
	/// The shop's three guides (inactive; s_TutorialsList.Load opens them): buy the asteroid sphere,
	/// open the map and choose level 2; buy the burning rune; sell a tier, then spend freely.
	/// </summary>
	static void ShopTutorials(s_Shop shop, s_Map map)
	{
		var list = Obj<s_TutorialsList>("TutorialsList");
		var go = list.gameObject;
		var play = shop.buttonPlay;
		s_Button Plus(int kind) => shop.upgradesAll[kind].plusBtn;
		list.tutorials = new[]
		{
			Tutorial(TTutorialName.ShopFirst, go, false, Click,
				Step(TTutorialAction.ButtonClick, false, false, Plus(0)),
				Step(TTutorialAction.BuyUpgrade),
				Step(TTutorialAction.ButtonClick, false, false, play),
				Step(TTutorialAction.MapOpen, anyButton: true),
				Step(TTutorialAction.MapClick, false, true, map.transform.Find("Level_1").GetComponent<s_MapLevel>())),
			Tutorial(TTutorialName.ShopSecond, go, false, Click, Click,
				Step(TTutorialAction.ButtonClick, false, false, Plus(2)),
				Step(TTutorialAction.BuyUpgrade),
				Step(TTutorialAction.ButtonClick, false, false, play)),
			Tutorial(TTutorialName.ShopThird, go, false, Click,
				Step(TTutorialAction.ButtonClick, true, false, shop.upgradesAll[0].minusBtn, shop.upgradesAll[2].minusBtn),
				Step(TTutorialAction.BuyUpgrade, anyButton: true)),
		};
	}

	/// <summary>A scene object's component of type T (the HUD panel, the pop-up).</summary>
	static T SceneComponent<T>() where T : Component => EngineHost.SceneObjects().Select(g => g.GetComponent<T>()).First(c => c != null);

	static s_LevelObject Cell(GameObject level, int x, int y) => level.transform.Find("cell_" + x + "_" + y).GetComponent<s_LevelObject>();

	/// <summary>A click, then a click on each cell of a laid-out move (the first moves on to the second).</summary>
	static Action<s_TutorialObject>[] Swap(GameObject level, int x, int y, int x2, int y2) => new[] { Click,
		Step(TTutorialAction.ObjectClick, true, false, Cell(level, x, y)), Step(TTutorialAction.ObjectClick, true, false, Cell(level, x2, y2)) };

	/// <summary>Level 0's and 12's first move: red runes at (2,4), (3,4) and (4,3), blue at (4,4).</summary>
	static readonly (int x, int y, int c)[] FirstMove = { (2, 4, 0), (3, 4, 0), (4, 3, 0), (4, 4, 1) };

	/// <summary>A golem stage: it waits for the freeze, whose impulse hops over the given cells first.</summary>
	static Action<s_TutorialObject> Freezing(params (int x, int y)[] targets) => s =>
	{
		Step(TTutorialAction.GolemFreezing)(s);
		s.forceGolemTargets = targets.Select(t => new TPoint(t.x, t.y)).ToList();
	};

	/// <summary>
	/// The tutorials of the location's levels, each under its level (so only the shown level's
	/// one starts; s_Game opens it when the start animation ends). Levels 0 and 12 lay out a first
	/// move, (4,3)-(4,4), whose match clears (2,4), on level 12 a segment's cell (the tutorial waits
	/// for the segment flying); level 3 a spider at (3,6) over the move (2,7)-(3,7); levels 8 and 9
	/// hold an ice golem, which the tutorial brings in at stage 2 and lets freeze at stage 4; level
	/// 9's board has one move, (0,2)-(1,2), which the freeze takes, so the hint tutorial follows.
	/// </summary>
	static void LevelTutorials(s_LevelsList list)
	{
		var clicks = new[] { Click, Click, Click };
		var golem = new[] { Click, Click, Step(TTutorialAction.GolemComig), Click };
		foreach (var go in list.levels)
		{
			int level = go.GetComponent<s_LevelOptions>().level;
			switch (level)
			{
				case 0:
					foreach (var (x, y, c) in FirstMove) Cell(go, x, y).AssignKind(c);
					var drops = new[] { (2, 5), (3, 3), (4, 5) }.Select(d => new TTutorialDropColor { pX = d.Item1, pY = 0, color = d.Item2 }).ToArray();
					Tutorial(TTutorialName.Level_0, go, true, Swap(go, 4, 3, 4, 4).Concat(new[] {
						s => { Step(TTutorialAction.DropObjects)(s); s.forceDropColors = drops; },
						Click, Click, Click,
						Step(TTutorialAction.ButtonClick, true, false, SceneComponent<s_Panel>().buttonTasks),
						Click,
						Step(TTutorialAction.ButtonClick, true, false, SceneComponent<s_Popup>().buttonClose) }).ToArray());
					break;
				case 3:
					foreach (var (x, c) in new[] { (2, 0), (3, 1), (4, 0), (5, 0) }) Cell(go, x, 7).AssignKind(c);
					Cell(go, 3, 6).AssignKind(4);
					Cell(go, 3, 6).AssignType(TObjectType.SpiderObject);
					Tutorial(TTutorialName.Level_3, go, true, Swap(go, 2, 7, 3, 7).Append(Step(TTutorialAction.FrogFeed)).Append(Click).ToArray());
					break;
				case 12:
					foreach (var (x, y, c) in FirstMove) Cell(go, x, y).AssignKind(c);
					Tutorial(TTutorialName.Level_12, go, true, Swap(go, 4, 3, 4, 4).Append(Step(TTutorialAction.SegmentFlying)).Append(Click).ToArray());
					break;
				case 8:
					Golem(go, Text("golem", go, 7.8f, -1));
					Tutorial(TTutorialName.Level_8, go, true, golem.Append(Freezing((7, 3), (6, 3), (5, 3))).Append(Click).ToArray());
					break;
				case 9:
					for (int i = 0; i < 64; i++) Cell(go, i % 8, i / 8).AssignKind(i == 1 ? 2 : (i % 8 + i / 8 + i % 8 / 2) % 4);
					Golem(go, Text("golem", go, 7.8f, -1));
					Tutorial(TTutorialName.Level_9, go, true, golem.Append(Freezing((1, 2), (0, 2))).ToArray());
					break;
				case 1: Tutorial(TTutorialName.Level_1, go, true, clicks); break;
				case 2: Tutorial(TTutorialName.Level_2, go, true, clicks); break;
				case 5: Tutorial(TTutorialName.Level_5, go, true, clicks); break;
				case 6: Tutorial(TTutorialName.Level_6, go, true, clicks); break;
				case 7: Tutorial(TTutorialName.Level_7, go, true, clicks); break;
				case 10: Tutorial(TTutorialName.Level_10, go, true, clicks); break;
			}
		}
	}

	/// <summary>
	/// The hint tutorial prefab, opened when a golem's freeze leaves no move: click Shuffle (its
	/// s_Tutorial binds the HUD's button; the arrow stands over it), then two clicks.
	/// </summary>
	static s_Tutorial HintTutorial(GameObject prefabs) => Tutorial(TTutorialName.Hint_Tutorial, prefabs, true, s =>
	{
		Step(TTutorialAction.ButtonClick)(s);
		s.sBtn = new s_Button[1];
		Sprite(Obj("arrow", s.gameObject, -7.2f, -3.9f), "tutorial_arrow");
	}, Click, Click);
}

using System;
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
}

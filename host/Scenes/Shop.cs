/*
 * Builds the shop-and-map scene in code: shared clips and prefab templates first, then the shop
 * panel, the world map with its level panel, and last the shop tutorials, which point at buttons
 * and map levels the earlier steps create. ShopPanel and Map fill the fields of one s_ShopAndMap,
 * which links the two panels through Play and Back. Each upgrade row, the map preview, the map,
 * the player and the level panel add an Extras entry, a lambda that renders their visible state as
 * text. The preview and the map lay out their 60 levels the same way: level i at column i % 12,
 * row i / 12.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>The Shop scene: the shop (14 upgrades, the character, the map preview) and the world map (60 levels, the level panel) in one scene.</summary>
public static partial class Scenes
{
	/// <summary>Upgrade kinds by side and localKind; each side is a tree grown from localKind 0 (s_Shop.CanIncrease).</summary>
	static readonly int[][] ShopSides = { new[] { 0, 4, 5, 1, 6, 12, 13 }, new[] { 2, 8, 9, 11, 3, 7, 10 } };

	/// <summary>Tier i of every upgrade opens with location i (12 levels a location).</summary>
	static readonly int[] OpenAtLevel = { 0, 12, 24, 36 };

	/// <summary>
	/// Shared by the preview sphere and the map sphere, so both fill with the same four colours.
	/// </summary>
	static readonly Color[] PackColors = { new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1), new Color(1, 1, 0, 1) };

	public static void Shop()
	{
		Clip("shop_fade_in", 1f, (0.5f, "MiddleEvent"));
		Clip("levelPanel_open", 0.5f, (0.5f, "OpenEvent"));
		// prefabs is the parent of templates that are not placed in the scene: the upgrade impulse
		// here and the unblock effect in Map.
		var prefabs = Common("Shop");
		var sm = Obj<s_ShopAndMap>("ShopAndMap");
		var impulse = Obj<s_Shop_UpgradeImpulse>("UpgradeImpulse", prefabs);
		Sprite(impulse.gameObject, "upgrade_impulse");
		Obj<s_ShopPrefabs>("ShopPrefabs").pShopUpgradeImpulse = impulse.gameObject;
		ShopPanel(sm);
		Map(prefabs, sm);
		// Must run last: it reads the upgrade plus and minus buttons and looks up Level_1 under
		// the map object.
		ShopTutorials(sm.shopObj.GetComponent<s_Shop>(), sm.sMap);
	}

	static void ShopPanel(s_ShopAndMap sm)
	{
		var shop = Panel("Shop").AddComponent<s_Shop>();
		var go = shop.gameObject;
		// Shop reads this field back to reach the s_Shop for the tutorials.
		sm.shopObj = go;
		go.AddComponent<s_Input_Shop>();
		shop.anim = Animation(go);
		shop.coinsTxt = Text("coins", go, 0, 4.6f);
		shop.descriptionTxt = Text("description", go, 0, -3.4f);
		shop.descriptionColor_gs = new Color(0.5f, 0.5f, 0.5f, 1);
		shop.priceTxt = Text("price", go, 0, -4f);
		// The price line starts hidden.
		shop.priceTxt.gameObject.SetActive(false);
		shop.buttonPlay = Button("Play", go, go, 6.5f, -4.6f, sm.Play);
		shop.buttonMainMenu = Button("MainMenu", go, go, -6.5f, -4.6f, shop.ExitToMainMenu);
		var hero = Obj("Hero", go, 0, 1.5f);
		Sprite(hero, "hero");
		// upgradesAll is indexed by kind, the side arrays by localKind; ShopSides holds each of
		// the kinds 0 to 13 once, so the loop fills all 14 slots.
		shop.upgradesAll = new s_Shop_Upgrade[14];
		shop.upgradesLeft = new s_Shop_Upgrade[7];
		shop.upgradesRight = new s_Shop_Upgrade[7];
		for (int side = 0; side < 2; side++)
			for (int local = 0; local < 7; local++)
			{
				// Example: side 1, local 4 gives kind 3, a right-hand row placed at x 6.5, y 3.6 -
				// 4.4 = -0.8.
				var u = Upgrade(go, hero, ShopSides[side][local], (TSide)side, local);
				(side == 0 ? shop.upgradesLeft : shop.upgradesRight)[local] = u;
				shop.upgradesAll[u.Kind] = u;
			}

		var preview = Obj<s_MapPreview>("MapPreview", go, 0, -1.6f);
		var sphere = Obj<s_MapPreviewSphere>("sphere", preview.gameObject, 2.9f, 0);
		sphere.fillSprRend = Sprite(sphere.gameObject, "preview_sphere");
		sphere.fillColors = PackColors;
		preview.sMapPreviewSphere = sphere;
		var marks = new GameObject[60][];
		for (int i = 0; i < 60; i++)
		{
			// A 12 by 5 grid, 0.4 apart: level 13 is column 1, row 1, at x -2.0, y 0.4.
			var l = Obj<s_MapLevel_preview>("Preview_" + i, preview.gameObject, -2.4f + 0.4f * (i % 12), 0.8f - 0.4f * (i / 12));
			// marks is kept for the Extras lambda below, which reads which mark of each level is
			// active.
			var m = marks[i] = Marks(l.gameObject);
			(l.blockedObj, l.simpleObj, l.slotObj, l.goldObj) = (m[0], m[1], m[2], m[3]);
		}
		sm.sMapPreview = preview;
		// LevelsLine tests the marks in the order blocked, gold, simple, slot, so a level showing
		// both gold and simple prints 'g'.
		Extras.Add((preview.gameObject, () => "preview: " + LevelsLine(marks)));
	}

	/// <summary>One upgrade row: icon, segments, price tag, plus and minus, tagged "Upgrade"; its equipment piece on the character.</summary>
	static s_Shop_Upgrade Upgrade(GameObject shop, GameObject hero, int kind, TSide side, int local)
	{
		// Rows stack 1.1 apart from y 3.6, so local 6 sits at y -3.0.
		var u = Obj<s_Shop_Upgrade>("Upgrade_" + kind, shop, side == TSide.Left ? -6.5f : 6.5f, 3.6f - 1.1f * local);
		var go = u.gameObject;
		(u.Kind, u.side, u.localKind) = (kind, side, local);
		Box(go, 3f, 0.9f, "Upgrade");
		Sprite(u.iconObj = Obj("icon", go, -1f, 0), "upgrade_icon_" + kind);
		Sprite(u.iconObj_gs = Obj("icon_gs", go, -1f, 0), "upgrade_icon_gs_" + kind);
		Sprite(u.blockedObj = Obj("blocked", go, -1f, 0), "upgrade_blocked");
		// Kinds 12 and 13 get two segments, all others four; segment prices are 1 for tiers 0 and
		// 1 and 2 for tiers 2 and 3.
		int tiers = kind >= 12 ? 2 : 4;
		// Cloned so each upgrade owns its array and a change on one leaves the shared table and
		// the other upgrades untouched.
		u.openAtLevel = (int[])OpenAtLevel.Clone();
		u.segments = new s_Shop_Segment[tiers];
		for (int i = 0; i < tiers; i++)
		{
			var s = Obj<s_Shop_Segment>("seg_" + i, go, -0.3f + 0.4f * i, 0.15f);
			Sprite(s.gameObject, "segment");
			Sprite(s.fxObj = Obj("fx", s.gameObject), "segment_fx");
			Sprite(s.gsObj = Obj("gs", s.gameObject), "segment_gs");
			Sprite(s.lightedObj = Obj("lighted", s.gameObject), "segment_lighted");
			s.price = i < 2 ? 1 : 2;
			u.segments[i] = s;
		}
		var price = Obj<s_Shop_Price>("price", go, 0.6f, -0.3f);
		Set(price, "txt", Text("txt", price.gameObject));
		u.priceObj = price;
		u.plusBtn = Button("plus", shop, go, 1.9f, 0, u.Inc, 0.5f, 0.5f);
		u.plusBtn.txt.text = "+";
		u.plusBtn.onOver.AddListener(u.OnOverPlus);
		u.minusBtn = Button("minus", shop, go, -1.9f, 0, u.Dec, 0.5f, 0.5f);
		u.minusBtn.txt.text = "-";
		u.minusBtn.onOver.AddListener(u.OnOverMinus);

		// one piece for every tier: worn from level 1 (showList / hideList are indexed by level)
		double a = kind * Math.PI / 7;
		// The pieces sit on a circle of radius 1.2 around the hero, one every π/7 (a fourteenth of
		// a turn): kind 7 at angle π lands at (-1.2, 0).
		var eq = Obj<s_ShopEquipment>("Equip_" + kind, hero, 1.2f * (float)Math.Cos(a), 1.2f * (float)Math.Sin(a));
		Sprite(eq.gameObject, "equipment_" + kind);
		eq.lightObj = Obj("light", eq.gameObject, active: false);
		eq.lightRend = Sprite(eq.lightObj, "equipment_light");
		// Every tier points at the same single piece.
		u.equipmentTargets = Enumerable.Repeat(eq, tiers).ToArray();
		// Both lists run from level 0 to tiers, so they need tiers + 1 entries; level 0 hides the
		// piece and every higher level shows it.
		u.hideList = new TElementsList[tiers + 1];
		u.showList = new TElementsList[tiers + 1];
		for (int l = 0; l <= tiers; l++)
		{
			u.hideList[l].Elements = l == 0 ? new[] { eq.gameObject } : new GameObject[0];
			u.showList[l].Elements = l == 0 ? new GameObject[0] : new[] { eq.gameObject };
		}
		// Segments print '.' when inactive, '#' when lit and 'o' otherwise; "blocked" is tested
		// before "unavailable", so only one of them is shown.
		Extras.Add((go, () => "upgrade " + kind + ": " + new string(u.segments.Select(s => !s.gameObject.activeSelf ? '.' : s.lightedObj.activeSelf ? '#' : 'o').ToArray())
			+ (u.blockedObj.activeSelf ? " blocked" : u.iconObj_gs.activeSelf ? " unavailable" : "") + (eq.gameObject.activeSelf ? " worn" : "")));
		return u;
	}

	/// <summary>The status marks of a map level or preview: blocked, completed, completed bonus level (slot), gold.</summary>
	static GameObject[] Marks(GameObject level) =>
		new[] { "blocked", "simple", "slot", "gold" }.Select(n =>
		{
			// The name order fixes the indexes that callers unpack: 0 blocked, 1 simple, 2 slot, 3
			// gold.
			var m = Obj(n, level);
			Sprite(m, "map_" + n);
			return m;
		}).ToArray();

	/// <summary>A location (12 levels) per group: - blocked, o open, c completed, s completed bonus level, g gold.</summary>
	static string LevelsLine(GameObject[][] marks) =>
		string.Join(" ", Enumerable.Range(0, 5).Select(loc => new string(Enumerable.Range(loc * 12, 12).Select(i =>
			marks[i][0].activeSelf ? '-' : marks[i][3].activeSelf ? 'g' : marks[i][1].activeSelf ? 'c' : marks[i][2].activeSelf ? 's' : 'o').ToArray())));

	/// <summary>The world map (inactive until the shop's Play): 60 levels in level order, 12 a location, the player marker, the hover label and the level panel.</summary>
	static void Map(GameObject prefabs, s_ShopAndMap sm)
	{
		var map = Panel("Map", null, false).AddComponent<s_Map>();
		var go = map.gameObject;
		sm.sMap = map;
		go.AddComponent<s_Input_Map>();
		Sprite(go, "map");
		Sprite(map.lightObj = Obj("light", go), "map_light");
		map.buttonBack = Button("MapBack", go, go, 8.2f, -4.7f, sm.Back);
		var results = map.commonResultsObj = Obj("results", go, -7.5f, -4.3f);
		map.commonResults_title = Text("title", results, 0, 0.4f).gameObject;
		map.commonResults_runesCaption = Text("runes", results, -0.8f, 0).gameObject;
		map.commonResults_scoreCaption = Text("score", results, -0.8f, -0.4f).gameObject;
		map.commonResults_runesValue = Text("runes_value", results, 0.8f, 0);
		map.commonResults_scoreValue = Text("score_value", results, 0.8f, -0.4f);
		map.sMapSphere = Obj<s_MapSphere>("sphere", go, 8.5f, 4.5f);
		map.sMapSphere.fillObj = Obj("fill", map.sMapSphere.gameObject);
		Sprite(map.sMapSphere.fillObj, "map_sphere_fill");
		map.sMapSphere.fillColors = PackColors;
		// A template under prefabs, with its effect child starting inactive; the map only keeps a
		// reference to it.
		var fx = Obj<s_MapUnblockLevel>("UnblockLevel", prefabs);
		Sprite(fx.fxObj = Obj("fx", fx.gameObject, active: false), "unblock_fx");
		map.pMapUnblockLevel = fx.gameObject;

		var marks = new GameObject[60][];
		for (int i = 0; i < 60; i++)
		{
			// 1.35 apart across and 1.7 down: level 59 is column 11, row 4, at x 6.85, y -3.2.
			var l = Obj<s_MapLevel>("Level_" + i, go, -8f + 1.35f * (i % 12), 3.6f - 1.7f * (i / 12));
			(l.level, l.location, l.localLevel, l.tr) = (i, i / 12, i % 12, l.transform);
			var m = marks[i] = Marks(l.gameObject);
			(l.blockedObj, l.simpleObj, l.slotObj, l.goldObj) = (m[0], m[1], m[2], m[3]);
			l.lightObj = Obj("light", l.gameObject);
			l.lightRend = Sprite(l.lightObj, "map_level_light");
			Box(l.gameObject, 1f, 1f);
		}
		Extras.Add((go, () => "map: " + LevelsLine(marks)));

		var player = map.sPlayerObj = Obj<s_MapPlayer>("Player", go);
		Sprite(player.gameObject, "map_player");
		player.fxs = Enumerable.Range(0, 4).Select(i => Obj<ParticleSystem>("fx_" + i, player.gameObject)).ToArray();
		player.slotFxs = new[] { Obj<ParticleSystem>("slotFx", player.gameObject) };
		// The level shown is one-based; when the player's parent has no s_MapLevel, the ?. gives
		// null, null + 1 stays null, and the line ends after "level ".
		Extras.Add((player.gameObject, () => "player at level " + (player.transform.parent.GetComponent<s_MapLevel>()?.level + 1)));

		// map.sLevPanel is this hover label, while sm.sLevPanel, set below, is the separate
		// clickable level panel.
		var label = map.sLevPanel = Obj<s_Map_levelPanel>("LevelLabel", go, active: false);
		label.tr = label.transform;
		Set(label, "txt", Text("txt", label.gameObject));
		Set(label, "locSprRend", Sprite(Obj("location", label.gameObject), "location_0"));
		// Five location sprites, one per group of 12 of the 60 levels.
		Set(label, "pLocSprites", Enumerable.Range(0, 5).Select(i => Art("location_" + i)).ToArray());

		sm.sLevPanel = LevelPanel(go);
	}

	/// <summary>The level panel (inactive until a level is clicked): goals of a plain level (three rune stages) or of a bonus level (runes and the bonus task), medals, best results.</summary>
	static s_LevelPanel LevelPanel(GameObject map)
	{
		var p = Panel("LevelPanel", map, false).AddComponent<s_LevelPanel>();
		var go = p.gameObject;
		// Collects every medal and every coloured rune, so the Extras line at the end can list
		// those active in the hierarchy as parent/name.
		var earned = new List<GameObject>();
		Sprite(go, "level_panel");
		p.anim = Animation(go);
		p.locSprRend = Sprite(Obj("location", go, 0, 2.6f), "location_0");
		p.pLocationSprites = Enumerable.Range(0, 5).Select(i => Art("location_" + i)).ToArray();
		p.txtTitleObj = Text("title", go, 0, 2f).gameObject;
		var runes = Obj("runes", go);
		var bonus = Obj("bonus", go);
		// Index 0 is the plain level's rune goals, index 1 the bonus level's goals.
		p.panels = new[] { runes, bonus };
		p.txtTask_0a = Text("task", runes, 0, 1.2f).gameObject;
		// Three stages side by side at x -1.5, 0 and 1.5.
		p.task_0_stages3 = Enumerable.Range(0, 3).Select(i => Stage(runes, "stage_" + i, -1.5f + 1.5f * i, earned)).ToArray();
		p.txtTask_0b = Text("task", bonus, 0, 1.2f).gameObject;
		p.task_0_stage1 = Stage(bonus, "stage", 0, earned);
		p.txtTask_1 = Text("task_1", bonus, 0, -0.6f).gameObject;
		// A local function, so each medal it builds is added to the same earned list.
		GameObject Medal(string name, GameObject parent, float y)
		{
			var m = Obj(name, parent, 2.5f, y);
			Sprite(m, "medal");
			earned.Add(m);
			return m;
		}
		p.task0_medal_0 = Medal("medal", runes, 1.2f);
		p.task0_medal_1 = Medal("medal", bonus, 1.2f);
		p.task1_medal = Medal("medal_task", bonus, -0.6f);
		var best = p.bestPanelObj = Obj("best", go, 0, -1.6f);
		p.bestPanel_title = Text("title", best, 0, 0.4f);
		p.bestPanel_runes = Text("runes", best, 0, 0);
		p.bestPanel_score = Text("score", best, 0, -0.4f);
		p.buttonPlay = Button("Play", go, go, -1.3f, -3f, p.Play);
		p.buttonBack = Button("Back", go, go, 1.3f, -3f, p.Close);
		// activeInHierarchy is used so that a medal under an inactive goal panel is not listed.
		Extras.Add((go, () => "earned: " + string.Join(", ", earned.Where(e => e.activeInHierarchy).Select(e => e.transform.parent.name + "/" + e.name))));
		return p;
	}

	/// <summary>A rune goal: its target number and the coloured (done) or grey rune.</summary>
	static s_LevelPanel_stage Stage(GameObject parent, string name, float x, List<GameObject> earned)
	{
		var s = Obj<s_LevelPanel_stage>(name, parent, x, 0.3f);
		var go = s.gameObject;
		Set(s, "txt", Text("txt", go, 0, -0.5f));
		var done = Obj("done", go);
		var grey = Obj("grey", go);
		// Set assigns these members by name, while pRuneSprites below is assigned directly.
		Set(s, "completedObj", done);
		Set(s, "completedRend", Sprite(done, "rune"));
		Set(s, "grayscaleObj", grey);
		Set(s, "grayscaleRend", Sprite(grey, "rune_gs"));
		// Four rune sprites, each with a grey counterpart in the next line at the same index.
		s.pRuneSprites = Enumerable.Range(0, 4).Select(i => Art("rune_" + i)).ToArray();
		s.pRuneSprites_gs = Enumerable.Range(0, 4).Select(i => Art("rune_gs_" + i)).ToArray();
		// Only the coloured rune counts as earned; the grey one is not listed.
		earned.Add(done);
		return s;
	}
}

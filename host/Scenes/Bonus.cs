using System.Linq;
using UnityEngine;

/// <summary>
/// What the level scenes hold for the bonus tasks and the obstacles: the object Game/Task1_N of
/// location N (shown on bonus levels, with its progress text "txt"), and per level the plain data
/// that brings obstacles, hidden segments (location 1) and platforms (location 3).
/// </summary>
public static partial class Scenes
{
	/// <summary>Game/Task1_N, inactive: s_LevelOptions shows it on the location's bonus levels.</summary>
	static void Task1(int location, GameObject game, GameObject prefabs)
	{
		Extras.Add((game, Flying));
		var task = Obj("Task1_" + location, game, -7, -2.6f, false);
		var txt = Text("txt", task);
		switch (location)
		{
			case 0:
				var frog = task.AddComponent<s_Frog>();
				frog.anim = Animation(task);
				frog.txt = txt;
				Clip("task1_0_frog_idle", 1f);
				break;
			case 1:
				var segments = task.AddComponent<s_Task1_1>();
				segments.txt = txt;
				segments.placeTr = Obj("place", task, 0, 1).transform;
				var segment = Obj<s_FlyingSegment>("segment", prefabs);
				Sprite(segment.gameObject, "segment");
				segments.pSegment = segment.gameObject;
				break;
			case 2:
				task.AddComponent<s_Task1_2>().txt = txt;
				break;
			case 4:
				task.AddComponent<s_Task1_4>();
				var golem = Obj<s_IceGolem>("IceGolem", game, 7.8f, 0);
				golem.transform.parent = task.transform;
				Sprite(golem.gameObject, "ice_golem");
				golem.attackTarget = Obj("attackTarget", golem.gameObject).transform;
				golem.mouthAttackPointTr = Obj("mouth", golem.gameObject, -0.5f, 1).transform;
				golem.txt = txt;
				Extras.Add((task, () => golem.CanAttack() ? "golem standing" : "golem away"));
				break;
		}
	}

	/// <summary>
	/// The level's bonus data, by its index in its location (0..11): from 1 on lava drops, from 4 on
	/// rock; walls (1, 5, 9), roots (2, 6, 10) and ice (3, 7, 11) stand on the bottom corners, their
	/// defence shown by `screen`. Spiders drop on location 0's bonus levels; location 1 hides segments
	/// under twelve cells, location 3 puts platforms on the same twelve.
	/// </summary>
	static void LevelBonus(GameObject go, s_LevelOptions opt, int number)
	{
		int location = number / 12, local = number % 12;
		if (local >= 1) opt.lavaObjects = new TObjectOptions { dropChance = 2f, max = 2 };
		if (local >= 4) opt.rockObjects = new TObjectOptions { dropChance = 2f, max = 2 };
		if (local % 4 != 0)
		{
			var cells = new[] { 0, 1, 6, 7 }.Select(x => go.transform.Find("cell_" + x + "_7").GetComponent<s_LevelObject>()).ToArray();
			foreach (var cell in cells)
			{
				cell.type = new[] { TObjectType.Wall, TObjectType.RootedObject, TObjectType.FreezedObject }[local % 4 - 1];
				cell.defence = 2;
			}
			if (local % 4 < 3) Extras.Add((go, () => "defence" + string.Concat(cells.Where(c => c.IsBlocked()).Select(c => " " + c.pX + "," + c.pY + ":" + c.defence))));
		}
		if (location == 0 && local % 4 == 3) opt.spiderObjects = new TObjectOptions { dropChance = 10f, max = 3 };
		var places = new[] { (1, 1), (6, 1), (3, 2), (4, 2), (0, 3), (7, 3), (2, 4), (5, 4), (3, 5), (4, 5), (1, 6), (6, 6) };
		if (location == 1) go.AddComponent<s_Task1_1_Options>().segments = places.Select(c => new TPoint(c.Item1, c.Item2)).ToList();
		var platformsGo = Obj("Platforms", go, active: location != 3);
		if (location != 3) return;
		var platforms = platformsGo.AddComponent<s_Platforms>();
		platforms.txt = Text("txt", platformsGo, -8, -2.6f);
		for (int i = 0; i < 64; i++)
		{
			var p = Obj<s_Platform>("platform_" + i % 8 + "_" + i / 8, platformsGo, BoardX + (i % 8 - 3.5f) * CellSize, (3.5f - i / 8) * CellSize);
			p.sprRend = Sprite(p.gameObject, "platform");
			p.sprites = new[] { Art("platform_1"), Art("platform_2") };
		}
		opt.savedPlatforms = places.Select(c => new TSavedPlatformData(c.Item1, c.Item2, 2)).ToList();
		Extras.Add((platformsGo, () => "platforms" + string.Concat(places.Where(c => s_Platforms.PlatformInThisCoord(c.Item1, c.Item2))
			.Select(c => " " + c.Item1 + "," + c.Item2 + ":" + platforms.Platforms[c.Item1, c.Item2].defence))));
	}

	/// <summary>The effects in flight, as a player sees them: "flying asteroids 5 scoreImpulses 3".</summary>
	static string Flying()
	{
		string Count<T>(string name) where T : Component
		{
			int n = EngineHost.SceneObjects().Count(g => g.activeInHierarchy && g.GetComponent<T>() != null);
			return n > 0 ? " " + name + " " + n : "";
		}
		return "flying" + Count<s_Asteroid>("asteroids") + Count<s_SpecialRunesKiller>("runeHunters") + Count<s_ScoreImpulse>("scoreImpulses")
			+ Count<s_TimeRune_Impulse>("timeImpulses") + Count<s_BonusImpulse>("bonusImpulses") + Count<s_PaintDrop>("paintDrops")
			+ Count<s_AttackGolemImpulse>("golemAttacks") + Count<s_FreezeImpulse>("freezeImpulses") + Count<s_FlyingSegment>("segments");
	}
}

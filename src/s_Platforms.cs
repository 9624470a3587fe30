using TMPro;
using UnityEngine;

/// <summary>
/// The platforms of bonus task 3, indexed [x, y]: one child s_Platform a cell, in row-major order,
/// shown where the level's savedPlatforms put one. Kills on a platform's cell wear it down; broken
/// platforms count toward the task.
/// </summary>
public class s_Platforms : MonoBehaviour
{
	public static s_Platforms instance;

	public s_Platform[,] Platforms;

	public int width = 8;
	public int height = 8;

	// platforms broken / platforms to break
	public TextMeshPro txt;

	int broken;

	// Runs when s_LevelOptions switches the platforms on for a bonus level.
	void Awake()
	{
		instance = this;

		Platforms = new s_Platform[width, height];
		s_Platform[] ps = GetComponentsInChildren<s_Platform>();
		for (int i = 0; i < ps.Length; i++)
		{
			Platforms[i % width, i / width] = ps[i];
			ps[i].gameObject.SetActive(false);
		}

		foreach (TSavedPlatformData p in s_LevelOptions.instance.savedPlatforms)
		{
			Platforms[p.X, p.Y].gameObject.SetActive(true);
			Platforms[p.X, p.Y].AssignDefence(p.Defence);
		}

		txt.text = broken + "/" + s_LevelOptions.instance.task1value;
	}

	public static bool PlatformInThisCoord(int iX, int iY)
	{
		return instance != null && instance.Platforms[iX, iY] != null && instance.Platforms[iX, iY].gameObject.activeSelf;
	}

	public void AttackPlatform(int iX, int iY)
	{
		if (!PlatformInThisCoord(iX, iY))
		{
			return;
		}

		s_Platform platform = Platforms[iX, iY];
		platform.AssignDefence(platform.defence - 1);

		// As with walls, the explosion is picked by the defence left.
		GameObject expObj = Instantiate(s_Prefabs.instance.effects.pPlatformExplosions[platform.defence]);
		expObj.transform.parent = transform;
		expObj.transform.position = platform.transform.position;
		expObj.name = "platformExpObj";

		s_Player.Score((int)TScore.platformAttack);

		if (platform.defence <= 0)
		{
			platform.gameObject.SetActive(false);
			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_platform_destroy);

			broken++;
			txt.text = broken + "/" + s_LevelOptions.instance.task1value;

			if (broken >= s_LevelOptions.instance.task1value)
			{
				s_Player.task1Completed = true;
			}
		}
	}
}

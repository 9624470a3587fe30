/*
 * Per-level settings component that registers itself as the static instance in Start, sets up the
 * extra task, and then adjusts drop settings to the player's upgrades. InitializeTask1 reads the
 * extra-task flag and task_1 value for the current level and difficulty. It then finds which
 * Task1_N child of the Game object exists, shows that child only on bonus levels, and initialises
 * the s_Task1_1, platform and ice golem helpers. The TObjectOptions fields hold drop chances and
 * caps for each object type.
 */
using System.Collections.Generic;
using UnityEngine;

public class s_LevelOptions : MonoBehaviour
{
	public static string openedLevelName = string.Empty;
	public string lastLoadedFileName = string.Empty;
	public static s_LevelOptions instance;
	/// <summary>
	/// Index N of the last Task1_N child found under Game; a value of 3 makes every kill attack a
	/// platform.
	/// </summary>
	[HideInInspector]
	public int task1kind;
	[HideInInspector]
	public int task1value = 5;
	[HideInInspector]
	public bool bonusLevel;
	/// <summary>
	/// Values per colour; InitialRandomize allows colour i only when colors[i] is positive.
	/// </summary>
	public int[] colors;
	public int level;
	public int time;
	public bool lightUnderlay;
	public bool dynamicColor = true;
	public TObjectOptions simpleRunes = new TObjectOptions
	{
		dropChance = 100f,
		max = -777
	};
	public TObjectOptions specialRunes = new TObjectOptions
	{
		dropChance = 20f,
		max = 0
	};
	public TObjectOptions burningRunes = new TObjectOptions
	{
		dropChance = 0.2f,
		max = -777
	};
	public TObjectOptions holyRunes = new TObjectOptions
	{
		dropChance = 0.2f,
		max = -777
	};
	public TObjectOptions electricRunes = new TObjectOptions
	{
		dropChance = 0.2f,
		max = -777
	};
	public TObjectOptions timeRunes = new TObjectOptions
	{
		dropChance = 0.2f,
		max = -777
	};
	public TObjectOptions lavaObjects = new TObjectOptions
	{
		dropChance = 0f,
		max = 0
	};
	public TObjectOptions rockObjects = new TObjectOptions
	{
		dropChance = 0f,
		max = 0
	};
	public TObjectOptions wallObjects = new TObjectOptions
	{
		dropChance = 0f,
		max = 0
	};
	public TObjectOptions spiderObjects = new TObjectOptions
	{
		dropChance = 0f,
		max = 0
	};
	public TIceGolemOptions iceGolemOptions = new TIceGolemOptions
	{
		maxFreezedObjectsOnLevel = 16,
		maxFreezingAtOnce = 8,
		freezingRepeatCount = 1,
		startDelay = 1f,
		freezingInterval = new TLineF(5f, 7f),
		comingInterval = new TLineF(20f, 25f)
	};
	[HideInInspector]
	public s_Task1_1_Options task1_1opt;
	[SerializeField]
	public List<TSavedPlatformData> savedPlatforms = new List<TSavedPlatformData>();

	/// <summary>
	/// Outside editor mode, upgrades add to the special rune cap and the level time. Each bonus
	/// rune's drop chance is set to 0 unless its upgrade slot for the current difficulty is
	/// non-zero.
	/// </summary>
	private void Start()
	{
		instance = this;
		InitializeTask1();
		if (!s_Common.editorMode)
		{
			specialRunes.max += s_Player.GetUpgradeValue(7);
			time += s_Player.GetUpgradeValue(10);
			if (s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[2] == 0)
			{
				burningRunes.dropChance = 0f;
			}
			if (s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[9] == 0)
			{
				holyRunes.dropChance = 0f;
			}
			if (s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[8] == 0)
			{
				electricRunes.dropChance = 0f;
			}
			if (s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[11] == 0)
			{
				timeRunes.dropChance = 0f;
			}
		}
	}

	private void InitializeTask1()
	{
		// Both task values come from the shared level table, indexed by level number and
		// difficulty.
		bonusLevel = s_LevelsData.levels[level, s_Player.saveData.difficulty].additionalTask;
		task1value = s_LevelsData.levels[level, s_Player.saveData.difficulty].task_1;
		GameObject gameObj = GameObject.Find("Game");
		if (gameObj != null)
		{
			s_Game game = gameObj.GetComponent<s_Game>();
			if (game != null)
			{
				int task1Count = 5;
				Transform[] task1Trs = new Transform[task1Count];
				// If several Task1_N children exist, task1kind ends up as the highest index; if
				// there are none, it keeps its previous value.
				for (int i = 0; i < task1Count; i++)
				{
					task1Trs[i] = game.transform.Find("Task1_" + i);
					if (task1Trs[i] != null)
					{
						task1kind = i;
						task1Trs[i].gameObject.SetActive(bonusLevel);
					}
				}
				task1_1opt = GetComponent<s_Task1_1_Options>();
				s_Task1_1 task1_1 = s_Task1_1.instance;
				if (task1_1 != null)
				{
					task1_1.Initialize();
				}
			}
		}
		// The Platforms child of this object is shown only on bonus levels.
		Transform platformsTr = base.transform.Find("Platforms");
		if (platformsTr != null)
		{
			platformsTr.gameObject.SetActive(bonusLevel);
		}
		s_IceGolem golem = s_IceGolem.instance;
		if (golem != null)
		{
			golem.Initialize();
		}
	}
}

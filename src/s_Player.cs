/*
 * Keeps the current player's progress and per-level counters in static fields, and defines the
 * serializable SaveData that s_SaveData writes and reads. Score scales points by combo and by an
 * upgrade bonus. The query methods read the saveData.data entry chosen by saveData.difficulty and
 * turn stored upgrade levels into values from s_Const.upgrades. New resets everything for a fresh
 * profile, and a startup flag can load the last profile right away.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class SaveData
{
	public string playerName;
	public string fileName;
	public bool tutorial = true;

	public int difficulty;
	public bool difficultyWasChosen;
	public bool[] completedDifficulties = new bool[3];
	public int[] awards = new int[11];

	public int maxCombo;
	public int maxRunesCollected;
	public int maxSpidersKilled;
	public int iceGolemKillTime = 7777;
	public int levelShufflesCount;
	public int turtleTime;
	public int bestLevelScore;

	public TDifficultyData[] data = new TDifficultyData[3];

	public SaveData()
    {
		playerName = string.Empty;
		fileName = string.Empty;

		tutorial = true;
		difficulty = (int)TDifficulty.NORMAL;
		difficultyWasChosen = false;

		completedDifficulties = new bool[3];
		awards = new int[11];

		maxCombo = 0;
		maxRunesCollected = 0;
		maxSpidersKilled = 0;
		iceGolemKillTime = 7777;
		levelShufflesCount = 0;
		turtleTime = 0;
		bestLevelScore = 0;

		// Fills each of the three difficulty entries with per-level arrays sized by
		// s_Player.levelsCount and with 14 upgrade slots, matching the 14 rows of
		// s_Const.upgrades.
		for (int i = 0; i < data.Length; i++)
		{
			data[i].score = 0;
			data[i].coins = 0;
			data[i].levels = new int[s_Player.levelsCount];
			data[i].task0 = new bool[s_Player.levelsCount, 3];
			data[i].task1 = new bool[s_Player.levelsCount];
			data[i].bestScore = new int[s_Player.levelsCount];
			data[i].bestRunes = new int[s_Player.levelsCount];
			data[i].upgrades = new int[14];
		}
	}
}

public class s_Player : MonoBehaviour
{
	public static int levelsCount = 60;
	public static int[] levelPacks = { 20, 40, 50, 60 };

	//[Runtime sava data container]
	public static SaveData saveData = new SaveData();

	/// <summary>
	/// время игрока
	/// </summary>
	public static int time = 0;

	/// <summary>
	/// уровень (текущие очки)
	/// </summary>
	public static int levelScore = 0;

	/// <summary>
	/// киллер специальных рун
	/// убил - (true is 1, false is 0)
	/// </summary>
	public static int specialRunesKilled = 0;

	/// <summary>
	 /// выполнено ли задание 1.1.2
	 /// </summary>
	public static bool task1Completed = false;

	/// <summary>
	/// Если уровень пройден, то передаем управление на сцену с кредитами.
	/// </summary>
	public static bool exitToCredits = false;

	/// <summary>
	/// Resets only the per-level session counters; saveData is left unchanged.
	/// </summary>
	public static void Clear()
	{
		time = 0;
		levelScore = 0;
		specialRunesKilled = 0;
		task1Completed = false;
	}

	/// <summary>
	/// Начисляем очки
	/// </summary>
	/// <param name="value"></param>
	public static void Score(int value)
	{
		// Worked example: upgrade 3 at level 2 gives s_Const.upgrades[3, 2] = 15, so bonus is
		// 1.15. A comboStage of 2 gives 1 + 2 × 0.25 = 1.5. A value of 100 then adds (int)(100 ×
		// 1.5 × 1.15) = 172, with the fraction truncated.
		float bonus = 1f + GetUpgradeValue(3) / 100f;
		float comboBonus = 1f + s_Game.instance.comboStage * s_Const.comobScoreMultiplier;
		levelScore += (int)(value * comboBonus * bonus);

		s_Task1_2 task1_2 = s_Task1_2.instance;
		if (task1_2 != null) task1_2.UpdateProgress();

		//Check for Award
		if(levelScore > saveData.bestLevelScore)
        {
			saveData.bestLevelScore = levelScore;
			s_Awards.CheckForNewAwards(null);
        }
	}

	/// <summary>
	/// Последний открытый уровень
	/// </summary>
	/// <param name="iDifficulty"></param>
	/// <returns></returns>
	public static int GetLastOpenedLevel(int iDifficulty)
	{
		// Returns the first level whose stored value is 0 or 1; for values 3, 2, 1 that is index
		// 2. If every level is above 1, it returns the last index, 59.
		for (int i = 0; i < levelsCount; i++)
		{
			//Текущий выбранный уровень сложности
			if (saveData.data[iDifficulty].levels[i] <= 1)
			{
				return i;
			}
		}
		return levelsCount - 1;
	}

	/// <summary>
	/// Количество открытых уровней
	/// </summary>
	/// <param name="iDifficulty"></param>
	/// <returns></returns>
	public static int GetOpenedLevelsCount(int iDifficulty)
    {
		// Differs from GetLastOpenedLevel only when every level is above 1: it then returns
		// levelsCount, 60, instead of 59.
		for (int i = 0; i < levelsCount; i++)
		{
			//Текущий выбранный уровень сложности
			if (saveData.data[iDifficulty].levels[i] <= 1)
			{
				return i;
			}
		}
		return levelsCount;
    }

	/// <summary>
	/// Номер доступного набора уровней
	/// </summary>
	/// <returns></returns>
	public static int GetAvaliablePack()
	{
		// levelPacks holds exclusive upper bounds. A last opened level of 25 fails 25 < 20 and
		// passes 25 < 40, which gives pack 1.
		int level = GetLastOpenedLevel(saveData.difficulty);

		for(int i = 0; i < levelPacks.Length; i++)
        {
			if(level < levelPacks[i])
				return i;
		}
		return 3;
	}

	/// <summary>
	/// Цвет рун по уровню
	/// </summary>
	/// <param name="iLevel"></param>
	/// <returns></returns>
	public static int GetRuneColorFromLevel(int iLevel)
	{
		for (int i = 0; i < levelPacks.Length; i++)
		{
			if (iLevel < levelPacks[i])
			{
				return i;
			}
		}
		// Levels at or beyond 60 fall back to color 0, not to the last pack.
		return 0;
	}

	public static int GetUpgradeValue(int iIndex)
	{
		// The stored upgrade level picks the column within that upgrade's row of s_Const.upgrades,
		// so it must stay within 0 to 4; upgrade 3 at level 4 yields 40.
		return s_Const.upgrades[iIndex, saveData.data[saveData.difficulty].upgrades[iIndex]];
	}

	public static int GetMaxUpgradesCount()
	{
		// Sums the purchased upgrade levels for each difficulty and returns the largest sum;
		// counter has one slot for each of the three entries that SaveData creates.
		int[] counter = new int[3];
		for (int i = 0; i < saveData.data.Length; i++)
		{
			for (int j = 0, upgradesCount = saveData.data[i].upgrades.Length; j < upgradesCount; j++)
			{
				counter[i] += saveData.data[i].upgrades[j];
			}
		}
		return Mathf.Max(counter);
	}

    public static int GetLevelProgress(int iLevel)
    {
        int result = 0;
        // Counts how many of the level's three task0 flags are set for the current difficulty,
        // giving a result from 0 to 3.
        for (int i = 0; i < 3; i++)
        {
            if (saveData.data[saveData.difficulty].task0[iLevel, i])
            {
                result++;
            }
        }

        return result;
    }

	public static bool AtLeastOneLevelBonusAvaliable()
    {
		return (saveData.data[saveData.difficulty].upgrades[2] > 0 || saveData.data[saveData.difficulty].upgrades[8] > 0 || saveData.data[saveData.difficulty].upgrades[9] > 0 || saveData.data[saveData.difficulty].upgrades[11] > 0);
    }

	/// <summary>
	/// Уровень прокачки шара по номеру цвета
	/// </summary>
	/// <param name="iCol">цвет элемента</param>
	/// <returns></returns>
	public static int GetSphereBonusLevel(int iCol)
    {
	    // Maps an element color to its upgrade slot: 0 to slot 0, 1 to 1, 2 to 4, 3 to 6, 4 to 13
	    // and 5 to 5. Any other color gives 0. AtleastOneSphereBonusPurchased checks the same six
	    // slots.
	    if (iCol == 0)
	    {
		    return saveData.data[saveData.difficulty].upgrades[0];
	    }
	    if (iCol == 1)
	    {
		    return saveData.data[saveData.difficulty].upgrades[1];
	    }
	    if (iCol == 2)
	    {
		    return saveData.data[saveData.difficulty].upgrades[4];
	    }
	    if (iCol == 3)
	    {
		    return saveData.data[saveData.difficulty].upgrades[6];
	    }
	    if (iCol == 4)
	    {
		    return saveData.data[saveData.difficulty].upgrades[13];
	    }
	    if (iCol == 5)
	    {
		    return saveData.data[saveData.difficulty].upgrades[5];
	    }
		return 0;
    }

	public static bool AtleastOneSphereBonusPurchased()
    {
		return (saveData.data[saveData.difficulty].upgrades[0] > 0 ||
				saveData.data[saveData.difficulty].upgrades[1] > 0 ||
				saveData.data[saveData.difficulty].upgrades[4] > 0 ||
				saveData.data[saveData.difficulty].upgrades[5] > 0 ||
				saveData.data[saveData.difficulty].upgrades[6] > 0 ||
				saveData.data[saveData.difficulty].upgrades[13] > 0);
    }

	public static void New(string iName, string iFile)
    {
		Clear();

		// The new SaveData replaces the old one entirely, so nothing from the previous profile
		// carries over; the loops below then set every field to its starting value again.
		saveData = new SaveData();
		saveData.playerName = iName;
		saveData.fileName = iFile;
		saveData.tutorial = true;		

		for (int d = 0; d < saveData.data.Length; d++)
		{
			saveData.data[d].score = 0;
			saveData.data[d].coins = 0;
			for (int i = 0; i < levelsCount; i++)
			{
				saveData.data[d].levels[i] = 0;

				for (int k = 0; k < 3; k++)
				{
					saveData.data[d].task0[i, k] = false;
				}

				saveData.data[d].task1[i] = false;
				saveData.data[d].bestScore[i] = 0;
				saveData.data[d].bestRunes[i] = 0;
			}

			// Level 0 of each difficulty starts with the first two of its three task0 flags set,
			// so GetLevelProgress reports 2 for it.
			saveData.data[d].task0[0, 0] = true;
			saveData.data[d].task0[0, 1] = true;

			//Сброс улучшений
			for (int i = 0, upgradesCount = saveData.data[d].upgrades.Length; i < upgradesCount; i++)
			{
				saveData.data[d].upgrades[i] = 0;
			}
		}

		saveData.difficulty = (int)TDifficulty.NORMAL;
		saveData.difficultyWasChosen = false;

		saveData.completedDifficulties = new bool[3];
		saveData.awards = new int[11];

		saveData.maxCombo = 0;
		saveData.maxRunesCollected = 0;
		saveData.maxSpidersKilled = 0;
		saveData.iceGolemKillTime = 7777;
		saveData.levelShufflesCount = 0;
		saveData.turtleTime = 0;
		saveData.bestLevelScore = 0;
	}

	#region Scene Loader
	//Scripts Variable instances loading on begin
	[RuntimeInitializeOnLoadMethod]
	static void OnRuntimeMethodLoad()
    {
		// When this flag is set, the last profile named in PlayerPrefs is loaded at startup.
		// LoadCommonData runs first here because it is what fills s_SaveData.lastProfile.
		if (s_Common.forceLoadLastPlayer) //Optimized Loader (from any scene)
		{
			s_SaveData.LoadCommonData();
			saveData = s_SaveData.LoadProfileData(s_SaveData.lastProfile);
		}
	}
    #endregion
}

/// <summary>
/// Task values per level and difficulty: levels[level 0..59, TDifficulty]. Built here, since the
/// map, shop and level read it before any level object exists.
/// </summary>
public static class s_LevelsData
{
	public static TLevelData[,] levels = new TLevelData[s_Player.levelsCount, 3];

	/// <summary>
	/// Rune targets t, 2t, 3t grow with the level and the difficulty. Levels 4, 8 and 12 of each
	/// location (12 levels a location) carry the bonus task and a single rune target t (0 marks an
	/// unused stage); task_1 is its count, a score on location 2, and on location 4 the golem's hits,
	/// which the bonus orb deals about once a minute. Level index 12 (location 1's first) carries it
	/// too: its tutorial shows the segments.
	/// </summary>
	static s_LevelsData()
	{
		for (int level = 0; level < s_Player.levelsCount; level++)
		{
			int location = level / 12;
			int local = level % 12;
			for (int d = 0; d < 3; d++)
			{
				int t = 3 + level / 6 + d;
				int count = location == 4 ? 1 + d : 5 + local / 4 + 2 * d;
				bool bonus = local % 4 == 3 || level == 12;
				levels[level, d] = new TLevelData(bonus ? new int[] { t, 0, 0 } : new int[] { t, 2 * t, 3 * t }, bonus,
					location == 2 ? count * 1000 : count);
			}
		}
	}
}

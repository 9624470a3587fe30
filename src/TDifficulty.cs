/// <summary>
/// Indexes saveData.data, completedDifficulties and the second index of s_LevelsData.levels.
/// </summary>
public enum TDifficulty
{
	NORMAL,
	HARD,
	HARDCORE
}

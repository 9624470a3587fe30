using TMPro;
using UnityEngine;

/// <summary>
/// Bonus task 2: score task_1 points in the level. Progress follows every scoring.
/// </summary>
public class s_Task1_2 : MonoBehaviour
{
	public static s_Task1_2 instance;

	// score / score to reach
	public TextMeshPro txt;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		UpdateProgress();
	}

	public void UpdateProgress()
	{
		int target = s_LevelOptions.instance.task1value;

		txt.text = s_Player.levelScore + "/" + target;

		if (s_Player.levelScore >= target)
		{
			s_Player.task1Completed = true;
		}
	}
}

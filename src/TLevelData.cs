/*
 * Bundles one level's task settings: an int array, a flag for the extra task, and a single int
 * value.
 */
using UnityEngine;

public struct TLevelData
{
	public int[] task_0;

	public bool additionalTask;

	public int task_1;

	public TLevelData(int[] iTask_0, bool iAdditionalTask, int iTask_1)
	{
		task_0 = iTask_0;
		additionalTask = iAdditionalTask;
		task_1 = iTask_1;
	}
}

using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Bonus task 1: segments hide under the cells of s_Task1_1_Options. Killing the rune on such a
/// cell finds its segment, which flies to its place; task_1 segments complete the task.
/// </summary>
public class s_Task1_1 : MonoBehaviour
{
	public static s_Task1_1 instance;

	// a segment (s_FlyingSegment) and the place it flies to
	public GameObject pSegment;
	public Transform placeTr;

	// segments found / segments to find
	public TextMeshPro txt;

	List<TPoint> hidden;

	int found;

	void Awake()
	{
		instance = this;
	}

	public void Initialize()
	{
		hidden = new List<TPoint>(s_LevelOptions.instance.task1_1opt.segments);
		found = 0;

		txt.text = found + "/" + s_LevelOptions.instance.task1value;
	}

	void Update()
	{
		s_Level level = s_Level.instance;

		for (int i = hidden.Count - 1; i >= 0; i--)
		{
			s_LevelObject levObj = level.Level[hidden[i].X, hidden[i].Y];

			if (levObj.isKillingNow)
			{
				hidden.RemoveAt(i);
				Found(levObj.tr.position);
			}
		}
	}

	void Found(Vector3 iPos)
	{
		found++;

		GameObject segObj = Instantiate(pSegment, iPos, Quaternion.identity);
		segObj.transform.parent = transform;
		segObj.name = "segmentObj";
		segObj.GetComponent<s_FlyingSegment>().StartFlying(placeTr.position);

		s_Player.Score((int)TScore.segmentFound);
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_segment_found);

		txt.text = found + "/" + s_LevelOptions.instance.task1value;

		if (found >= s_LevelOptions.instance.task1value)
		{
			s_Player.task1Completed = true;
		}

		s_Tutorial.CheckForTutorialAction(TTutorialAction.SegmentFlying);
	}
}

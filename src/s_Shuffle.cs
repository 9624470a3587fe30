using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Animated shuffle from the HUD button: the movable pieces gather at the level's shuffle dummy,
/// get new colours there (as s_Level.ImmidiateShuffle, again until a move exists) and go back.
/// </summary>
public class s_Shuffle : MonoBehaviour
{
	public static s_Shuffle instance;

	List<s_LevelObject> objs = new List<s_LevelObject>();
	int animStage;
	float timeCounter;
	float speed = 2f;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Only while the board is still and the level is not finishing.
	/// </summary>
	public void DoShuffle()
	{
		s_Level level = s_Level.instance;
		if (s_Common.isShuffleNow || s_Common.isFinishingLevel || !level.CanDoSomething())
		{
			return;
		}
		s_Common.isShuffleNow = true;
		level.ClearCheckedObject();
		s_Hint.Reset();
		objs.Clear();
		for (int iy = 0; iy < level.height; iy++)
		{
			for (int ix = 0; ix < level.width; ix++)
			{
				if (level.Level[ix, iy].AvaliableForShuffle())
				{
					level.Level[ix, iy].ResetBounce();
					objs.Add(level.Level[ix, iy]);
				}
			}
		}
		timeCounter = 0f;
		animStage = 1;
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_shuffle);
		s_Player.saveData.levelShufflesCount++;
		s_Awards.CheckForNewAwards(null);
	}

	void Update()
	{
		if (animStage == 0)
		{
			return;
		}
		s_Level level = s_Level.instance;
		timeCounter += Time.deltaTime * speed;
		if (timeCounter >= 1f)
		{
			timeCounter = 0f;
			if (animStage == 1)
			{
				for (int i = 0; i < 10; i++)
				{
					level.ImmidiateShuffle();
					if (s_Algorithms.instance.AtLeastOneMove())
					{
						break;
					}
				}
				animStage = 2;
			}
			else
			{
				animStage = 0;
				for (int i = 0; i < objs.Count; i++)
				{
					objs[i].ResetBounce();
				}
				s_Common.isShuffleNow = false;
				return;
			}
		}
		// stage 1 gathers, stage 2 goes back
		float t = animStage == 1 ? timeCounter : 1f - timeCounter;
		for (int i = 0; i < objs.Count; i++)
		{
			objs[i].tr.localPosition = Vector3.Lerp(objs[i].startLocalPos, level.shuffleDummyTr.localPosition, t);
		}
	}
}

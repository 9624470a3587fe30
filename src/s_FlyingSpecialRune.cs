using UnityEngine;
using F = s_Func;

/// <summary>
/// A collected special rune flying to the runes place, over its top dummy down to the bottom one;
/// there it counts for the level's rune task.
/// </summary>
public class s_FlyingSpecialRune : MonoBehaviour
{
	Transform tr;
	Vector3 A, B, C;
	float timeCounter;
	bool isFlying;

	public void StartFlying(s_LevelObject iRune)
	{
		tr = transform;
		s_RunesPlace place = s_RunesPlace.instance;
		A = iRune.tr.position;
		B = place.dummyTopTr.position;
		C = place.dummyBottomTr.position;
		timeCounter = 0f;
		isFlying = true;
		s_Level.instance.flyingSpecialRunes++;
	}

	void Update()
	{
		if (!isFlying)
		{
			return;
		}
		timeCounter += Time.deltaTime * s_Const.specialRunesSpeed;
		if (timeCounter >= 1f)
		{
			timeCounter = 1f;
			isFlying = false;
		}
		tr.position = F.AS_BezierCurve(A, B, C, timeCounter);
		if (!isFlying)
		{
			Arrive();
		}
	}

	void Arrive()
	{
		s_Player.specialRunesKilled++;
		s_RunesPlace.instance.Set(s_Player.specialRunesKilled);
		s_Player.Score((int)TScore.KillSpecialRune);
		if (s_Player.specialRunesKilled > s_Player.saveData.maxRunesCollected)
		{
			s_Player.saveData.maxRunesCollected = s_Player.specialRunesKilled;
			s_Awards.CheckForNewAwards(null);
		}
		s_Level.instance.flyingSpecialRunes--;
		Destroy(gameObject);
	}
}

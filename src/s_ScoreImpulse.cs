using UnityEngine;
using F = s_Func;

/// <summary>
/// Orb bonus 2: after its delay a score projectile curves from the orb (iFrom) past iTo to the
/// score panel (iScoreFrom), where it gives its points.
/// </summary>
public class s_ScoreImpulse : MonoBehaviour
{
	Vector3 A;
	Vector3 B;
	Vector3 C;

	Transform tr;

	float timeCounter;

	float delay;

	int animStage;

	public void StartMoving(Vector3 iFrom, Vector3 iTo, Vector3 iScoreFrom, float iDelay)
	{
		tr = transform;

		A = iFrom;
		B = iTo;
		C = iScoreFrom;

		delay = iDelay;
		timeCounter = 0;
		animStage = 1;

		// Balanced on arrival, so the combo and the level end wait for it.
		s_Level.instance.sphereBonusObjectsCount++;
	}

	void Update()
	{
		switch (animStage)
		{
			case 1:

				delay -= Time.deltaTime;

				if (delay <= 0)
				{
					animStage = 2;
				}

			break;

			case 2:

				timeCounter += Time.deltaTime * s_Const.scoreImpulseSpeed;

				if (timeCounter >= 1)
				{
					timeCounter = 1;
					animStage = 3;

					s_Player.Score((int)TScore.scoreImpulse);

					s_Level.instance.sphereBonusObjectsCount--;
					s_Level.instance.CheckForDropObjects();

					Destroy(gameObject);
				}

				tr.position = F.AS_BezierCurve(A, B, C, timeCounter);

			break;
		}
	}
}

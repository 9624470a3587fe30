using UnityEngine;
using F = s_Func;

/// <summary>
/// A found segment of bonus task 1 flying from its cell to its place, where it stays. The board
/// waits for it (s_Level.flyingSegments).
/// </summary>
public class s_FlyingSegment : MonoBehaviour
{
	Vector3 A;
	Vector3 B;
	Vector3 C;

	Transform tr;

	float timeCounter;

	float speed = 1.25f;

	int animStage;

	public void StartFlying(Vector3 iTarget)
	{
		tr = transform;

		A = tr.position;
		C = iTarget;
		// The curve rises 3 units over the midpoint.
		B = (A + C) / 2f + new Vector3(0, 3f, 0);

		timeCounter = 0;
		animStage = 1;

		s_Level.instance.flyingSegments++;
	}

	void Update()
	{
		if (animStage == 1)
		{
			timeCounter += Time.deltaTime * speed;

			if (timeCounter >= 1)
			{
				timeCounter = 1;
				animStage = 2;

				s_Level.instance.flyingSegments--;
				s_Level.instance.CheckForDropObjects();
			}

			tr.position = F.AS_BezierCurve(A, B, C, timeCounter);
		}
	}
}

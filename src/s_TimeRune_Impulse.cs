using UnityEngine;
using F = s_Func;

/// <summary>
/// Extra time flying from a killed time rune to the watches along a Bezier p0, p1, p2; on arrival
/// it adds the seconds of its upgrade. The orb's green time impulse carries it too: it is only
/// placed, so it starts by itself from where it stands.
/// </summary>
public class s_TimeRune_Impulse : MonoBehaviour
{
	// The upgrade that gives the seconds: 11 for the time rune, 6 for the orb's time impulse.
	public int upgrade = 11;

	// The orb's time impulse is green.
	public int kind = 3;

	public Color[] colors = new Color[6];

	Vector3 A;
	Vector3 B;
	Vector3 C;

	Transform tr;

	float timeCounter;

	int animStage;

	float killTime = 1f;

	void Start()
	{
		// StartMoving has already run for a time rune's impulse.
		if (animStage == 0)
		{
			Vector3 watches = s_Watches.instance.transform.position;
			StartMoving(transform.position, (transform.position + watches) / 2f + new Vector3(0f, 5f, 0f), watches, kind);
		}
	}

	public void StartMoving(Vector3 iP0, Vector3 iP1, Vector3 iP2, int iKind)
	{
		tr = transform;

		A = iP0;
		B = iP1;
		C = iP2;

		ParticleSystem[] fxs = GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < fxs.Length; i++)
		{
			fxs[i].startColor = colors[iKind];
		}

		timeCounter = 0;
		animStage = 1;
	}

	void Update()
	{
		switch (animStage)
		{
			case 1:

				timeCounter += Time.deltaTime * s_Const.timeRuneImpulseSpeed;

				if (timeCounter >= 1)
				{
					timeCounter = 1;
					animStage = 2;

					s_Watches.instance.AddTime(s_Player.GetUpgradeValue(upgrade));
				}

				tr.position = F.AS_BezierCurve(A, B, C, timeCounter);

			break;

			case 2:

				killTime -= Time.deltaTime;

				if (killTime <= 0)
				{
					Destroy(gameObject);
				}

			break;
		}
	}
}

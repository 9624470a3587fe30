using UnityEngine;

/// <summary>
/// Orb bonus 1: flies from rune to rune and kills up to upgrade 1's count of special runes,
/// starting at the given cell and going on to the nearest special rune each time.
/// </summary>
public class s_SpecialRunesKiller : MonoBehaviour
{
	TPoint target;

	Vector3 A;
	Vector3 C;

	Transform tr;

	float timeCounter;
	float speed;

	int left;

	int animStage;

	float killTime = 1.5f;

	s_Level sLev;

	public void StartMoving(TPoint iFirstTarget)
	{
		sLev = s_Level.instance;
		tr = transform;

		left = s_Player.GetUpgradeValue(1);

		// Balanced when the last rune is hit, so drops and the level end wait for the hunt.
		sLev.sphereBonusObjectsCount++;

		FlyTo(iFirstTarget);
	}

	void FlyTo(TPoint iTarget)
	{
		target = iTarget;

		A = tr.position;
		C = sLev.Level[target.X, target.Y].tr.position;

		// The speed is in units per second, so every flight keeps the same pace.
		speed = s_Const.specialRunesKillerSpeed / Vector2.Distance(A, C);

		timeCounter = 0;
		animStage = 1;
	}

	void Update()
	{
		switch (animStage)
		{
			case 1:

				timeCounter += Time.deltaTime * speed;

				if (timeCounter >= 1)
				{
					timeCounter = 1;
					tr.position = C;

					Hit();
				}
				else
				{
					tr.position = Vector3.Lerp(A, C, timeCounter);
				}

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

	void Hit()
	{
		// The rune may have gone during the flight; then the hunt only moves on.
		if (sLev.ObjectAvaliable(target.X, target.Y) && sLev.Level[target.X, target.Y].type == TObjectType.SpecialRune)
		{
			s_Camera_Displacement.instance.CreateDisplacementFx(tr.position, "camera_displacement_0", TDisplacementKind.RandomRotation, 0);

			GameObject expObj = Instantiate(s_Prefabs.instance.effects.pSpecialRunesKillerExplosion);
			expObj.transform.parent = sLev.transform;
			expObj.transform.position = new Vector3(C.x, C.y, 0);
			expObj.name = "expObj";
			expObj.GetComponent<s_Explosion>().Explode(target.X, target.Y);

			sLev.Level[target.X, target.Y].Kill(false, false);

			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_specialRunesKiller_target);

			left--;
		}

		TPoint next = sLev.GetNearestSpecialRune(target);

		if (left > 0 && next.X != -1)
		{
			FlyTo(next);
		}
		else
		{
			animStage = 2;

			sLev.sphereBonusObjectsCount--;
			sLev.CheckForDropObjects();
		}
	}
}

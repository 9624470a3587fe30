using UnityEngine;
using F = s_Func;

/// <summary>
/// Projectile from a bought upgrade to its equipment piece, along a quadratic Bezier. While it
/// flies it counts in s_Shop.shopUpgradeImpulsesCount; on arrival the piece lights up and the
/// character shows the new level.
/// </summary>
public class s_Shop_UpgradeImpulse : MonoBehaviour
{
	// A - start, B - control point, C - target
	Vector3 A, B, C;

	s_Shop_Upgrade from;
	s_ShopEquipment target;

	float timeCounter;
	bool moving;

	/// <summary>
	/// The control point is the midpoint raised by iOffset.
	/// </summary>
	public void StartMoving(s_Shop_Upgrade iFrom, s_ShopEquipment iTarget, Vector3 iOffset)
	{
		from = iFrom;
		target = iTarget;
		A = transform.position;
		C = target.impulseTarget.position;
		B = (A + C) / 2f + iOffset;
		timeCounter = 0;
		moving = true;
		s_Shop.instance.shopUpgradeImpulsesCount++;
	}

	void Update()
	{
		if (moving)
		{
			// A flight lasts 1 / shopUpgradeImpulseSpeed seconds.
			timeCounter += Time.deltaTime * s_Const.shopUpgradeImpulseSpeed;
			if (timeCounter >= 1)
			{
				moving = false;
				transform.position = C;
				target.ShowLight();
				from.UpdateCharacter();
				s_Shop.instance.shopUpgradeImpulsesCount--;
				s_Tutorial.CheckForTutorialAction(TTutorialAction.BuyUpgrade);
				Destroy(gameObject);
			}
			else
			{
				transform.position = F.AS_BezierCurve(A, B, C, timeCounter);
			}
		}
	}
}

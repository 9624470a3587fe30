using UnityEngine;

/// <summary>
/// Projectile from a bought upgrade to its equipment piece.
/// </summary>
public class s_Shop_UpgradeImpulse : MonoBehaviour
{
	public void StartMoving(s_Shop_Upgrade iFrom, s_ShopEquipment iTarget, Vector3 iOffset)
	{
		throw new System.NotImplementedException();
	}
}

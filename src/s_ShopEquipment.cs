using UnityEngine;

/// <summary>
/// An equipment piece on the shop character.
/// </summary>
public class s_ShopEquipment : MonoBehaviour
{
	public Transform impulseTarget;

	public void HideLight()
	{
		throw new System.NotImplementedException();
	}
}

using UnityEngine;

/// <summary>
/// Prefabs of the Shop scene.
/// </summary>
public class s_ShopPrefabs : MonoBehaviour
{
	public static s_ShopPrefabs instance;

	public GameObject pShopUpgradeImpulse;

	void Awake()
	{
		instance = this;
	}
}

using UnityEngine;

/// <summary>
/// Switches the Shop scene between the shop and the world map.
/// </summary>
public class s_ShopAndMap : MonoBehaviour
{
	public static s_ShopAndMap instance;

	public s_LevelPanel sLevPanel;

	void Awake()
	{
		instance = this;
	}

	public void DoOpen()
	{
		throw new System.NotImplementedException();
	}
}

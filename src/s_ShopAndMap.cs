using System.Collections;
using UnityEngine;

/// <summary>
/// Switches the Shop scene between the shop and the world map.
/// </summary>
public class s_ShopAndMap : MonoBehaviour
{
	public static s_ShopAndMap instance;

	public s_LevelPanel sLevPanel;

	public GameObject shopObj;
	public s_Map sMap;
	public s_MapPreview sMapPreview;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		sMapPreview.InitializeMap();
	}

	/// <summary>
	/// The shop's Play button: while the coins can still buy an upgrade, the CoinsLeft message asks
	/// first (its Yes calls DoOpen).
	/// </summary>
	public void Play()
	{
		if (s_Shop.instance.CanIncreaseCount() > 0)
		{
			s_Message.Show(TMessageName.CoinsLeft);
		}
		else
		{
			DoOpen();
		}
	}

	public void DoOpen()
	{
		StartCoroutine(OpenMap());
	}

	/// <summary>
	/// Waits for the upgrade impulses still flying to the character, then hides the shop and shows
	/// the map: level states, the newly opened pack, the player marker.
	/// </summary>
	IEnumerator OpenMap()
	{
		while (s_Shop.instance.shopUpgradeImpulsesCount > 0)
		{
			yield return null;
		}
		shopObj.SetActive(false);
		sMap.gameObject.SetActive(true);
		sMap.InitializeMap();
		sMap.UnblockLevels();
		sMap.InitializePlayer();
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_map_open);
		s_Tutorial.CheckForTutorialAction(TTutorialAction.MapOpen);
	}

	/// <summary>
	/// The map's Back button and Esc: back to the shop, whose map preview shows the opened levels.
	/// </summary>
	public void Back()
	{
		sMap.gameObject.SetActive(false);
		shopObj.SetActive(true);
		sMapPreview.InitializeMap();
	}
}

using UnityEngine;

/// <summary>
/// Input on the world map: the map's buttons, hover and click on the levels and Esc back to the
/// shop; while the level panel is open, its buttons and Esc to close it.
/// </summary>
public class s_Input_Map : MonoBehaviour
{
	public static s_Input_Map instance;

	// mouse position in world units
	public Vector2 mPos;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (s_Common.CheckMouseBlock(TCheckMouseBlock.Map))
		{
			if (Input.GetButtonDown("Cancel"))
			{
				s_ShopAndMap.instance.Back();
				return;
			}
			if (!s_Button.UpdateCursor(mPos, gameObject))
			{
				UpdateLevels();
			}
		}
		else if (s_Common.isLevelPanelNow && !s_Common.isFadeNow && !s_Common.isMessageNow)
		{
			s_LevelPanel panel = s_ShopAndMap.instance.sLevPanel;
			if (Input.GetButtonDown("Cancel"))
			{
				panel.Close();
				return;
			}
			s_Button.UpdateCursor(mPos, panel.gameObject);
		}

		if (Input.GetButtonDown("Fire1"))
		{
			s_Tutorial.CheckForTutorialAction(TTutorialAction.Click);
		}
	}

	/// <summary>
	/// The level under the cursor shows its label; a click opens the level panel of an open level
	/// (status 1 or more) if the tutorial allows it.
	/// </summary>
	void UpdateLevels()
	{
		foreach (RaycastHit2D hit in Physics2D.RaycastAll(mPos, Vector2.zero))
		{
			s_MapLevel mapLevel = hit.transform.GetComponent<s_MapLevel>();
			if (mapLevel != null)
			{
				mapLevel.OnOver();
				if (Input.GetButtonDown("Fire1") && mapLevel.Status >= 1)
				{
					if (s_Tutorial.CheckForTutorialAction(TTutorialAction.MapClick, mapLevel))
					{
						mapLevel.OnClick();
					}
				}
				break;
			}
		}
	}
}

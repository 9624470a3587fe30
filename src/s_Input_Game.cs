using UnityEngine;

/// <summary>
/// Input in the game scene: the cursor (light and shadows), the HUD buttons, Esc for the pause
/// menu, and the piece under the cursor, which selects and swaps itself (s_LevelObject.OnOver).
/// While the results are shown only their buttons take clicks.
/// </summary>
public class s_Input_Game : MonoBehaviour
{
	public static s_Input_Game instance;

	// mouse position in world units
	public Vector2 mPos;
	// held since a press
	public bool buttonPressed;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if (Input.GetMouseButtonUp((int)TMouseButtons.Left))
		{
			buttonPressed = false;
		}
		if (s_Common.isResultsNow)
		{
			if (!s_Common.isFadeNow && !s_Common.isMessageNow)
			{
				s_Button.UpdateCursor(Camera.main.ScreenToWorldPoint(Input.mousePosition), s_Results.instance.gameObject);
			}
			return;
		}
		if (!s_Common.CheckMouseBlock(TCheckMouseBlock.Game))
		{
			return;
		}

		mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		s_Level.instance.CalculateShadows(mPos);

		if (Input.GetButtonDown("Cancel"))
		{
			s_Panel.instance.Pause();
			return;
		}
		if (Input.GetButtonDown("Fire1"))
		{
			buttonPressed = true;
		}

		if (!s_Button.UpdateCursor(mPos, null))
		{
			foreach (RaycastHit2D hit in Physics2D.RaycastAll(mPos, Vector2.zero))
			{
				s_LevelObject obj = hit.transform != null ? hit.transform.GetComponent<s_LevelObject>() : null;
				if (obj != null && obj.Avaliable())
				{
					if (!s_Common.editorMode)
					{
						obj.OnOver();
					}
					else if (Input.GetButtonDown("Fire1") && s_Editor.instance != null)
					{
						s_Editor.instance.AssignSelectedObject(obj.gameObject);
					}
					break;
				}
			}
		}

		if (Input.GetButtonDown("Fire1"))
		{
			s_Tutorial.CheckForTutorialAction(TTutorialAction.Click);
		}
	}
}

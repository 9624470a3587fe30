using UnityEngine;

/// <summary>
/// The light at the cursor in the game scene. Disabled while a panel is open, so it stays where
/// it was.
/// </summary>
public class s_CursorLight : MonoBehaviour
{
	public static s_CursorLight instance;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		Vector2 p = s_Input_Game.instance.mPos;
		transform.position = new Vector3(p.x, p.y, transform.position.z);
	}
}

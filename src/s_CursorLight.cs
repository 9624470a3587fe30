using UnityEngine;

/// <summary>
/// The light at the cursor in the game scene.
/// </summary>
public class s_CursorLight : MonoBehaviour
{
	public static s_CursorLight instance;

	void Awake()
	{
		instance = this;
	}
}

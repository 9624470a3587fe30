using UnityEngine;

/// <summary>
/// Input on the world map.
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
}

using UnityEngine;

/// <summary>
/// Input in the game scene.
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
}

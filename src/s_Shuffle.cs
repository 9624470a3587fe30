using UnityEngine;

/// <summary>
/// Animated shuffle from the HUD button.
/// </summary>
public class s_Shuffle : MonoBehaviour
{
	public static s_Shuffle instance;

	void Awake()
	{
		instance = this;
	}

	public void DoShuffle()
	{
		throw new System.NotImplementedException();
	}
}

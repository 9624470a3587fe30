using UnityEngine;

/// <summary>
/// A collected special rune flying to the runes place.
/// </summary>
public class s_FlyingSpecialRune : MonoBehaviour
{
	public void StartFlying(s_LevelObject iRune)
	{
		throw new System.NotImplementedException();
	}
}

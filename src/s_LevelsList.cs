using UnityEngine;

/// <summary>
/// Level chooser of a Location_N scene; loadLevel is the local level index (0..11) set before
/// that scene is loaded.
/// </summary>
public class s_LevelsList : MonoBehaviour
{
	public static int loadLevel;
}

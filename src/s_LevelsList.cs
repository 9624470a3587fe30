using UnityEngine;

/// <summary>
/// Level chooser of a Location_N scene; loadLevel is the local level index (0..11) set before
/// that scene is loaded.
/// </summary>
public class s_LevelsList : MonoBehaviour
{
	public static int loadLevel;

	// the location's levels, all inactive in the scene
	public GameObject[] levels;

	/// <summary>
	/// Shows the chosen level only, before any level object starts.
	/// </summary>
	void Awake()
	{
		for (int i = 0; i < levels.Length; i++)
		{
			levels[i].SetActive(i == loadLevel);
		}
	}
}

using UnityEngine;

/// <summary>
/// The location index (the N of the Location_N scene), read by the level goals popup.
/// </summary>
public class s_Location : MonoBehaviour
{
	public static s_Location instance;

	public int location;

	void Awake()
	{
		instance = this;
	}
}

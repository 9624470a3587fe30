using UnityEngine;

/// <summary>
/// The platforms of bonus task 3, indexed [x, y].
/// </summary>
public class s_Platforms : MonoBehaviour
{
	public static s_Platforms instance;

	public s_Platform[,] Platforms;

	void Awake()
	{
		instance = this;
	}

	public static bool PlatformInThisCoord(int iX, int iY)
	{
		throw new System.NotImplementedException();
	}

	public void AttackPlatform(int iX, int iY)
	{
		throw new System.NotImplementedException();
	}
}

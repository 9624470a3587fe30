using UnityEngine;

/// <summary>
/// Match finding, move search and hints.
/// </summary>
public class s_Algorithms : MonoBehaviour
{
	public static s_Algorithms instance;

	void Awake()
	{
		instance = this;
	}

	public bool AtLeastOneMove()
	{
		throw new System.NotImplementedException();
	}

	public TMove GetRandomMove()
	{
		throw new System.NotImplementedException();
	}

	public void MatchObjects()
	{
		throw new System.NotImplementedException();
	}

	public bool CompareObject(s_LevelObject iObj, int iColor)
	{
		throw new System.NotImplementedException();
	}
}

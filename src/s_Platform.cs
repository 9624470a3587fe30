using UnityEngine;

/// <summary>
/// One platform.
/// </summary>
public class s_Platform : MonoBehaviour
{
	public int defence;

	public void AssignDefence(int iDefence)
	{
		throw new System.NotImplementedException();
	}
}

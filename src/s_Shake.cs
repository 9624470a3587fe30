using UnityEngine;

/// <summary>
/// Screen shake.
/// </summary>
public class s_Shake : MonoBehaviour
{
	public void DoShake(float iP1, float iP2, float iP3, float iP4, float iP5)
	{
		throw new System.NotImplementedException();
	}
}

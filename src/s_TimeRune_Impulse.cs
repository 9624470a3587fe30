using UnityEngine;

/// <summary>
/// Extra time flying from a killed time rune to the watches along a Bezier p0, p1, p2.
/// </summary>
public class s_TimeRune_Impulse : MonoBehaviour
{
	public void StartMoving(Vector3 iP0, Vector3 iP1, Vector3 iP2, int iKind)
	{
		throw new System.NotImplementedException();
	}
}

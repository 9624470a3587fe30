using UnityEngine;

/// <summary>
/// Orb bonus 2: a score projectile.
/// </summary>
public class s_ScoreImpulse : MonoBehaviour
{
	public void StartMoving(Vector3 iFrom, Vector3 iTo, Vector3 iScoreFrom, float iDelay)
	{
		throw new System.NotImplementedException();
	}
}

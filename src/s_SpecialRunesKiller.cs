using UnityEngine;

/// <summary>
/// Orb bonus 1: kills special runes, starting at the given cell.
/// </summary>
public class s_SpecialRunesKiller : MonoBehaviour
{
	public void StartMoving(TPoint iFirstTarget)
	{
		throw new System.NotImplementedException();
	}
}

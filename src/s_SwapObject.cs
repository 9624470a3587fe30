using UnityEngine;

/// <summary>
/// Pooled copy that animates one side of a swap.
/// </summary>
public class s_SwapObject : s_Object
{
	public void StartSwap(s_LevelObject iTarget, bool iBackSwap)
	{
		throw new System.NotImplementedException();
	}

	public void StartSwap(s_LevelObject iTarget, s_SwapObject iPartner, bool iBackSwap)
	{
		throw new System.NotImplementedException();
	}
}

using UnityEngine;

/// <summary>
/// Pooled copy that falls into a cell.
/// </summary>
public class s_DropObject : s_Object
{
	public void StartDrop(s_LevelObject iTarget)
	{
		throw new System.NotImplementedException();
	}
}

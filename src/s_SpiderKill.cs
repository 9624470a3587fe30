using UnityEngine;

/// <summary>
/// Death animation of a spider.
/// </summary>
public class s_SpiderKill : s_Object
{
	public void StartKillAnimation()
	{
		throw new System.NotImplementedException();
	}
}

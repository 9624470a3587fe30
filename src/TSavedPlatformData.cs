/*
 * Serializable board cell and defence value for one platform, stored in the
 * s_LevelOptions.savedPlatforms list.
 */
using UnityEngine;

[System.Serializable]
public struct TSavedPlatformData
{
	public int X;
	public int Y;
	public int Defence;

	public TSavedPlatformData(int iX, int iY, int iDefence)
	{
		X = iX;
		Y = iY;
		Defence = iDefence;
	}
}

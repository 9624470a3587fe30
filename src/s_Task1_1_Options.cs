using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings of bonus task 1, beside s_LevelOptions: the cells that hide a segment.
/// </summary>
public class s_Task1_1_Options : MonoBehaviour
{
	public List<TPoint> segments = new List<TPoint>();
}

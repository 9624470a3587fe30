/// <summary>
/// A track bar knob's travel along its axis, in local units.
/// </summary>
[System.Serializable]
public struct TRange
{
	public float Min;
	public float Max;

	public TRange(float iMin, float iMax)
	{
		Min = iMin;
		Max = iMax;
	}
}

/// <summary>
/// Float pair: a random range A..B, or the roll range [A, B) built by s_Func.AddIntervalF.
/// </summary>
[System.Serializable]
public struct TLineF
{
	public float A;
	public float B;

	public TLineF(float iA, float iB)
	{
		A = iA;
		B = iB;
	}
}

/// <summary>
/// Integer pair; s_Level.GetRandomColor uses it as the range [A, B).
/// </summary>
public struct TLine
{
	public int A;
	public int B;

	public TLine(int iA, int iB)
	{
		A = iA;
		B = iB;
	}
}

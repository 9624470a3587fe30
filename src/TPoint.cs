/// <summary>
/// A board cell: X is the column, Y the row (row 0 is the top). Compared by value; (-1,-1) means
/// none.
/// </summary>
[System.Serializable]
public class TPoint
{
	public int X;
	public int Y;

	public TPoint(int iX, int iY)
	{
		X = iX;
		Y = iY;
	}

	public static TPoint top() { return new TPoint(0, -1); }
	public static TPoint right() { return new TPoint(1, 0); }
	public static TPoint down() { return new TPoint(0, 1); }
	public static TPoint left() { return new TPoint(-1, 0); }

	public static TPoint operator +(TPoint a, TPoint b)
	{
		return new TPoint(a.X + b.X, a.Y + b.Y);
	}

	public static TPoint operator *(TPoint a, int k)
	{
		return new TPoint(a.X * k, a.Y * k);
	}

	public static bool operator ==(TPoint a, TPoint b)
	{
		if (ReferenceEquals(a, b)) return true;
		if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
		return a.X == b.X && a.Y == b.Y;
	}

	public static bool operator !=(TPoint a, TPoint b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		return this == (obj as TPoint);
	}

	public override int GetHashCode()
	{
		return X * 397 ^ Y;
	}
}

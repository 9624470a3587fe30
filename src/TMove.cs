/// <summary>
/// A swap of two adjacent cells. The default value (null points) means no move.
/// </summary>
public struct TMove
{
	public TPoint point0;
	public TPoint point1;
}

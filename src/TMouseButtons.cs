/// <summary>
/// Mouse button numbers for Input.GetMouseButton*.
/// </summary>
public enum TMouseButtons
{
	Left,
	Right,
	Middle
}

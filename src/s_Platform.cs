using UnityEngine;

/// <summary>
/// One platform under a board cell; its art shows the defence it has left.
/// </summary>
public class s_Platform : MonoBehaviour
{
	public int defence;

	public SpriteRenderer sprRend;

	// art for defence 1, 2, ...
	public Sprite[] sprites;

	public void AssignDefence(int iDefence)
	{
		defence = iDefence;

		if (defence > 0)
		{
			sprRend.sprite = sprites[defence - 1];
		}
	}
}

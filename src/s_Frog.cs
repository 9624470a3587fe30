using UnityEngine;

/// <summary>
/// The frog that eats spiders (bonus task 0).
/// </summary>
public class s_Frog : MonoBehaviour
{
	public static s_Frog instance;

	// The row the frog reaches, the bottom row of the 8x8 board; no spider is made at or below it.
	public static int row = 7;

	public Animation anim;

	void Awake()
	{
		instance = this;
	}

	public void PickSpider(int iX)
	{
		throw new System.NotImplementedException();
	}
}

using UnityEngine;

/// <summary>
/// Bonus task 4 (the ice golem).
/// </summary>
public class s_Task1_4 : MonoBehaviour
{
	public static s_Task1_4 instance;

	void Awake()
	{
		instance = this;
	}
}

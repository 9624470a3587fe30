using UnityEngine;

/// <summary>
/// Bonus task 1.
/// </summary>
public class s_Task1_1 : MonoBehaviour
{
	public static s_Task1_1 instance;

	void Awake()
	{
		instance = this;
	}

	public void Initialize()
	{
		throw new System.NotImplementedException();
	}
}

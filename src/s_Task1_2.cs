using UnityEngine;

/// <summary>
/// Bonus task 2.
/// </summary>
public class s_Task1_2 : MonoBehaviour
{
	public static s_Task1_2 instance;

	void Awake()
	{
		instance = this;
	}

	public void UpdateProgress()
	{
		throw new System.NotImplementedException();
	}
}

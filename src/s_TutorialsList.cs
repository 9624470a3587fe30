/*
 * Opens a shop tutorial by index for s_Tutorial.CheckForTutorial, ignoring indexes past the array
 * and empty slots.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;


public class s_TutorialsList:MonoBehaviour
{
	
	public static s_TutorialsList instance;
	
	public s_Tutorial[] tutorials;
	
	private void Start()
	{
		instance = this;
	}
	
	public void Load(int iIndex)
	{
		if (iIndex < tutorials.Length)
		{
			if (tutorials[iIndex] != null)
			{
				tutorials[iIndex].Open();
			}
		}
	}
	
}

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The script of the "ChangeResolution" scene: applies the saved screen mode, then loads the splash scene.
/// </summary>
public class s_ChangeResolution : MonoBehaviour
{
	void Start()
	{
		s_Common.ChangeFullScreen(s_SaveData.fullscreen);
		SceneManager.LoadScene("Splash");
	}
}

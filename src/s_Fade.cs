using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Full-screen fade. Animation events call OnShow and OnHide when a fade finishes.
/// </summary>
public class s_Fade : MonoBehaviour
{
	public static s_Fade instance;

	//сцена, на которую будет осуществлен переход
	private static string newScene = string.Empty;

	//рект на котором отрисовывается эффект затухания
	public GameObject fadeRect;

	public Animator anim;

	//перед тем как спрятать экран, в него надо загрузить новую сцену
	//потом сразу после загрузки можно отобразить её(скрыв при этом фейд рект)
	//и чтобы после загрузки сцены не была показана рамка загрузки, надо вызвать FadeIn
	//чтобы после загрузки сцены сразу возникло плавное затухание
	//для этого мы и храним эту переменную, чтобы потом в загрузке сцены сразу показать эту сцену за фейд ректом
	private bool fadeInAfterLoading;
	
	//change the scene (load it under loader and background)
	public static void ChangeScene(string iNewScene, string iSpeed, bool iFadeInAfterLoading)
    {
		//scene to load
		newScene = iNewScene;

		//fade all, and start loading
		s_Common.instance.sFade.FadeOut(iSpeed);
		// Set after the fade starts. This is fine because OnHide reads it only when the animation
		// event fires later.
		s_Common.instance.sFade.fadeInAfterLoading = iFadeInAfterLoading;
	}

	//FadeIn
    public void FadeIn(string iSpeed)
    {
        s_Common.isFadeNow = true;
        anim.Play("Fade_in_" + iSpeed);
    }

	//FadeOut
	public void FadeOut(string iSpeed)
	{
		s_Common.isFadeNow = true;
		anim.Play("Fade_out_" + iSpeed);
	}

	public void OnShow()
	{
		newScene = string.Empty;
		s_Common.isFadeNow = false;
	}

	/// <summary>
	/// End of fade-out. If a scene is pending, the loading scene takes over. Time scale is restored
	/// in case the pause menu had set it to 0.
	/// </summary>
	public void OnHide()
	{
		if (newScene != string.Empty)
		{
			s_Loading.ChangeScene(newScene);
		}
		else
		{
			s_Common.isFadeNow = false;
		}

		if (!fadeInAfterLoading)
		{
			s_Common.isFadeNow = false;
		}
		Time.timeScale = 1;
	}
}

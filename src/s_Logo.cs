/*
 * Plays one splash logo and lets clicks skip ahead: stage 0 or 1 jumps to the middle clip, stage 2
 * to the fade-out, and stage 3 goes straight to s_SplashScreen.Next, which FinishEvent also calls.
 */
using UnityEngine;

public class s_Logo : MonoBehaviour
{
	public Animation anim;

	/// <summary>
	/// Текущая стадия проигрывания анимации (для анимации)
	/// </summary>
	private int animStage = 0;

	/// <summary>
	/// Запуск анимации логотипа
	/// </summary>
	public void StartAnim()
	{
		// animStage is not reset here, so each logo begins with whatever stage the previous one
		// left.
		anim.Play("logo");
	}

    #region EVENTS
    public void StartEvent()
    {
        animStage = 1;
    }

    public void MiddleEvent()
    {
        animStage = 2;
    }

	public void StartFadeOutEvent()
	{
		animStage = 3;
	}

	public void FinishEvent()
	{
		animStage = 0;
		anim.Stop();
		s_SplashScreen.instance.Next();
    }
    #endregion

    private void Update()
	{
		if (Input.GetButtonDown("Fire1"))
		{
			OnClick();
		}
    }

	void OnClick()
    {
		switch(animStage)
        {
			case 0:
			case 1:
				anim.Stop();
				anim.Play("logo_middle");
				break;
			case 2:
				anim.Stop();
				anim.Play("logo_fadeout");
				break;
			case 3:
				anim.Stop();
				s_SplashScreen.instance.Next();
				break;
        }
    }

}

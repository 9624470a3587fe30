/*
 * Plays the intro background animations. Dialog_0 and Dialog_1 set s_Intro's stage to 2 or 4 and
 * show the continue prompt, so the next click moves the story on.
 */
using UnityEngine;

public class s_IntroBackground : MonoBehaviour
{
	public static s_IntroBackground instance;

	public Animation anim;

	public GameObject continueClickObj;

	// Start is called before the first frame update
	void Start()
	{
		instance = this;
	}

	public void PlayCross(string iAnim)
	{
		anim.CrossFade(iAnim, 0.7f);
	}

	void Dialog_0()
	{
		if(s_Intro.instance != null)
        {
			s_Intro.instance.animStage = 2;
		}
		continueClickObj.SetActive(true);
	}

	void Dialog_1()
	{
		if (s_Intro.instance != null)
		{
			s_Intro.instance.animStage = 4;
		}
		continueClickObj.SetActive(true);
	}
}

/*
 * Plays the studio logo animation after applying the saved music and effect volumes, and can first
 * load its sound effect from a file beside the game data. StartAnim, called by s_SplashScreen,
 * sets animStage to 1. The public stage setters move it to 2, 3 and 4, and FinishEvent resets it
 * to 0 and loads MainMenu. A click in stage 2 or 3 stops the sound and jumps ahead to a later
 * clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class s_CYDATEC_Logo : MonoBehaviour
{
	/// <summary>
	/// Текущая стадия проигрывания анимации (для анимации)
	/// </summary>
	private int animStage = 0;

	private bool doStartAnim = true;

	public AudioMixer mixer;
	public AudioSource sfx;
	public Animation anim;

	private void Awake()
	{
		mixer.SetFloat("musicVolume", s_Common.GetMusicVolume());
		mixer.SetFloat("sfxVolume", s_Common.GetSfxVolume());

		if (s_Common.loadSoundDataFromExternalFiles)
		{
			StartCoroutine(LoadSoundDataFromFiles());
			// Holds the animation back until the clip has loaded; the coroutine then sets the flag
			// and calls StartAnim itself.
			doStartAnim = false;
        }
        else
        {
			doStartAnim = true;
        }
	}

	/// <summary>
	/// проиграть системный звук
	/// </summary>
	public void PlaySoundEvent()
    {
		sfx.Play();
	}

	/// <summary>
	/// Запуск анимации
	/// </summary>
	public void StartAnim()
	{		
		animStage = 1;
		if (doStartAnim)
		{
			anim.Play("cydatec_logo_0");
		}  
	}

	public void CanSkipEvent()
    {
		animStage = 2;
    }

	public void MiddleEvent()
	{
		animStage = 3;
	}

	public void PreFinishEvent()
	{
		animStage = 4;
	}

	public void FinishEvent()
	{
		animStage = 0;
		s_Loading.ChangeScene("MainMenu");
	}

	private void Update()
	{
		if (Input.GetButtonDown("Fire1"))
		{
			OnClick();
		}
	}

	void OnClick()
	{
		if(animStage == 2)
        {
			anim.Stop();
			sfx.Stop();
			anim.Play("cydatec_logo_middle");
        }
        else if(animStage == 3)
        {
			anim.Stop();
			sfx.Stop();
			anim.Play("cydatec_logo_prefinish");
		}
	}

	IEnumerator LoadSoundDataFromFiles()
	{
		string path = Application.dataPath + "/..//Sound And Music";
		WWW www = new WWW("file:///" + path + "/Sfx/cydatec.ogg");
		yield return www;
		sfx.clip = www.GetAudioClip();
		doStartAnim = true;
		StartAnim();
	}
}

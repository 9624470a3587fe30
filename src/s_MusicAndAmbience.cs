/*
 * Keeps music and ambience alive across scene loads and ramps both volumes together. Awake
 * registers the singleton and starts the volume at 0 in the fade-in state. Update raises the
 * volume at audioFadeInSpeed until it reaches 1, then idles. After FadeOut, Update lowers it at
 * audioFadeOutSpeed, and once it drops below 0 the object destroys itself without applying that
 * last value. SetMusicLowPass switches both filters together.
 */
using UnityEngine;

public class s_MusicAndAmbience : MonoBehaviour {

    public static s_MusicAndAmbience instance;

    public AudioSource music;
    public AudioSource ambience;

    public AudioLowPassFilter lowPassMusic;
    public AudioLowPassFilter lowPassAmbience;

    private float volumeCounter;
    [HideInInspector] public TFadeAudioType fadeType = TFadeAudioType.FadeIn;

    // Awake is called when the script instance is being loaded
    void Awake () {
        instance = this;
        DontDestroyOnLoad(this.gameObject);

        volumeCounter = 0;
    }

    public void FadeOut()
    {
        fadeType = TFadeAudioType.FadeOut;
    }

    public void SetMusicLowPass(bool value)
    {
        lowPassMusic.enabled = value;
        lowPassAmbience.enabled = value;
    }

    // Update is called once per frame
    void Update ()
    {	
        switch(fadeType)
        {
            case TFadeAudioType.FadeIn:

                volumeCounter += (Time.deltaTime * s_Const.audioFadeInSpeed);

                if(volumeCounter >= 1)
                {
                    volumeCounter = 1;
                    fadeType = TFadeAudioType.Idle;
                }

                music.volume = volumeCounter;
                ambience.volume = volumeCounter;

            break;

            case TFadeAudioType.FadeOut:

                volumeCounter -= (Time.deltaTime * s_Const.audioFadeOutSpeed);

                // The check is strictly below 0. A counter of exactly 0 sets both volumes to 0,
                // and Kill follows on a later frame.
                if(volumeCounter < 0)
                {
                    volumeCounter = 0;
                    Kill();
                }
                else
                {
                    music.volume = volumeCounter;
                    ambience.volume = volumeCounter;
                }

            break;
        }	
	}

    private void Kill()
    {
        Destroy(this.gameObject);
    }
}

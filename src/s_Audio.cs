/*
 * Holds a shared audio controller, reached through the static instance set by the first Awake,
 * that applies the saved music and sfx volumes to the mixer and wraps AudioSource playback in
 * variants that limit restarts, swap clips or pick a random clip. Pause and StopAllLoopedSounds
 * act on each AudioSource under the child named Sfx, and pausing also turns on the music low-pass
 * through s_MusicAndAmbience when one exists.
 */
using UnityEngine;
using UnityEngine.Audio;

public class s_Audio : MonoBehaviour
{
	public static s_Audio instance = null;  
	public TSfxNames sfx;
	public TClips clips;
	
	public AudioMixer mixer;

	void Awake()
	{
		if(instance == null)
			instance = this;
	}
	
	void Start ()
	{
		UpdateVolume();
	}
	
	public void UpdateVolume()
	{
		mixer.SetFloat( "musicVolume", s_Common.GetMusicVolume() );
		mixer.SetFloat( "sfxVolume", s_Common.GetSfxVolume() );
	}
	
	public void PlaySfx( AudioSource sound )
	{
		sound.Play();
	}

	public void PlaySfx( AudioSource sound, bool multiplyPlays )
	{
		if( multiplyPlays || !sound.isPlaying )
			sound.Play();
	}
	
	/// <summary>
	/// Restarts only if stopped or once playback has passed the given fraction: with playsOnlyAfter
	/// 0.5 and a 2 s clip at 1.2 s, progress is 0.6, so it restarts; a zero-length clip gives
	/// progress 0.
	/// </summary>
	public void PlaySfx( AudioSource sound, float playsOnlyAfter ) // 0 .. 1
	{
		if( !sound.isPlaying )
		{
			sound.Play();
			return;
		}

		float time = sound.time;
		float length = sound.clip.length;

		float progress = 0.0f;
		
		if( length > 0.0f )
			progress = time / length;

		if( progress >= playsOnlyAfter )
			sound.Play();
	}
	
	public void PlaySfx( AudioSource sound, AudioClip iClip )
	{
		sound.clip = iClip;
		sound.Play();
	}
	
	public void PlaySfx( AudioSource sound, AudioClip[] randomClip )
	{
		// Random.Range with ints excludes the upper bound, so any index from 0 to Length-1 can be
		// picked.
		sound.clip =  randomClip[ Random.Range( 0, randomClip.Length ) ];
		sound.Play();
	}
	
	public void StopSfx( AudioSource sound )
	{
		sound.Stop();
	}
	
	public void ChangePitch( AudioSource sound, float iPitch )
	{
		sound.pitch = iPitch;
	}

	public void Pause( bool iPause )
	{
		Transform sfxTr = transform.Find( "Sfx" );
		int childCount;
		if( iPause )
		{
			childCount = sfxTr.childCount;
			for( int c = 0; c < childCount; c++ )
				sfxTr.GetChild( c ).GetComponent< AudioSource > ().Pause();

			s_MusicAndAmbience musicAndAmbience = s_MusicAndAmbience.instance;
			
			if( musicAndAmbience != null )
				musicAndAmbience.SetMusicLowPass( true );
		}
		else
		{
			childCount = sfxTr.childCount;
			for( int c = 0; c < childCount; c++ )
				sfxTr.GetChild( c ).GetComponent< AudioSource > ().UnPause();
			
			s_MusicAndAmbience musicAndAmbience = s_MusicAndAmbience.instance;
			
			if( musicAndAmbience != null )
				musicAndAmbience.SetMusicLowPass( false );
		}
			
	}

	public void StopAllLoopedSounds()
	{
		Transform sfxTr = transform.Find( "Sfx" );

		int childCount = sfxTr.childCount;
		for( int c = 0; c < childCount; c++ )
		{
			AudioSource source = sfxTr.GetChild( c ).GetComponent< AudioSource >();

			if( source.loop )
				source.Stop();
		}
	}
}

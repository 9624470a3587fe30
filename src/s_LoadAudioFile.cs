/*
 * When external sound loading is on, reads one audio file from the Sound And Music folder beside
 * the data folder, with fileName appended directly to that path, and plays it on this object's
 * AudioSource in place of its built-in clip.
 */
using UnityEngine;
using System.Collections;

public class s_LoadAudioFile : MonoBehaviour
{
    public string fileName;

    AudioClip clip;
    AudioSource audio;

    void Awake()
    {
        if ( s_Common.loadSoundDataFromExternalFiles )
        {
            audio = GetComponent<AudioSource>();
            StartCoroutine(LoadSoundDataFromFile());
        }
    }    

    IEnumerator LoadSoundDataFromFile()
    {
        string path = Application.dataPath + "/..//Sound And Music";

        WWW www;

        www = new WWW("file:///" + path + fileName);

        yield return www;

        // A file that fails to load leaves the built-in clip.
        if (!string.IsNullOrEmpty(www.error))
            yield break;

		clip = www.GetAudioClip();

		audio.clip = clip;
		audio.Play();
    }
}

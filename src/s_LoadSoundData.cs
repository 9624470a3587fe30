/*
 * Acts as a loading step before the ChangeResolution scene: when external sound loading is off it
 * moves on at once, otherwise it reads Ogg files one at a time from the Sound And Music folder
 * beside the data folder and puts each result on the matching AudioSource or clip-array slot held
 * by s_Audio.instance. Requests run in sequence, each polled once per frame until done, and the
 * scene change comes after the last one, so the replaced clips are in place before the next scene
 * starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class s_LoadSoundData : MonoBehaviour
{
	/// <summary>
	/// Both branches end in loading ChangeResolution, either directly here or after the coroutine's
	/// last request.
	/// </summary>
	void Awake()
	{
		if( !s_Common.loadSoundDataFromExternalFiles )
			SceneManager.LoadScene( "ChangeResolution" ); 
		else
			StartCoroutine(LoadSoundDataFromFiles());
    }

    IEnumerator LoadSoundDataFromFiles()
    {
        string path = Application.dataPath + "/..//Sound And Music";

        // Yielding before the first request makes the coroutine resume on a later frame, after the
        // Awake calls of the objects loaded with this scene, so s_Audio.instance is read only once
        // those have run.
        yield return null;

        // One WWW variable is reused; each new request replaces the previous one only after that
        // one is done and its clip handed off.
        WWW www;

        www = new WWW("file:///" + path + "/Sfx/sfx_button_click.ogg");
        while (!www.isDone) yield return null;
		// Entries under sfx are AudioSources, so only their clip changes and the source's other
		// settings stay; entries under clips are plain AudioClip slots that are replaced directly.
		s_Audio.instance.sfx.sfx_button_click.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_button_over.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_button_over.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_shop_buyUpgrade.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_shop_buyUpgrade.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_map_open.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_map_open.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_startLevel.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_startLevel.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_results_open.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_results_open.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_results_coin.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_results_coin.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_results_score.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_results_score.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_message_open.ogg");
        while (!www.isDone) yield return null;
		s_Audio.instance.sfx.sfx_message_open.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_panel_open.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_panel_open.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_object_click.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_object_click.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_object_drop.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_object_drop.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_swap.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_swap.clip = www.GetAudioClip();

        // i and count are shared by the numbered-file loops below and reset before each one.
        int i;
        int count;

        // The array length set on s_Audio decides how many numbered files are read: a length of 3
        // reads _0, _1 and _2. Slots are replaced in place, so the length never changes; a file
        // that fails to load leaves its slot's built-in clip.
        count = s_Audio.instance.clips.clip_matchGeneral.Length;
        for (i = 0; i < count; ++i)
        {
            www = new WWW("file:///" + path + "/Sfx/sfx_match_general_" + i.ToString() + ".ogg");
            if (www != null)
            {
                while (!www.isDone) yield return null;
                if (string.IsNullOrEmpty(www.error))
                    s_Audio.instance.clips.clip_matchGeneral[i] = www.GetAudioClip();
            }
        }

        // Tone files follow the same numbering and error rule as the general match files: a length
        // of 2 reads sfx_match_tone_0 and sfx_match_tone_1.
        count = s_Audio.instance.clips.clip_matchTones.Length;
        for (i = 0; i < count; ++i)
        {
            www = new WWW("file:///" + path + "/Sfx/sfx_match_tone_" + i.ToString() + ".ogg");
            if (www != null)
            {
                while (!www.isDone) yield return null;
				if (string.IsNullOrEmpty(www.error))
					s_Audio.instance.clips.clip_matchTones[i] = www.GetAudioClip();
            }
        }

        // Single named files resume after the numbered loops; each is waited on the same way
        // before its clip is assigned.
        www = new WWW("file:///" + path + "/Sfx/sfx_match_rune.ogg");
        while (!www.isDone) yield return null;
		s_Audio.instance.sfx.sfx_matchRune.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_shuffle.ogg");
        while (!www.isDone) yield return null;
		s_Audio.instance.sfx.sfx_shuffle.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_lavaObject_destroy.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_lavaObject_destroy.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_rootedObject_destroy.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_rootedObject_destroy.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_spider_kill.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_spider_kill.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_spider_feed.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_spider_feed.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_platform_destroy.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_platform_destroy.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_segment_found.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_segment_found.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_freezedObject_destroy.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_freezedObject_destroy.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_freezedObject_freeze.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_freezedObject_freeze.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_comboComplete.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_comboComplete.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_levelComplete.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_levelComplete.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_lift_move.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_lift_move.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_medalComplete_0.ogg");
        while (!www.isDone) yield return null;
        // Only the file ending in _0 is read here, and its clip goes to the single medal-complete
        // source.
        s_Audio.instance.sfx.sfx_medalComplete.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_iceGolem_attackMagic.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_iceGolem_attackMagic.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_iceGolem_startFreezeing.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_iceGolem_startFreezeing.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_iceGolem_defeat.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_iceGolem_defeat.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_iceGolem_move.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_iceGolem_move.clip = www.GetAudioClip();



        // This array holds AudioSources, one per numbered file, so with a length of 4 the files _0
        // to _3 each go to the source at the same index, and the file count follows the length set
        // on s_Audio.
        count = s_Audio.instance.sfx.sfx_levelBonus_activate.Length;

        for (i = 0; i < count; ++i )
        {
            www = new WWW("file:///" + path + "/Sfx/sfx_levelBonus_activate_" + i.ToString() + ".ogg");
            if( www != null )
            {
                while (!www.isDone) yield return null;
                s_Audio.instance.sfx.sfx_levelBonus_activate[i].clip = www.GetAudioClip();
            }
        }

        // Sphere bonus sources are filled the same way, index by index up to the array length.
        count = s_Audio.instance.sfx.sfx_sphereBonus_activate.Length;

        for (i = 0; i < count; ++i)
        {
            www = new WWW("file:///" + path + "/Sfx/sfx_sphereBonus_activate_" + i.ToString() + ".ogg");
            if( www != null )
            {
                while (!www.isDone) yield return null;
                s_Audio.instance.sfx.sfx_sphereBonus_activate[i].clip = www.GetAudioClip();
            }
        }

        www = new WWW("file:///" + path + "/Sfx/sfx_asteroid_exp.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_asteroid_exp.clip = www.GetAudioClip();

        // Lightning target clips live in an AudioClip array on clips, so each numbered file
        // replaces slot i directly rather than a source's clip; a length of 0 skips the loop and
        // reads no file.
        count = s_Audio.instance.clips.clip_lightning_target.Length;

        for (i = 0; i < count; ++i)
        {
            www = new WWW("file:///" + path + "/Sfx/sfx_lightning_target_" + i.ToString() + ".ogg");
            if( www != null )
            {
                while (!www.isDone) yield return null;
                s_Audio.instance.clips.clip_lightning_target[i] = www.GetAudioClip();
            }
        }

        www = new WWW("file:///" + path + "/Sfx/sfx_specialRunesKiller_target.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_specialRunesKiller_target.clip = www.GetAudioClip();

        www = new WWW("file:///" + path + "/Sfx/sfx_paint_drop.ogg");
        while (!www.isDone) yield return null;
        s_Audio.instance.sfx.sfx_paint_drop.clip = www.GetAudioClip();

        // Reached only after every request above has finished, so the next scene starts with all
        // the loaded clips already assigned.
        SceneManager.LoadScene("ChangeResolution");
	}
}

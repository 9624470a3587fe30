using System;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>The start scenes (boot, ChangeResolution, Splash, Loading) and the objects every menu and game scene holds.</summary>
public static partial class Scenes
{
	static void CommonClips()
	{
		Clip("Fade_out_middle", 0.5f, (0.5f, "OnHide"));
		Clip("Fade_out_slow", 1f, (1f, "OnHide"));
		Clip("Fade_in_middle", 0.5f, (0.5f, "OnShow"));
		Clip("Fade_in_slow", 1f, (1f, "OnShow"));
		Clip("Fade_in_startlevel", 0.5f, (0.5f, "OnShow"));
		Clip("button_click_0", 0.2f);
		Clip("award_new", 3f, (3f, "FinishEvent"));
		Clip("levCompleteTxt_show_0", 1.5f, (1.5f, "StartIdleAnim"));
		Clip("levCompleteTxt_idle_0", 1f);
		Clip("levCompleteTxt_hide_0", 0.5f, (0.5f, "Hidden"));
	}

	/// <summary>The boot scene: s_LoadSoundData and the s_Audio that the sounds are loaded into, kept for the whole run.</summary>
	public static void Boot()
	{
		CommonClips();
		var audio = Audio();
		UnityEngine.Object.DontDestroyOnLoad(audio.gameObject);
		Obj<s_LoadSoundData>("LoadSoundData");
	}

	public static void ChangeResolution()
	{
		Camera();
		Obj<s_ChangeResolution>("ChangeResolution");
	}

	public static void Splash()
	{
		Clip("logo", 2.5f, (0f, "StartEvent"), (1f, "MiddleEvent"), (2f, "StartFadeOutEvent"), (2.5f, "FinishEvent"));
		Clip("logo_middle", 1.5f, (0f, "MiddleEvent"), (1f, "StartFadeOutEvent"), (1.5f, "FinishEvent"));
		Clip("logo_fadeout", 0.5f, (0f, "StartFadeOutEvent"), (0.5f, "FinishEvent"));
		Clip("cydatec_logo_0", 3.5f, (0f, "PlaySoundEvent"), (0.5f, "CanSkipEvent"), (2f, "MiddleEvent"), (3f, "PreFinishEvent"), (3.5f, "FinishEvent"));
		Clip("cydatec_logo_middle", 1.5f, (0f, "MiddleEvent"), (1f, "PreFinishEvent"), (1.5f, "FinishEvent"));
		Clip("cydatec_logo_prefinish", 0.5f, (0f, "PreFinishEvent"), (0.5f, "FinishEvent"));
		Camera();
		var splash = Obj<s_SplashScreen>("SplashScreen");
		var logo = Panel("Logo", splash.gameObject, false);
		splash.logoObj = logo;
		splash.logoSprRend = logo.AddComponent<SpriteRenderer>();
		splash.sLogo = logo.AddComponent<s_Logo>();
		splash.sLogo.anim = Animation(logo);
		var studio = Panel("StudioLogo", splash.gameObject, false);
		Sprite(studio, "studio_logo");
		splash.cydatecObj = studio;
		splash.sCydatec = studio.AddComponent<s_CYDATEC_Logo>();
		splash.sCydatec.mixer = new AudioMixer();
		splash.sCydatec.sfx = Sound(studio, "studio_logo_sound");
		splash.sCydatec.anim = Animation(studio);
	}

	public static void Loading()
	{
		Clip("loading_fadeIn", 0.5f, (0.5f, "FinishFadeIn"));
		Camera();
		var loading = Panel<s_Loading>("Loading");
		loading.enLogo = Obj("enLogo", loading.gameObject);
		loading.ruLogo = Obj("ruLogo", loading.gameObject);
		loading.deLogo = Obj("deLogo", loading.gameObject, active: false);
		foreach (var l in new[] { loading.enLogo, loading.ruLogo, loading.deLogo }) Sprite(l, l.name);
		loading.loadingTxt = Text("loadingTxt", loading.gameObject, 0, -3);
		loading.progressTxt = Text("progressTxt", loading.gameObject, 0, -3.6f);
		loading.progressTxt.color = new Color(1, 1, 1, 0);
		Animation(loading.gameObject).defaultClip = "loading_fadeIn";
	}

	/// <summary>The main camera: orthographic, 5.4 units half-height on a 1920 x 1080 screen.</summary>
	public static Camera Camera()
	{
		var cam = Obj<Camera>("Main Camera", null, 0, 0);
		cam.transform.localPosition = new Vector3(0, 0, -10);
		cam.gameObject.tag = "MainCamera";
		cam.orthographicSize = 5.4f;
		return cam;
	}

	static AudioSource Sound(GameObject go, string clip)
	{
		var s = go.AddComponent<AudioSource>();
		s.clip = EngineHost.Sound(clip, 1f);
		return s;
	}

	static AudioClip[] Sounds(string name, int count)
	{
		var a = new AudioClip[count];
		for (int i = 0; i < count; i++) a[i] = EngineHost.Sound(name + "_" + i, 1f);
		return a;
	}

	/// <summary>s_Audio with a child "Sfx" holding one AudioSource for each sound it plays.</summary>
	public static s_Audio Audio()
	{
		var audio = Obj<s_Audio>("Audio");
		audio.mixer = new AudioMixer();
		var sfxHolder = Obj("Sfx", audio.gameObject);
		object sfx = new TSfxNames();
		foreach (var f in typeof(TSfxNames).GetFields())
		{
			if (f.FieldType == typeof(AudioSource)) f.SetValue(sfx, Sound(Obj(f.Name, sfxHolder), f.Name));
			else
			{
				var arr = new AudioSource[f.Name == "sfx_levelBonus_activate" ? 4 : 6];
				for (int i = 0; i < arr.Length; i++) arr[i] = Sound(Obj(f.Name + "_" + i, sfxHolder), f.Name + "_" + i);
				f.SetValue(sfx, arr);
			}
		}
		audio.sfx = (TSfxNames)sfx;
		audio.clips.clip_matchGeneral = Sounds("match_general", 3);
		audio.clips.clip_matchTones = Sounds("match_tone", 7);
		audio.clips.clip_lightning_target = Sounds("lightning_target", 3);
		audio.clips.clip_task_panel = Sounds("task_panel", 3);
		audio.clips.clip_finishlevel = Sounds("finishlevel", 3);
		audio.clips.clip_popup = Sounds("popup", 2);
		audio.clips.clip_result_task = Sounds("result_task", 3);
		return audio;
	}

	/// <summary>The objects every menu and game scene holds: camera, s_Common with its fade, the common prefabs, audio, music, cursor and screen adaptation.</summary>
	public static GameObject Common(string scene)
	{
		CommonClips();
		Camera();
		var common = Obj<s_Common>("Common");
		var fade = Obj<s_Fade>("Fade", common.gameObject);
		fade.fadeRect = Obj("fadeRect", fade.gameObject);
		Sprite(fade.fadeRect, "fade");
		fade.anim = Animator(fade.gameObject);
		common.sFade = fade;
		var prefabs = Prefabs();
		CommonPrefabs(prefabs);
		Audio();
		var music = Obj<s_MusicAndAmbience>("MusicAndAmbience");
		music.music = Sound(Obj("Music", music.gameObject), "music_" + scene);
		music.ambience = Sound(Obj("Ambience", music.gameObject), "ambience_" + scene);
		music.lowPassMusic = music.music.gameObject.AddComponent<AudioLowPassFilter>();
		music.lowPassAmbience = music.ambience.gameObject.AddComponent<AudioLowPassFilter>();
		music.music.gameObject.AddComponent<s_LoadAudioFile>().fileName = "/Music/" + scene + ".ogg";
		music.ambience.gameObject.AddComponent<s_LoadAudioFile>().fileName = "/Ambience/" + scene + ".ogg";
		var cursor = Obj<s_Cursor>("Cursor");
		cursor.tr = cursor.transform;
		Sprite(cursor.gameObject, "cursor");
		var adapt = Obj<s_ScreenAdaptation>("ScreenAdaptation");
		adapt.verticalRect = Obj("verticalRect", adapt.gameObject);
		adapt.horizontalRect = Obj("horizontalRect", adapt.gameObject);
		return prefabs;
	}

	/// <summary>s_CommonPrefabs: the button template, the 15 messages, the new-award popup, the level-complete text and the hint tutorial.</summary>
	static s_CommonPrefabs CommonPrefabs(GameObject prefabs)
	{
		var cp = Obj<s_CommonPrefabs>("CommonPrefabs");
		var template = Button("ButtonTemplate", null, prefabs, 0, 0, null);
		cp.pButtonsDefault = new[] { template };
		var m = new TMessages();
		m.exitGame = Message(prefabs, "exitGame", true, s => s.ExitGame, s => s.Close, s => s.Close);
		m.exitToShop = Message(prefabs, "exitToShop", true, s => s.ExitToShop, s => s.Close, s => s.Close);
		m.replay = Message(prefabs, "replay", true, s => s.Replay, s => s.Close, s => s.Close);
		m.deleteProfile = Message(prefabs, "deleteProfile", true, s => s.DeleteProfile, s => s.Close, s => s.Close);
		m.coinsLeft = Message(prefabs, "coinsLeft", true, s => s.ContinueToMap, s => s.Close, s => s.Close);
		m.final0 = Message(prefabs, "final0", false, s => s.Final_0_Close, null, null);
		m.final1 = Message(prefabs, "final1", false, s => s.Final_1_Close, null, null);
		m.final2 = Message(prefabs, "final2", false, s => s.Final_2_Close, null, null);
		m.profilesCount = Message(prefabs, "profilesCount", false, s => s.Close, null, s => s.Close);
		m.profileName = Message(prefabs, "profileName", false, s => s.Close, null, s => s.Close);
		m.profileEmpty = Message(prefabs, "profileEmpty", false, s => s.Close, null, s => s.Close);
		m.noProfiles = Message(prefabs, "noProfiles", false, s => s.Close, null, s => s.Close);
		m.badProfile = Message(prefabs, "badProfile", false, s => s.Close, null, s => s.Close);
		m.profileNotFound = Message(prefabs, "profileNotFound", false, s => s.Close, null, s => s.Close);
		m.shaderNotSupported = Message(prefabs, "shaderNotSupported", false, s => s.Close, null, s => s.Close);
		cp.messages = m;
		cp.pNewAward = NewAward(prefabs);
		cp.pHintTutorial = HintTutorial(prefabs);
		cp.pLevelComplete = LevelComplete(prefabs);
		return cp;
	}

	/// <summary>The "level complete" text shown when a level's time is out (s_LevelComplete).</summary>
	static GameObject LevelComplete(GameObject prefabs)
	{
		var lc = Obj<s_LevelComplete>("LevelComplete", prefabs);
		Set(lc, "txt", Text("txt", lc.gameObject));
		Set(lc, "fx", Obj<ParticleSystem>("fx", lc.gameObject));
		Set(lc, "anim", Animation(lc.gameObject));
		lc.gameObject.AddComponent<HideAtClipEnd>();
		return lc.gameObject;
	}

	/// <summary>A message prefab: the paper scroll, its text and one or two buttons owned by the message.</summary>
	static GameObject Message(GameObject prefabs, string name, bool twoButtons, Func<s_Message, Action> yes, Func<s_Message, Action> no, Func<s_Message, Action> escape)
	{
		var msg = Obj<s_Message>(name, prefabs);
		var go = msg.gameObject;
		Panels.Add("Message");
		msg.tr = msg.transform;
		msg.txt = Text("txt", go, 0, 0.3f);
		msg.topTr = Obj("top", go).transform;
		msg.bottomTr = Obj("bottom", go).transform;
		msg.shadowRend = Sprite(Obj("shadow", go), "message_shadow");
		var paper = Obj<s_MessageScroll>("paper", go);
		Sprite(paper.gameObject, "message_paper");
		msg.paperScroll = paper;
		msg.button0 = Button(twoButtons ? "Yes" : "Continue", go, go, twoButtons ? -1.3f : 0, -1.2f, yes(msg));
		if (twoButtons) msg.button1 = Button("No", go, go, 1.3f, -1.2f, no(msg));
		// a message over a running tutorial (the pause menu's Replay or Exit) still takes its answer
		foreach (var b in new[] { msg.button0, msg.button1 }) if (b != null) b.ignoreTutorial = true;
		if (escape != null) msg.onEscape.AddListener(escape(msg));
		return go;
	}

	/// <summary>The new-award popup (s_awardNew): panel, the 11 award icons and three texts; its clip ends with FinishEvent.</summary>
	static GameObject NewAward(GameObject prefabs)
	{
		var award = Panel<s_awardNew>("NewAward", prefabs);
		var go = award.gameObject;
		award.startPos = new Vector3(0, 4, 0);
		award.panelRend = Sprite(go, "award_panel");
		award.pPanelSprites = new[] { Art("award_panel_0"), Art("award_panel_1"), Art("award_panel_2"), Art("award_panel_3") };
		award.iconsObjs = new GameObject[11];
		for (int i = 0; i < 11; i++) Sprite(award.iconsObjs[i] = Obj("icon_" + i, go), "award_icon_" + i);
		award.nameText = Text("name", go, 0, 0.3f);
		award.descriptionText = Text("description", go, 0, -0.1f);
		award.valueText = Text("value", go, 0, -0.5f);
		for (int i = 0; i < 4; i++) award.titleColors[i] = award.textColors[i] = new Color(1, 1, 1, 1);
		Animation(go).defaultClip = "award_new";
		return go;
	}
}

/// <summary>Stands in for what a hide clip (levCompleteTxt_hide_0) animates besides its events: at its end the object is gone from view.</summary>
public class HideAtClipEnd : MonoBehaviour
{
	void Hidden() => gameObject.SetActive(false);
}

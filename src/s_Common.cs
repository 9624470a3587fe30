using UnityEngine;

/// <summary>
/// Global settings and state flags; instance holds the shared fade.
/// </summary>
public class s_Common : MonoBehaviour
{
	public static s_Common instance;

	public s_Fade sFade;

	// settings (read at start, some before any scene object exists)
	public static bool editorMode = true; // s_Editor turns it off when the scene has no "Editor"
	public static bool cheats = false;
	public static bool forceLoadLastPlayer = false;
	public static bool forceOneInstance = true;
	public static bool loadLocalizationFromExternalFile = false;
	public static bool loadSoundDataFromExternalFiles = false;
	public static bool lowQuality = false;
	public static bool allRangeInputSymbols = false;
	public static string debugLanguage = string.Empty;
	public static string version = "1.0";

	// true while the named panel, animation or state is up
	public static bool isStartGameAnimNow, isShuffleNow, isFinishingLevel, isTutorialNow, isTutorialAnimNow,
		isResultsNow, isFadeNow, isLoadingScreen, isMessageNow, isIgmNow, isPopupNow, isOptionsNow, isNewGameNow,
		isCreditsNow, isAwardsNow, isNewAwardNow, isChooseProfileNow, isEnterNameNow, isLevelPanelNow, isMapAnimNow;
	public static bool cheatHardcoreOpened;
	public static bool forceDisplaceShaderOff;

	void Awake()
	{
		instance = this;
	}

	static int desktopWidth, desktopHeight;

	/// <summary>
	/// True when the panel iCtx may take input now: nothing modal (fade, loading, message, tutorial
	/// animation) is running and no panel above it is open.
	/// </summary>
	public static bool CheckMouseBlock(TCheckMouseBlock iCtx)
	{
		if (isFadeNow || isLoadingScreen || isMessageNow || isTutorialAnimNow) return false;
		switch (iCtx)
		{
			case TCheckMouseBlock.All:
				return !(isChooseProfileNow || isEnterNameNow || isOptionsNow || isNewGameNow || isCreditsNow || isAwardsNow
					|| isLevelPanelNow || isMapAnimNow || isIgmNow || isPopupNow || isResultsNow);
			case TCheckMouseBlock.Game:
				return !(isStartGameAnimNow || isIgmNow || isPopupNow || isResultsNow || isFinishingLevel || isShuffleNow);
			case TCheckMouseBlock.Map:
				return !(isLevelPanelNow || isMapAnimNow);
			case TCheckMouseBlock.ChooseProfile:
				return !isEnterNameNow;
			case TCheckMouseBlock.IGM:
				return !isOptionsNow;
		}
		return true;
	}

	/// <summary>
	/// Called on every scene change: clears the per-scene state flags. Settings, isFadeNow (s_Fade
	/// manages it) and isNewAwardNow (the award popup outlives the scene) stay.
	/// </summary>
	public static void ClearFlags()
	{
		isStartGameAnimNow = isShuffleNow = isFinishingLevel = isTutorialNow = isTutorialAnimNow = isResultsNow = false;
		isIgmNow = isPopupNow = isMessageNow = isOptionsNow = isNewGameNow = isCreditsNow = isAwardsNow = false;
		isChooseProfileNow = isEnterNameNow = isLevelPanelNow = isMapAnimNow = forceDisplaceShaderOff = false;
	}

	/// <summary>
	/// The 0..1 settings as mixer decibels: 1 is 0 dB, 0 the mixer's floor of -80 dB.
	/// </summary>
	public static float GetMusicVolume()
	{
		return ToDecibels(s_SaveData.music);
	}

	public static float GetSfxVolume()
	{
		return ToDecibels(s_SaveData.sfx);
	}

	static float ToDecibels(float iValue)
	{
		if (iValue <= 0.0001f) return -80f;
		return System.Math.Max(-80f, 20f * (float)System.Math.Log10(iValue));
	}

	public static void SaveDesktopResolution()
	{
		desktopWidth = Screen.currentResolution.width;
		desktopHeight = Screen.currentResolution.height;
	}

	/// <summary>
	/// Fullscreen at the desktop resolution, or a window.
	/// </summary>
	public static void ChangeFullScreen(bool iFullScreen)
	{
		if (iFullScreen) Screen.SetResolution(desktopWidth, desktopHeight, true);
		else Screen.fullScreen = false;
	}

	/// <summary>
	/// true: the game's own cursor (s_Cursor) instead of the system one.
	/// </summary>
	public static void ChangeCursor(bool iCustomCursor)
	{
		Cursor.visible = !iCustomCursor;
		if (s_Cursor.instance != null) s_Cursor.instance.SetVisible(iCustomCursor);
	}
}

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

	public static bool CheckMouseBlock(TCheckMouseBlock iCtx)
	{
		throw new System.NotImplementedException();
	}

	public static void ClearFlags()
	{
		throw new System.NotImplementedException();
	}

	public static float GetMusicVolume()
	{
		throw new System.NotImplementedException();
	}

	public static float GetSfxVolume()
	{
		throw new System.NotImplementedException();
	}

	public static void SaveDesktopResolution()
	{
		throw new System.NotImplementedException();
	}

	public static void ChangeFullScreen(bool iFullScreen)
	{
		throw new System.NotImplementedException();
	}

	public static void ChangeCursor(bool iCustomCursor)
	{
		throw new System.NotImplementedException();
	}
}

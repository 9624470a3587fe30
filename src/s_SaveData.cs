using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public struct TProfile
{
	public string file;
	public string name;

	public TProfile(string iFile, string iName)
    {
		file = iFile;
		name = iName;
	}
}

public class s_SaveData : MonoBehaviour
{
	/// <summary>
	/// Смена максимума сохранений может потребовать смены блока погрузки из файла
	/// </summary>
	public static int max = 15;
    public static List<TProfile> profiles = new List<TProfile>();

    public static string loadedVersion = string.Empty;
	public static bool fullscreen = true;
	public static bool cursor = false;
	public static float music = 1f;
	public static float sfx = 1f;

	public static string lastProfile = string.Empty;

	/// <summary>
	/// Сообщить об обновлении списка профилей
	/// Gather the profiles list (from real files)
	/// </summary>
	public static void LoadProfilesList()
	{
	    // The list is rebuilt from scratch on every call. Files that fail to deserialize are left
	    // out silently and are not deleted.
	    profiles.Clear();

		string path = GetCrossPlatformAppDataPath() + "/Saves";
		if (!System.IO.Directory.Exists(path))
		{
			System.IO.Directory.CreateDirectory(path);
		}

		DirectoryInfo dir = new DirectoryInfo(path);
		var files = dir.GetFiles("*.sav");
		foreach (FileInfo file in files)
		{
			SaveData data = LoadProfileData(file);
			if (data != null)
			{
				profiles.Add(new TProfile(file.FullName, data.playerName));
			}
		}
	}

	public static void LoadCommonData()
	{
		// Defaults when keys are missing: fullscreen on, custom cursor off, both volumes 0.9.
		loadedVersion = PlayerPrefs.GetString("version", string.Empty);
		fullscreen = Convert.ToBoolean(PlayerPrefs.GetInt("fullscreen", 1));
		cursor = Convert.ToBoolean(PlayerPrefs.GetInt("cursor", 0));
		music = PlayerPrefs.GetFloat("music", 0.9f);
		sfx = PlayerPrefs.GetFloat("sfx", 0.9f);

		lastProfile = PlayerPrefs.GetString("lastProfile", string.Empty);
	}

	public static void SaveCommonData()
	{
		// lastProfile is not written here; CreateNewProfile and SaveCurrentProfile store it.
		PlayerPrefs.SetString("version", s_Common.version);
		PlayerPrefs.SetInt("fullscreen", Convert.ToInt32(fullscreen));
		PlayerPrefs.SetInt("cursor", Convert.ToInt32(cursor));
		PlayerPrefs.SetFloat("music", music);
		PlayerPrefs.SetFloat("sfx", sfx);
	}

	#region Profile Save
	/// <summary>
	/// Создать профиль с новым именем
	/// </summary>
	/// <param name="iName"></param>
	public static void CreateNewPlayer(string iName)
    {
		CreateNewProfile(iName);
		LoadProfilesList();
		if (s_MainMenu.instance != null)
        {
			s_MainMenu.instance.sChoosePlayer.GenerateProfilesList();
        }
    }

	/// <summary>
	/// создание нового профиля и сохранение его
	/// </summary>
	/// <param name="iName"></param>
	public static void CreateNewProfile(string iName)
	{
		string path = GetCrossPlatformAppDataPath() + @"/Saves";
		if (!System.IO.Directory.Exists(path))
		{
			System.IO.Directory.CreateDirectory(path);
		}

		string dt = DateTime.Now.ToString("yyyy_MM_dd_h_mm_ss");
		string pattern = path + "/{0}_{1}.sav";
		string strPath = UpdatePath(pattern, dt);
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Open(strPath, FileMode.OpenOrCreate);
		// New must run before Serialize, so the file receives the fresh profile with fileName
		// already set to this path.
		s_Player.New(iName, strPath);
		lastProfile = strPath;
		PlayerPrefs.SetString("lastProfile", lastProfile);
		bf.Serialize(file, s_Player.saveData);
		file.Close();
	}

	/// <summary>
	/// сохранение текущего состояния профиля
	/// </summary>
	public static void SaveCurrentProfile()
	{
		string path = GetCrossPlatformAppDataPath() + @"/Saves";
		if (!System.IO.Directory.Exists(path))
		{
			System.IO.Directory.CreateDirectory(path);
		}

		//Если путь к файлу пуст, создадим его
		string fileName = s_Player.saveData.fileName;

		// A new timestamped path is used for this write only; saveData.fileName itself stays
		// empty.
		if(fileName == string.Empty)
		{
			string dt = DateTime.Now.ToString("yyyy_MM_dd_h_mm_ss");
			string pattern = path + "/{0}_{1}.sav";
			fileName = UpdatePath(pattern, dt);
		}

		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Open( fileName, FileMode.OpenOrCreate);
		lastProfile = fileName;
		PlayerPrefs.SetString("lastProfile", lastProfile);
		bf.Serialize(file, s_Player.saveData);
		file.Close();
	}

	/// <summary>
	/// Загрузка профиля из файла (по файлу)
	/// </summary>
	/// <param name="iFile"></param>
	/// <returns></returns>
	public static SaveData LoadProfileData(FileInfo iFile)
	{
		SaveData result = null;
		if (File.Exists(iFile.FullName))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(iFile.FullName, FileMode.Open);

			try
			{
				result = (SaveData)bf.Deserialize(file);
				// The stored name is overwritten with the actual path, so later saves go where the
				// file was read from.
				result.fileName = iFile.FullName;
			}
			catch (Exception)
			{
				result = null;
				Debug.Log("error loading '" + iFile.Name + "'");
			}
			// This overload shows no message and deletes nothing on failure.
			file.Close();
		}
		return result;
	}

	/// <summary>
	/// Загрузка профиля из файла (по пути)
	/// </summary>
	/// <param name="iFile"></param>
	/// <returns></returns>
	public static SaveData LoadProfileData(string iFile)
    {
		SaveData result = null;
		bool isError = false;
		if (File.Exists(iFile))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(iFile, FileMode.Open);
			try
			{
				result = (SaveData)bf.Deserialize(file);
				result.fileName = iFile;
			}
			catch (Exception)
			{
				result = null;
				Debug.Log("error loading '" + iFile + "'");
				isError = true;
				s_Message.Show(TMessageName.BadProfile);
			}
			file.Close();

			// The file is deleted only after Close, because the stream holds it open until then.
			if(isError)
            {
				DeleteFile(iFile);
            }
		}
		else
        {
			s_Message.Show(TMessageName.ProfileNotFound);
        }
		return result;
	}

	/// <summary>
	/// Загрузка профиля из списка профилей(по индексу)
	/// </summary>
	/// <param name="iIndex"></param>
	/// <returns></returns>
	public static SaveData LoadProfileData(int iIndex)
	{
		// A negative index gives null, and an index past the end of the list throws.
		if (iIndex >= 0) return LoadProfileData(profiles[iIndex].file);
		else return null;
	}
	#endregion

	/// <summary>
	/// Удаление файла из системы
	/// </summary>
	/// <param name="iPath"></param>
	public static void DeleteFile(string iPath)
	{
		if (File.Exists(iPath))
		{
			File.Delete(iPath);
		}
	}

	/// <summary>
	/// Создание шаблона имени нового файла
	/// </summary>
	/// <param name="iPath"></param>
	/// <param name="iName"></param>
	/// <returns></returns>
	private static string UpdatePath(string iPath, string iName)
    {
		int counter = 0;
		string result = string.Format(iPath, iName, counter);
		// This tries suffix 0, then 1, 2 and so on; for example, with _0 taken the result ends in
		// _1.
		while (File.Exists(result))
		{
			result = string.Format(iPath, iName, counter);
			counter++;
		}
		return result;
	}

	/// <summary>
	/// можно ли еще создать профиль >> (количество порфилей < количества сохранений)
	/// </summary>
	/// <returns></returns>
	public static bool CanCreateOneMoreProfile()
    {
		if (profiles.Count >= max) return false;
		return true;
	}

	public static string GetDefaultPlayerName()
	{
		int nextProfile = 0;
		string defaultPlayerName = s_TextData.player;
		string playerName = defaultPlayerName;
		// If the default name and that name followed by " 1" are both taken, the result ends in "
		// 2".
		while (SearchInProfileList(playerName))
		{
			nextProfile++;
			playerName = defaultPlayerName + ' ' + nextProfile;
		}
		return playerName;
	}

	/// <summary>
	/// Поиск имени игрока в структуре профилей
	/// </summary>
	/// <param name="value"></param>
	/// <returns></returns>
	public static bool SearchInProfileList(string value)
	{
		for (int count = profiles.Count, i = 0; i < count; i++)
		{
			if (profiles[i].name == value)
			{
				return true;
			}
		}
		return false;
	}

	public static string GetCrossPlatformAppDataPath()
	{
		return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + s_Const.appDataDir;
	}

	#region Scene Loader
	//Scripts Variable instances loading on begin
	[RuntimeInitializeOnLoadMethod]
	static void OnRuntimeMethodLoad()
	{
		// Settings load first because fullscreen and cursor are applied from them. The profile
		// list is read last.
		LoadCommonData();
		s_Common.SaveDesktopResolution();
		s_Common.ChangeFullScreen(fullscreen);
		s_Common.ChangeCursor(cursor);
		LoadProfilesList();
	}
	#endregion
}

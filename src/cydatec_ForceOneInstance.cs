/*
 * Lets one copy of the application run: the static field keeps an app-data file open, so a later
 * copy fails to open it and quits if s_Common.forceOneInstance is set.
 */
using UnityEngine;
using System.IO;
using System;

public class cydatec_ForceOneInstance : MonoBehaviour {
    private static FileStream forceInstanceFile = null;

    private static bool TryOpeningExclusiveFile()
    {
        bool returnvalue = true;
        string path = s_SaveData.GetCrossPlatformAppDataPath();

        if (!Directory.Exists(path))
            Directory.CreateDirectory(path);

        string forceInstanceFilePath = path + "/foi.dan";
        
        try
        {
            // File.Open with only a mode asks for read-write access and shares nothing, so it
            // throws while another process holds the file.
            forceInstanceFile = File.Open(forceInstanceFilePath, FileMode.OpenOrCreate);
        }
        catch(Exception)
        {
            returnvalue = false;
        }

        return returnvalue;
    }

    [RuntimeInitializeOnLoadMethod]
    private static void OnRuntimeMethodLoad()
    {
        if (!TryOpeningExclusiveFile() && s_Common.forceOneInstance)
        {
            Debug.Log("CYDATEC. Force one application instance");
            Application.Quit();
        }
    }
}

/*
 * Drives the world map scene: it publishes itself as a shared instance, shows summed best results,
 * gives each level marker its saved status, places the player marker and plays unlock effects.
 * Level markers are gathered from child components, and their order serves as the level index
 * throughout, so the children must be arranged in level order. UnblockLevels writes newly opened
 * levels into the save data before starting their effects, and counts each effect in
 * mapUnblockFxCount.
 */
using UnityEngine;

public class s_Map : MonoBehaviour
{
    public static s_Map instance;

    public s_MapPlayer sPlayerObj;

    public s_Map_levelPanel sLevPanel;

    public GameObject pMapUnblockLevel;

    public s_MapSphere sMapSphere;

    public GameObject lightObj;

    public s_Button buttonBack;

    public GameObject commonResultsObj;
    public GameObject commonResults_title;
    public GameObject commonResults_runesCaption;
    public GameObject commonResults_scoreCaption;
    public TMPro.TextMeshPro commonResults_runesValue;
    public TMPro.TextMeshPro commonResults_scoreValue;

    void Start()
    {
        instance = this;

        buttonBack.AssignTextData(s_TextData.map_buttonBack);

        // The totals box appears only once the first level has status 2 or higher in the current
        // difficulty.
        commonResultsObj.SetActive(s_Player.saveData.data[s_Player.saveData.difficulty].levels[0] >= 2);
        s_TextData.AssignText(commonResults_title, s_TextData.commonResults_title);
        s_TextData.AssignText(commonResults_runesCaption, s_TextData.commonResults_runes);
        s_TextData.AssignText(commonResults_scoreCaption, s_TextData.commonResults_score);

        int len = s_Player.saveData.data[s_Player.saveData.difficulty].bestRunes.Length;
        int runesSum = 0;
        for (int i = 0; i < len; i++)
        {
            runesSum += s_Player.saveData.data[s_Player.saveData.difficulty].bestRunes[i];
        }
        commonResults_runesValue.text = runesSum.ToString();

        len = s_Player.saveData.data[s_Player.saveData.difficulty].bestScore.Length;
        // Scores are summed into a long, which gives more range than an int when many level bests
        // are added together.
        long scoreSum = 0L;
        for (int i = 0; i < len; i++)
        {
            scoreSum += s_Player.saveData.data[s_Player.saveData.difficulty].bestScore[i];
        }
        commonResults_scoreValue.text = scoreSum.ToString();
    }

    [HideInInspector]
    public s_MapLevel[] Levels;

    public void InitializeMap()
    {
        // Markers are read fresh on each call; the loop below indexes up to levelsCount of them,
        // so at least that many children are needed.
        Levels = transform.GetComponentsInChildren<s_MapLevel>();
       
        for (int i = 0, n = s_Player.levelsCount; i < n; i++)
        {
            Levels[i].Status = s_Player.saveData.data[s_Player.saveData.difficulty].levels[i];
        }

        sMapSphere.SetFillColor(s_Player.GetAvaliablePack());
        
    }

    public void InitializePlayer()
    {
        // A completed difficulty shows no player marker at all.
        if (s_Player.saveData.completedDifficulties[s_Player.saveData.difficulty])
        {
            sPlayerObj.gameObject.SetActive(false);
            return;
        }

        int lastLevel = s_Player.GetLastOpenedLevel( s_Player.saveData.difficulty );
        sPlayerObj.gameObject.SetActive(true);

        Transform tr = sPlayerObj.gameObject.transform;
        // Reparenting with zero local position and rotation puts the marker exactly on the last
        // opened level and makes it follow that level marker.
        tr.parent = Levels[lastLevel].transform;
        tr.localPosition = new Vector3(0f, 0f, 0f);
        tr.localRotation = Quaternion.Euler(0f, 0f, 0f);

        s_MapPlayer mp = sPlayerObj.gameObject.GetComponent<s_MapPlayer>();
        if (mp != null)
        {
            mp.FxKind = s_Player.GetAvaliablePack();
            mp.SlotFx = Levels[lastLevel].additionalTask;
        }
    }

    public void UnblockLevels()
    {
        int avaliablePack = s_Player.GetAvaliablePack();

        int lastOpenedLevel = s_Player.GetLastOpenedLevel( s_Player.saveData.difficulty );

        float delay = 0f;

        Levels = transform.GetComponentsInChildren<s_MapLevel>();

        for (int i = 0, n = s_Player.levelsCount; i < n; i++)
        {
            // Only locked levels (status 0) below the available pack's bound are opened. With a
            // bound of 10, levels 0 to 9 can open and level 10 stays locked.
            if ( s_Player.saveData.data[ s_Player.saveData.difficulty ].levels[i] == 0
                && i < s_Player.levelPacks[avaliablePack] )
            {
                s_Player.saveData.data[ s_Player.saveData.difficulty ].levels[i] = 1;
                
                UnblockLevel(i, delay); 
                // Staggers the effects, so three newly opened levels start after 0, 0.05 and 0.1
                // seconds.
                delay += 0.05f;
                s_Common.isMapAnimNow = true;
            }
        }
    }

    [HideInInspector]
    public int mapUnblockFxCount = 0;
    void UnblockLevel(int iIndex, float iDelay)
    {
        GameObject go = Instantiate(pMapUnblockLevel, 
                            Levels[iIndex].transform.position, Quaternion.identity);
        go.name = "unblockFx_" + iIndex;
        // Effects are parented to the map so they move with it.
        go.transform.parent = transform;

        mapUnblockFxCount++;

        s_MapUnblockLevel mu = go.GetComponent<s_MapUnblockLevel>();
        if (mu != null)
        {
            mu.StartAnimation(iIndex, iDelay);
        }
    }
}

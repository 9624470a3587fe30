/*
 * Fills a map-side level panel from the static level table and the save data for the current
 * difficulty, then shows it with an opening animation. Open must set Location before Level,
 * because the Level setter builds its title and objective text from the stored location. Between
 * Open and OpenEvent the isAnimating flag makes Close do nothing. s_Common.isLevelPanelNow stays
 * true until Close or Play clears it. Play hands the stored local level index to s_LevelsList and
 * switches to the location's scene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class s_LevelPanel : MonoBehaviour
{
    public Sprite[] pLocationSprites;
    public SpriteRenderer locSprRend;

    public GameObject[] panels;
    public GameObject txtTitleObj;
    public GameObject txtTask_0a;
    public GameObject txtTask_0b;
    public GameObject txtTask_1;
    public s_LevelPanel_stage[] task_0_stages3;
    public s_LevelPanel_stage task_0_stage1;
    public GameObject task0_medal_0;
    public GameObject task0_medal_1;
    public GameObject task1_medal;

    public TextMeshPro bestPanel_title;
    public TextMeshPro bestPanel_runes;
    public TextMeshPro bestPanel_score;

    public s_Button buttonPlay;
    public s_Button buttonBack;

    public Animation anim;

    public GameObject bestPanelObj; 

    int location;

    public int Location
    {
        get {return location;}
        set 
        { 
            location = value;
            // The location value is used directly as an index, so it must lie within
            // pLocationSprites.
            locSprRend.sprite = pLocationSprites[location];

            s_TextData.AssignText(txtTask_0a, s_TextData.levPanel_task_runes);
            s_TextData.AssignText(txtTask_0b, s_TextData.levPanel_task_runes);
            buttonPlay.AssignTextData(s_TextData.levPanel_buttonPlay);
            buttonBack.AssignTextData(s_TextData.levPanel_buttonBack);
        }
    }

    int level;

    public int Level
    {
        get {return level;}
        set 
        { 
            level = value; 

            // Level table rows are indexed by level and current difficulty; additionalTask decides
            // which of the two task panels is shown at the end of this setter.
            bonusLevel = s_LevelsData.levels[level, s_Player.saveData.difficulty].additionalTask;

            int kind = s_Player.GetRuneColorFromLevel(level);

            // The shown level number is one-based, so level 0 appears as 1 in the title.
            string title = s_TextData.levPanel_locations[location].text + " " + (level+1).ToString() + " " + s_TextData.levPanel_level;
            s_TextData.AssignText(txtTitleObj, s_TextData.levPanel_locations[location], title);

            //task_0 (runes)
            for (int i = 0, n = task_0_stages3.Length; i < n; i++)
            {
                // Null slots are skipped. Each filled slot i shows the rune target task_0[i] and
                // is lit when the saved task0 flag for this level and slot is set.
                if (task_0_stages3[i] != null)
                {
                    task_0_stages3[i].Text = s_LevelsData.levels[level, s_Player.saveData.difficulty].task_0[i].ToString();
                    task_0_stages3[i].IsEnabled = s_Player.saveData.data[s_Player.saveData.difficulty].task0[ level, i ];
                    task_0_stages3[i].Kind = kind;
                }
            }

            // The single-stage display mirrors stage 0, so it is filled whichever task panel ends
            // up visible.
            task_0_stage1.Text = s_LevelsData.levels[level, s_Player.saveData.difficulty].task_0[0].ToString();
            task_0_stage1.IsEnabled = s_Player.saveData.data[s_Player.saveData.difficulty].task0[ level, 0 ];
            task_0_stage1.Kind = kind;

            //task_1 (objective)
            if (location == 0)
            {
                // SPIDERS
                int count = s_LevelsData.levels[level, s_Player.saveData.difficulty].task_1;

                // Picks the spider word form by count: a count of 3 passes spiders2, and a count
                // of 5 or more passes spiders5, as the second format argument.
                if (count < 5)
                {
                    title = string.Format(s_TextData.levPanel_task_1[location].text, s_LevelsData.levels[level, s_Player.saveData.difficulty].task_1, s_TextData.spiders2);
                }
                else
                {
                    title = string.Format(s_TextData.levPanel_task_1[location].text, s_LevelsData.levels[level, s_Player.saveData.difficulty].task_1, s_TextData.spiders5);
                }
            }
            else
            {
                title = string.Format(s_TextData.levPanel_task_1[location].text, s_LevelsData.levels[level, s_Player.saveData.difficulty].task_1);
            }

            s_TextData.AssignText(txtTask_1, s_TextData.levPanel_task_1[location], title);

            //medals
            task0_medal_0.SetActive(s_Player.saveData.data[s_Player.saveData.difficulty].levels[ level ] >= 2);            
            // Medals follow the saved level status. Status 2 shows both rune medals, status 3 or
            // more also shows the objective medal, and below 2 none are shown.
            task0_medal_1.SetActive(s_Player.saveData.data[s_Player.saveData.difficulty].levels[ level ] >= 2);
            task1_medal.SetActive(s_Player.saveData.data[s_Player.saveData.difficulty].levels[ level ] >= 3);

            // Exactly one of the first two panels is active: the bonus layout when the level has
            // an additional task, the plain one otherwise.
            panels[0].SetActive(!bonusLevel);
            panels[1].SetActive(bonusLevel);
        }
    }
 
    public void Open(int iLocation, int iLevel, int iLocalLevel)
    {
        Location = iLocation;

        // Level is set after Location because its setter reads location for the title and
        // objective text.
        Level = iLevel;
        localLevel = iLocalLevel;

        gameObject.SetActive(true);

        // The best-results box shows only for levels with saved status 2 or higher.
        bestPanelObj.SetActive(s_Player.saveData.data[s_Player.saveData.difficulty].levels[Level] >= 2);

        s_TextData.AssignText(bestPanel_title.gameObject, s_TextData.bestPanel_title);

        s_TextData.AssignText(bestPanel_runes.gameObject, s_TextData.bestPanel_runes);
        int bestRunes = s_Player.saveData.data[s_Player.saveData.difficulty].bestRunes[Level];
        // The value is appended after AssignText has written the caption; the unclosed rich-text
        // tags colour and embolden the number that follows them.
        bestPanel_runes.text += " <color=#D6FF89FF><b>" + bestRunes;

        s_TextData.AssignText(bestPanel_score.gameObject, s_TextData.bestPanel_score);
        int bestScore = s_Player.saveData.data[s_Player.saveData.difficulty].bestScore[Level];
        bestPanel_score.text += " <color=#D6FF89FF><b>" + bestScore;

        anim.Play("levelPanel_open");
        // While the panel is open the map light is hidden and the map back button is disabled;
        // Close reverses both.
        s_Map.instance.lightObj.SetActive(false);
        s_Map.instance.buttonBack.Disabled = true;

        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_panel_open);

        // Stays true until OpenEvent runs, which keeps Close from acting during the opening
        // animation.
        isAnimating = true;
        s_Common.isLevelPanelNow = true;
    }

    public void Close()
    {
        // Ignored while the opening animation is still running.
        if(!isAnimating)
        {
            s_Map.instance.lightObj.SetActive(true);
            gameObject.SetActive(false);

            s_Common.isLevelPanelNow = false;

            s_Map.instance.buttonBack.Disabled = false;
        }
    }

    public void Play()
    {
        // The local level index, not the global one given to Level, is handed over for the scene
        // to load. For Location 2 the scene name becomes Location_2.
        s_LevelsList.loadLevel = localLevel;

        s_Fade.ChangeScene("Location_" + Location, "middle", false);

        s_Common.isLevelPanelNow = false;
    }

//Event

    bool isAnimating;
    int localLevel;
    bool bonusLevel;

    void OpenEvent()
    {
        isAnimating = false;
    }
}

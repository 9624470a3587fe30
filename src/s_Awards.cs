/*
 * Keeps the medal thresholds of eleven awards, reads each award's progress from player data, and
 * announces medals not yet saved; it also shows and hides the awards screen. CheckForNewAwards
 * scans awards in index order, CheckForAward finds the lowest reached stage not yet saved, and
 * NewAward saves it and spawns the popup. The popup's FinishEvent calls CheckForNewAwards again,
 * so pending medals appear one at a time, gated by s_Common.isNewAwardNow. The screen runs Open,
 * then MiddleEvent to release input and OpenEvent to hide the main menu, and Close restores it.
 */
using UnityEngine;

public class s_Awards : MonoBehaviour {

    public GameObject titleObj;

    public Animation anim;

    public s_Button backButton;

    private bool isAnimating;

    /// <summary>
    /// Rows are award indices and columns the bronze, silver and gold thresholds, saved as medal
    /// counts 1 to 3. Row 6 is a time where lower is better, so its thresholds fall; rows with
    /// zeros in the first two columns are the gold-only awards of ThisAwardHasOnlyGoldStage.
    /// </summary>
    public static int[,] values = new int[,]{   {0, 0, 60},               //gold_stage1_instance_count
                                                {0, 0, 60},               //2stage_instance_count
                                                {0, 0, 60},               //3stage_instance_count
                                                {15, 20, 25},               //instance_combo
                                                {75, 150, 300},             //runes_collected
                                                {5, 10, 15},                //spiders_killed

	                                            {40, 27, 18},               //iceGolem_kill_time
                                                {0, 0, 10},                 //level_shuffles
                                                {0, 0, 7},                 //spiderCrusher_destroyTime

                                                {7, 30, 50},                //upgrades_collected

                                                {50000, 250000, 450000},    //best_score
                                            };

    public GameObject mmBgObj;


    private Vector3 mPos = new Vector3(0f, 0f, 0f);

    public s_Awards()
    {

    }

    /// <summary>
    /// Returns the column of the lowest stage the value reaches whose medal isn't saved yet, or -1;
    /// awards &lt;= i means stage i is still pending. Example, runes at 160 with nothing saved:
    /// column 0 (75) gives 0; once 1 is saved, column 1 (150) gives 1; once 2 is saved, 300 isn't
    /// reached and the result is -1.
    /// </summary>
    static int CheckForAward(int iAward)
    {
        int stage = -1;

        bool onlyGoldStage = ThisAwardHasOnlyGoldStage(iAward);

        for (int i=0; i<3; i++)
        {
            // Gold-only awards test just column 2, since their zero thresholds would match any
            // value.
            if (i >= 2 || !onlyGoldStage)
            {
                // Award 6 is met by a value at or under the threshold, every other award by one at
                // or over it.
                if ((GetAwardValue(iAward) >= values[iAward, i] && iAward != 6) || (GetAwardValue(iAward) <= values[iAward, i] && iAward == 6))
                    if (s_Player.saveData.awards[iAward] <= i)
                    {
                        stage = i;
                        break;
                    }
            }
        }

        return stage;
    }



    /// <summary>
    /// An index outside 0 to 10 gives 0.
    /// </summary>
    public static int GetAwardValue(int iAward)
    {
        int val = 0;

        switch(iAward)
        {
            case 0:
                // Award 0 takes the best opened-level count of the three groups, so progress in
                // any one of them counts.
                int[] valsLevels = new int[3];

                for (int i = 0; i < 3; i++)
                {
                    valsLevels[i] = s_Player.GetOpenedLevelsCount(i);
                }

                val = Mathf.Max(valsLevels);
                break;

            case 1:
                val = s_Player.GetOpenedLevelsCount(1);
                break;

            case 2:
                val = s_Player.GetOpenedLevelsCount(2);
                break;

            case 3:
                val = s_Player.saveData.maxCombo;
                break;

            case 4:
                val = s_Player.saveData.maxRunesCollected;
                break;

            case 5:
                val = s_Player.saveData.maxSpidersKilled;
                break;

            case 6:
                val = s_Player.saveData.iceGolemKillTime;
                break;

            case 7:
                val = s_Player.saveData.levelShufflesCount;
                break;

            case 8:
                val = s_Player.saveData.turtleTime;
                break;

            case 9:
                val = s_Player.GetMaxUpgradesCount();
                break;

            case 10:
                val = s_Player.saveData.bestLevelScore;
                break;
        }

        return val;
    }

    public static bool ThisAwardHasOnlyGoldStage(int iAwardIndex)
    {
        return (iAwardIndex == 0 || iAwardIndex == 1 || iAwardIndex == 2 || iAwardIndex == 7 || iAwardIndex == 8);
    }

    /// <summary>
    /// Update ignores input while isAnimating is set, so the screen can't be closed until
    /// MiddleEvent clears it.
    /// </summary>
    public void Open()
    {
        s_TextData.AssignText(titleObj, s_TextData.awards_title);
        backButton.AssignTextData(s_TextData.awards_buttonBack);

        gameObject.SetActive(true);

        anim.Play("awards_open");

        s_Common.isAwardsNow = true;
        isAnimating = true;
    }

    void MiddleEvent()
    {
        isAnimating = false;
    }

    /// <summary>
    /// Hides the main menu and its background behind the screen; both are null-checked, and Close
    /// turns them back on.
    /// </summary>
    void OpenEvent()
    {
        if (mmBgObj != null)
        {
            mmBgObj.SetActive(false);
        }

        if (s_MainMenu.instance != null)
        {
            s_MainMenu.instance.gameObject.SetActive(false);
        }
    }

    public void Close()
    {
        if (mmBgObj != null)
        {
            mmBgObj.SetActive(true);
        }

        if (s_MainMenu.instance != null)
        {
            s_MainMenu.instance.gameObject.SetActive(true);
        }

        gameObject.SetActive(false);

        s_Common.isAwardsNow = false;
    }

    void Update()
    {
        bool cursorOut = false;

        if (!isAnimating && s_Common.CheckMouseBlock(TCheckMouseBlock.Awards))
        {
            if (Input.GetButtonDown("Cancel"))
            {
                Close();
                return;
            }

            mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // UpdateCursor returns true while the cursor is over a button; the only button
            // handled here is Back, so a click anywhere off it closes the screen.
            cursorOut = !s_Button.UpdateCursor(mPos, gameObject);
            if (Input.GetButtonDown("Fire1") && cursorOut)
            {
                Close();
                return;
            }

        }
    }

    /// <summary>
    /// Does nothing while a popup is showing; otherwise it announces at most one medal, from the
    /// first award in index order with a pending stage. If no prefab can be found, nothing is
    /// announced.
    /// </summary>
    public static void CheckForNewAwards(GameObject prefab = null)
    {
        if (!s_Common.isNewAwardNow)
        {
            int index = -1;

            for (int i = 0; i < values.GetLength(0); i++)
            {
                index = CheckForAward(i);
                if (index != -1)
                {
                    if (prefab == null)
                    {
                        prefab = s_CommonPrefabs.instance.pNewAward;
                    }

                    if (prefab != null)
                    {
                        // index is a column, so index + 1 is the medal count NewAward saves.
                        NewAward(prefab, i, index + 1);
                        break;
                    }
                }
            }
        }
    }

    public static void NewAward(GameObject prefab, int iAward, int iMedal)
    {
        // Set before spawning so further CheckForNewAwards calls return at once;
        // s_awardNew.FinishEvent clears it.
        s_Common.isNewAwardNow = true;

        GameObject awardObj = Instantiate(prefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
        awardObj.name = "NewAward";

        s_awardNew newAward = awardObj.GetComponent<s_awardNew>();

        // The popup shows the threshold of the medal just won, e.g. 150 for a runes silver.
        string val = values[iAward, iMedal - 1].ToString();

        // Recording the medal count here is what stops CheckForAward from returning the same stage
        // again; it comes before Init, which saves the profile.
        s_Player.saveData.awards[iAward] = iMedal;
        newAward.Init(iAward, iMedal, val);

    }



    void Awake()
    {
    }
}

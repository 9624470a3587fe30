/*
 * Runs the end-of-level results screen. Open blocks gameplay input, fills the panel from save data
 * and level options, then sets animStage so Update steps through a frame-by-frame state machine:
 * it counts up the score, counts up special runes while adding their score bonus, and on bonus
 * levels judges the second task. When the rune counter reaches a newly reached rune stage it
 * spawns an s_ResultsImpulse, which writes that stage into save data when it lands. FinishAnim
 * enables the buttons, records bests and difficulty completion, and saves the profile; Continue,
 * Exit and Replay change scene, and Close clears the shared flags.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.SceneManagement;

public class s_Results : MonoBehaviour
{
    // Our singleton
    public static s_Results instance;

    // Generic stuff
    public GameObject resultsObj;
    public Animation anim;
    public GameObject[] panels;
    public GameObject txtTitleObj;
    public TResultsGroup task0data;
    public TResultsGroup task1data;
    public s_Button buttonContinue;
    public s_Button buttonExit;
    public s_Button buttonReplay;

    // Impulse
    public GameObject pResultsImpulse;

    [HideInInspector]
    public bool task0completed = false;

    [HideInInspector]
    public bool task1completed = false;

    // Best panel
    public GameObject bestPanelObj;
    public TMPro.TextMeshPro bestPanel_title;
    public TMPro.TextMeshPro bestPanel_runes;
    public TMPro.TextMeshPro bestPanel_score;


    // Privates
    bool bonusLevel;
    /// <summary>
    /// Only kind 2 is judged in this class, by comparing the final score with task1value.
    /// </summary>
    int task1Kind;
    /// <summary>
    /// Index of the rune stage newly reached this level, or -1; it is reset to -1 once its impulse
    /// is spawned, so it fires one time.
    /// </summary>
    int task0runeIndex = -1;
    /// <summary>
    /// Rune threshold of that stage; the impulse spawns when the counted-up rune value reaches it.
    /// </summary>
    int task0runeValue = -1;
    /// <summary>
    /// Steps 1 to 7 match the Update cases. 0 before Open and 20 after FinishAnim match no case, so
    /// Update does nothing then.
    /// </summary>
    int animStage; // animation stages
    /// <summary>
    /// realScore counts up to levelScore, realRunes to the rune count, and realRunesScore is
    /// realRunes times s_Const.runesScoreMultiplyer.
    /// </summary>
    float realScore, realRunes, realRunesScore;
    /// <summary>
    /// Goes from 0 up to 1 during count-ups and from 1 down to 0 during delays.
    /// </summary>
    float timeCounter = 0; // counter for animation
    /// <summary>
    /// A count-up takes 1 / 0.9, about 1.11 seconds.
    /// </summary>
    float counterSpeed = 0.9f;
    /// <summary>
    /// A delay from 1 down to 0 takes 1 / 3, about 0.33 seconds.
    /// </summary>
    float delaySpeed = 3f;

    //
    // --- start
    //
    void Start()
    {
        // Set singleton
        instance = this;

        // Results obj is initially disabled, it will be set active on Open()
        gameObject.SetActive(false);
    }

    //
    // --- open
    //
    public void Open()
    {
        // The results panel will enable itself, so it will could be considered as method 'Start()'
        gameObject.SetActive(true);

        // Set 'results are now' flag
        s_Common.isResultsNow = true;
        // Results replace the level-finishing state, so that flag is cleared as isResultsNow is
        // raised.
        s_Common.isFinishingLevel = false;

        // disable mouse input
        s_CursorLight.instance.gameObject.SetActive(false);

        // prepare the panels
        s_Panel.instance.buttonPause.Disabled = true;
        // Nothing in this class re-enables these gameplay buttons; every way out of the results
        // changes scene.
        s_Panel.instance.buttonShuffle.Disabled = true;
        s_Panel.instance.buttonTasks.Disabled = true;
        s_guiLevelPanel.instance.buttonObj.Disabled = true;


        // Initialize
        Initialize();


        // Shown only after Initialize has filled texts, stage indicators and medals.
        resultsObj.SetActive(true);


        //
        // -- Set "Best" panel
        int level = s_LevelOptions.instance.level;
        // levels[level] holds the level's medal status: the impulse raises it to 2 when all rune
        // stages are done, and stage 6 raises it to 3 for the second task. The best panel appears
        // only from 2, and FinishAnim and the impulse refresh it, so a level completed now shows
        // it at the end.
        if (s_Player.saveData.data[s_Player.saveData.difficulty].levels[level] < 2)
        {
            bestPanelObj.SetActive(false);
        }
        else
        {
            bestPanelObj.SetActive(true);
        }

        //
        // title
        s_TextData.AssignText(bestPanel_title.gameObject, s_TextData.bestPanel_title);

        //
        // runes
        s_TextData.AssignText(bestPanel_runes.gameObject, s_TextData.bestPanel_runes);
        int runes = s_Player.saveData.data[s_Player.saveData.difficulty].bestRunes[level];
        // Appends the stored best after the localized caption, using TextMeshPro rich-text colour
        // and bold tags.
        bestPanel_runes.text += " <color=#D6FF89FF><b>" + runes;

        //
        // score
        s_TextData.AssignText(bestPanel_score.gameObject, s_TextData.bestPanel_score);
        int score = s_Player.saveData.data[s_Player.saveData.difficulty].bestScore[level];
        bestPanel_score.text += " <color=#D6FF89FF><b>" + score;


        // open the results panel
        anim.Play("results_panel_open");


        // Reset to false in Close.
        s_Common.forceDisplaceShaderOff = true;


        //
        // -- Begin animation!
        animStage = 1;

        // SFX
        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_results_open);


        // reset hints
        s_Hint.Reset();

    }








    // --- Cheat - complete the level and open results
    public void CheatComplete(bool iInstanceComplete)
    {
        // disable tutorial
        if (s_Tutorial.instance != null)
        {
            s_Tutorial.instance.Finish();
        }

        // CheatComplete runs before Open, so the bonus flag is read here rather than waiting for
        // Initialize.
        bonusLevel = s_LevelOptions.instance.bonusLevel;
        int level = s_LevelOptions.instance.level;
        if (!bonusLevel)
        {
            // Each match overwrites currTask0, so it ends as the highest stage not yet saved; with
            // stages 0 and 2 open it is 2.
            int currTask0 = -1;
            for (int i = 0; i < 3; i++)
            {
                if (!s_Player.saveData.data[s_Player.saveData.difficulty].task0[level, i])
                {
                    currTask0 = i;
                }
            }


            // Raises specialRunesKilled to each open stage's threshold in turn. With
            // iInstanceComplete, each open stage except currTask0 is written straight to save
            // data, leaving currTask0 for the normal results flow; without it, the loop stops
            // after the first open stage. Example: thresholds 10, 20, 30, none saved, 5 runes: the
            // count becomes 10, 20, then 30, stages 0 and 1 are saved, and stage 2 is left for the
            // impulse.
            for (int i = 0; i < 3; i++)
            {
                if (!s_Player.saveData.data[s_Player.saveData.difficulty].task0[level, i])
                {
                    if (s_Player.specialRunesKilled < s_LevelsData.levels[level, s_Player.saveData.difficulty].task_0[i])
                    {
                        s_Player.specialRunesKilled = s_LevelsData.levels[level, s_Player.saveData.difficulty].task_0[i];
                        // A stage is saved here only when its threshold lay above the count; a
                        // stage the player had already reached stays open.
                        if (iInstanceComplete && i != currTask0)
                        {
                            s_Player.saveData.data[s_Player.saveData.difficulty].task0[level, i] = true;
                        }
                    }

                    if (!iInstanceComplete)
                    {
                        break;
                    }
                }
            }
        }
        else
        {
            {
                // Bonus levels use only stage 0; the count is raised to its threshold only when
                // that stage is unsaved and not yet reached.
                if (!s_Player.saveData.data[s_Player.saveData.difficulty].task0[level, 0] && s_Player.specialRunesKilled < s_LevelsData.levels[level, s_Player.saveData.difficulty].task_0[0])
                {
                    // fake add some specials
                    s_Player.specialRunesKilled = s_LevelsData.levels[level, s_Player.saveData.difficulty].task_0[0];
                }
            }            
        }

        // Open runs Initialize, which finds the stage left open above as the newly reached one.
        Open();
    }

    // --- Cheat - complete the level and open results
    public void CheatCompleteGold()
    {
        // disable tutorial
        if (s_Tutorial.instance != null)
        {
            s_Tutorial.instance.Finish();
        }

        bonusLevel = s_LevelOptions.instance.bonusLevel;



        // complete bonus task
        s_Player.task1Completed = true;


        // task1Completed is set before CheatComplete because Open reads it through
        // GetTask1Completed in Initialize.
        CheatComplete(true);
    }

    // --- return Task_0 status - complete or not
    bool GetTask0Completed()
    {
        bool res = true;

        int level = s_LevelOptions.instance.level;
        // A stage counts as done when it is saved or equals task0runeIndex, which the impulse is
        // about to save, so this needs UpdateActualRuneIndex to have run. Example: stages 0 and 1
        // saved with task0runeIndex 2 gives true; with task0runeIndex -1 it gives false. Bonus
        // levels check stage 0 only.
        if (!bonusLevel)
        {
            for (int i = 0; i < 3; i++)
            {
                if (!s_Player.saveData.data[s_Player.saveData.difficulty].task0[level, i] && i != task0runeIndex)
                {
                    res = false;
                }
            }
        }
        else
        {
            if (!s_Player.saveData.data[s_Player.saveData.difficulty].task0[level, 0] && task0runeIndex != 0)
            {
                res = false;
            }
        }

        return res;
    }

    // --- return Task_1 status - complete or not
    bool GetTask1Completed()
    {
        return s_Player.task1Completed;
    }

    // --- Fill current saveData stats with results data
    public void SaveBestResults()
    {
        int level = s_LevelOptions.instance.level;
        // Keeps per-level, per-difficulty maxima, and ties leave the stored value. FinishAnim
        // calls it after stage 5 has added the rune bonus to levelScore, and each landing impulse
        // calls it too.
        if (s_Player.levelScore > s_Player.saveData.data[s_Player.saveData.difficulty].bestScore[level])
        {
            s_Player.saveData.data[s_Player.saveData.difficulty].bestScore[level] = s_Player.levelScore;
        }
        if (s_Player.specialRunesKilled > s_Player.saveData.data[s_Player.saveData.difficulty].bestRunes[level])
        {
            s_Player.saveData.data[s_Player.saveData.difficulty].bestRunes[level] = s_Player.specialRunesKilled;
        }
    }




    //
    // --- update
    //
    void Update()
    {
        // Each case does one frame's work and advances by setting animStage; count-ups and delays
        // scale by Time.deltaTime, so their duration does not depend on frame rate.
        switch (animStage)
        {

            // show score texts
            case 1:
                task0data.txtScoreObj_caption.SetActive(true);
                task0data.txtScoreObj_value.gameObject.SetActive(true);

                task0data.txtTask0Obj_caption.SetActive(false);
                task0data.txtTask0Obj_value.gameObject.SetActive(false);

                // A group may have no task1 caption, hence the null checks on it here and in later
                // steps.
                if (task0data.txtTask1Obj_caption != null)
                {
                    task0data.txtTask1Obj_caption.SetActive(false);
                }

                task1data.txtScoreObj_caption.SetActive(true);
                task1data.txtScoreObj_value.gameObject.SetActive(true);

                task1data.txtTask0Obj_caption.SetActive(false);
                task1data.txtTask0Obj_value.gameObject.SetActive(false);

                if (task1data.txtTask1Obj_caption != null)
                {
                    task1data.txtTask1Obj_caption.SetActive(false);
                }


                timeCounter = 0;
                realScore = 0;

                // SFX
                if (s_Player.levelScore > 0)
                {
                    s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_results_score);
                }

                animStage = 2;
                break;

            // animate score value
            case 2:
                // Clamped to 1 so the Lerp ends exactly on levelScore and the following delay
                // counts down from 1.
                timeCounter += Time.deltaTime * counterSpeed;
                if (timeCounter >= 1)
                {
                    timeCounter = 1f;
                    animStage = 3;

                    s_Audio.instance.StopSfx(s_Audio.instance.sfx.sfx_results_score);
                }
                // For example, a levelScore of 500 at timeCounter 0.5 shows 250.
                realScore = Mathf.Lerp(0f, (float)s_Player.levelScore, timeCounter);
                string scStr = ((int)realScore).ToString();
                task0data.txtScoreObj_value.text = scStr;
                task1data.txtScoreObj_value.text = scStr;
                break;

            // delay after score animation
            case 3:
                // Counts down the 1 left by stage 2.
                timeCounter -= Time.deltaTime * delaySpeed;
                if (timeCounter <= 0)
                {
                    task0data.txtTask0Obj_caption.SetActive(true);
                    task0data.txtTask0Obj_value.gameObject.SetActive(true);

                    task1data.txtTask0Obj_caption.SetActive(true);
                    task1data.txtTask0Obj_value.gameObject.SetActive(true);

                    timeCounter = 0;
                    animStage = 4;

                    // SFX
                    if (s_Player.specialRunesKilled >= 1)
                    {
                        // The rune counter starts at 1, not 0, when any rune was killed.
                        task0data.txtTask0Obj_value.text = "1";
                        task1data.txtTask0Obj_value.text = "1";

                        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_results_score);
                    }
                }
                break;

            // show runes
            case 4:
                timeCounter += Time.deltaTime * counterSpeed;
                if (timeCounter >= 1)
                {
                    timeCounter = 1f;
                    animStage = 5;

                    s_Audio.instance.StopSfx(s_Audio.instance.sfx.sfx_results_score);
                }
                realRunes = Mathf.Lerp(0f, (float)s_Player.specialRunesKilled, timeCounter);

                // add runes to score
                realRunesScore = realRunes * s_Const.runesScoreMultiplyer;

                // Truncation would show 0 during the first frames, so the display is kept at the 1
                // set in stage 3.
                int trueRunes = (int)realRunes;
                if (s_Player.specialRunesKilled >= 1 && trueRunes == 0)
                {
                    trueRunes = 1;
                }

                string runesStr = trueRunes.ToString();
                task0data.txtTask0Obj_value.text = runesStr;
                task1data.txtTask0Obj_value.text = runesStr;

                // The displayed score grows by the rune bonus: 500 points and 4 runes with a
                // multiplier of 100 end at 900.
                string score = ((int)(realScore + realRunesScore)).ToString();
                task0data.txtScoreObj_value.text = score;
                task1data.txtScoreObj_value.text = score;

                //
                // check for runes impulse creation
                if (task0runeIndex >= 0 && realRunes >= task0runeValue)
                {
                    // The threshold is at most the rune count, and the counter ends exactly on
                    // that count, so the impulse always spawns before stage 5.
                    CreateImpulse(task0runeIndex);
                    // Cleared so later frames do not spawn it again; task0completed was already
                    // computed with this index.
                    task0runeIndex = -1;
                }

                break;

            // calc score + check awards, decide what to animate next, create sound
            case 5:
                // Replaces levelScore with the level score plus the rune bonus, truncated to int;
                // SaveBestResults and the stage 6 check use this total.
                s_Player.levelScore = (int)(realScore + realRunesScore);
                // bestLevelScore is a single value on saveData, not indexed by level.
                if (s_Player.levelScore > s_Player.saveData.bestLevelScore)
                {
                    s_Player.saveData.bestLevelScore = s_Player.levelScore;
                    s_Awards.CheckForNewAwards();
                }

                int level = s_LevelOptions.instance.level;
                // Only bonus levels whose rune stage was reached go on to the second-task step;
                // every other case finishes here.
                if (bonusLevel && s_Player.specialRunesKilled >= s_LevelsData.levels[level, s_Player.saveData.difficulty].task_0[0])
                {
                    timeCounter = 1f;
                    animStage = 6;
                }
                else
                {
                    FinishAnim();
                }
                break;

            // delay before animating of task
            case 6:
                // About a 0.33 second pause, counting down the 1 set in stage 5.
                timeCounter -= Time.deltaTime * delaySpeed;
                if (timeCounter <= 0)
                {
                    if (task1data.txtTask1Obj_caption != null)
                    {
                        task1data.txtTask1Obj_caption.SetActive(true);
                    }

                    if (bonusLevel)
                    {
                        // Kind 2 succeeds when the final score reaches task1value; other kinds
                        // keep whatever s_Player.task1Completed already holds.
                        if (task1Kind == 2)
                        {
                            if (s_Player.levelScore >= s_LevelOptions.instance.task1value)
                            {
                                s_Player.task1Completed = true;
                            }
                        }
                    }


                    task1completed = GetTask1Completed();
                    task1data.task_1_stage.IsEnabled = task1completed;

                    //
                    // set medal coin if 'task_1' is newly completed
                    //
                    int currentLevel = s_LevelOptions.instance.level;
                    // A status below 3 means the second medal is not yet saved, so the coin
                    // animation, status 3 and the extra coin are granted once per level and
                    // difficulty.
                    if (task1completed && s_Player.saveData.data[s_Player.saveData.difficulty].levels[currentLevel] < 3)
                    {
                        task1data.task1_medal.gameObject.SetActive(true);
                        task1data.task1_medal.anim.Play("results_coin_show");

                        // save data
                        s_Player.saveData.data[s_Player.saveData.difficulty].task1[currentLevel] = true;
                        s_Player.saveData.data[s_Player.saveData.difficulty].levels[currentLevel] = 3;
                        s_Player.saveData.data[s_Player.saveData.difficulty].coins++;
                    }



                    timeCounter = 0;
                    // Stage 7 calls FinishAnim on the next frame.
                    animStage = 7;
                }
                break;



            //
            // The End
            //
            case 7:
                FinishAnim();
                break;

        }
    }

    //
    // --- Create Impulse - moving runes from level result to task stage
    //
    void CreateImpulse(int iStage)
    {
        Vector2 startPos;

        // The rune counter and stage targets come from task1data on bonus levels and from
        // task0data otherwise.
        if (bonusLevel)
        {
            startPos = task1data.txtTask0Obj_value.transform.position;
        }
        else
        {
            startPos = task0data.txtTask0Obj_value.transform.position;
        }

        // Spawned on the rune counter; StartMoving then sets its curve, speed and parent.
        GameObject g = Instantiate(pResultsImpulse, startPos, Quaternion.identity);
        s_ResultsImpulse impulse = g.GetComponent<s_ResultsImpulse>();
        if (impulse != null)
        {
            if (bonusLevel)
            {
                // Bonus levels aim at the group's first stage slot, but iStage is still passed on
                // and used as the save index.
                impulse.StartMoving(iStage, startPos, task1data.task_0_stages[0], new Vector2(0, 0));
            }
            else
            {
                impulse.StartMoving(iStage, startPos, task0data.task_0_stages[iStage], new Vector2(0,0));
            }
            
        }
    }

    //
    // --- autosave results
    //
    public void AutoSave()
    {
        s_SaveData.SaveCurrentProfile();
    }

    //
    // --- Finish the results animation
    //
    void FinishAnim()
    {
        // 'Finished' flag
        animStage = 20;


        // set buttons active
        buttonContinue.Disabled = false;
        buttonExit.Disabled = false;
        buttonReplay.Disabled = false;

        //
        // Check if the last level was completed
        // so the next difficulty gets unlocked
        //
        int level = s_LevelOptions.instance.level;
        // On the last level with every rune stage done, the difficulty is marked completed.
        // exitToCredits is raised if this is its first completion (Initialize may already have
        // raised it), and then Replay stays disabled, so Continue leads through Exit to the main
        // menu.
        if (task0completed && level == s_Player.levelsCount - 1)
        {
            if (!s_Player.saveData.completedDifficulties[s_Player.saveData.difficulty])
            {
                s_Player.exitToCredits = true;
            }

            if (s_Player.exitToCredits)
            {
                buttonReplay.Disabled = true;
            }


            // A landing impulse runs the same block; both only raise flags, so either order leaves
            // the same result.
            s_Player.saveData.completedDifficulties[s_Player.saveData.difficulty] = true;
            s_Awards.CheckForNewAwards();

            s_Player.saveData.difficultyWasChosen = false;

            // disable tutorial
            s_Player.saveData.tutorial = false;
        }


        //
        // Save player current best score and runes
        //
        SaveBestResults();

        //
        // -- Set "Best" panel
        if (s_Player.saveData.data[s_Player.saveData.difficulty].levels[level] < 2)
        {
            bestPanelObj.SetActive(false);
        }
        else
        {
            bestPanelObj.SetActive(true);
        }

        //
        // title
        s_TextData.AssignText(bestPanel_title.gameObject, s_TextData.bestPanel_title);

        //
        // runes
        s_TextData.AssignText(bestPanel_runes.gameObject, s_TextData.bestPanel_runes);
        // Refilled from the values SaveBestResults has just stored, so a new record shows at once.
        int runes = s_Player.saveData.data[s_Player.saveData.difficulty].bestRunes[level];
        bestPanel_runes.text += " <color=#D6FF89FF><b>" + runes;

        //
        // score
        s_TextData.AssignText(bestPanel_score.gameObject, s_TextData.bestPanel_score);
        int score = s_Player.saveData.data[s_Player.saveData.difficulty].bestScore[level];
        bestPanel_score.text += " <color=#D6FF89FF><b>" + score;


        //
        // Save data afterall
        //
        AutoSave();

    }




    // Initialization
    void Initialize()
    {
        int level = s_LevelOptions.instance.level;
        bonusLevel = s_LevelOptions.instance.bonusLevel;
        task1Kind = s_LevelOptions.instance.task1kind;
        // Sets the rune sprites on every stage indicator through s_ResultsStage.Kind.
        int stageKind = s_Player.GetRuneColorFromLevel(level);


        // - calc what special rune user got
        UpdateActualRuneIndex();


        // - set task completed status
        task0completed = GetTask0Completed();
        // Both flags are read after UpdateActualRuneIndex, which GetTask0Completed depends on.
        task1completed = GetTask1Completed();


        // hide/show by level kind
        s_TextData.AssignText(txtTitleObj, s_TextData.results_title);

        // The task1 caption chooses win or fail from task1completed as it is now, before stage 6
        // may change it.
        AssignTextsToData(task0data);
        AssignTextsToData(task1data);


        // Exactly one panel is visible: panels[1] on bonus levels, panels[0] otherwise.
        panels[0].SetActive(!bonusLevel);
        panels[1].SetActive(bonusLevel);

        // assign button text
        buttonContinue.AssignTextData(s_TextData.results_buttonContinue);
        buttonExit.AssignTextData(s_TextData.results_buttonExit);
        buttonReplay.AssignTextData(s_TextData.results_buttonReplay);

        buttonContinue.SaveDefaultColor();
        buttonExit.SaveDefaultColor();
        buttonReplay.SaveDefaultColor();

        
        // and disable all them
        buttonContinue.Disabled = true;
        // They stay disabled until FinishAnim.
        buttonExit.Disabled = true;
        buttonReplay.Disabled = true;


        // replace some buttons
        buttonExit.gameObject.SetActive(!task0completed);
        buttonReplay.gameObject.SetActive(task0completed);


        // Raised at open, before either FinishAnim or the landing impulse marks the difficulty
        // completed.
        if (level == s_Player.levelsCount - 1 && task0completed && !s_Player.saveData.completedDifficulties[s_Player.saveData.difficulty])
        {
            s_Player.exitToCredits = true;
        }


        //
        for (int i = 0; i < 3; i++)
        {
            // Either group's slot may be null. Each existing slot shows its threshold, its saved
            // state and the rune kind, so the newly reached stage looks incomplete until its
            // impulse lands.
            if (task0data.task_0_stages[i] != null)
            {
                task0data.task_0_stages[i].Text = s_LevelsData.levels[level, s_Player.saveData.difficulty].task_0[i].ToString();
                task0data.task_0_stages[i].IsEnabled = s_Player.saveData.data[s_Player.saveData.difficulty].task0[level, i];
                task0data.task_0_stages[i].Kind = stageKind;
            }

            if (task1data.task_0_stages[i] != null)
            {
                task1data.task_0_stages[i].Text = s_LevelsData.levels[level, s_Player.saveData.difficulty].task_0[i].ToString();
                task1data.task_0_stages[i].IsEnabled = s_Player.saveData.data[s_Player.saveData.difficulty].task0[level, i];
                task1data.task_0_stages[i].Kind = stageKind;
            }
        }


        //
        // set visible medals
        //
        bool medal2vis = (s_Player.saveData.data[s_Player.saveData.difficulty].levels[level] >= 2);
        // Saved status 2 shows the task0 medal in both groups, and status 3 also shows the task1
        // medal in task1data.
        task0data.task0_medal.gameObject.SetActive(medal2vis);
        task1data.task0_medal.gameObject.SetActive(medal2vis);

        bool medal3vis = (s_Player.saveData.data[s_Player.saveData.difficulty].levels[level] >= 3);
        task1data.task1_medal.gameObject.SetActive(medal3vis);
    }


    /// <summary>
    /// Sets one group's caption texts; only groups that have a task1 caption get the win or fail
    /// text.
    /// </summary>
    void AssignTextsToData(TResultsGroup iData)
    {
        // texts
        s_TextData.AssignText(iData.txtScoreObj_caption, s_TextData.results_score);
        s_TextData.AssignText(iData.txtTask0Obj_caption, s_TextData.results_task0);
        if (iData.txtTask1Obj_caption != null)
        {
            if (task1completed)
            {
                s_TextData.AssignText(iData.txtTask1Obj_caption, s_TextData.results_task1_win);
            }
            else
            {
                s_TextData.AssignText(iData.txtTask1Obj_caption, s_TextData.results_task1_fail);
            }
        }
    }



    // - find task0 rune index  
    // - find is something newly appeared
    void UpdateActualRuneIndex()
    {
        // At most one stage is chosen, and -1 stays when none is reached. Each reached, unsaved
        // stage with a positive threshold overwrites the previous one, so the highest wins.
        // Example: thresholds 10, 20, 30 with stage 0 saved and 25 runes gives index 1 and value
        // 20; with 35 runes stages 1 and 2 both match and index 2, value 30 wins.
        task0runeIndex = -1;

        int level = s_LevelOptions.instance.level;
        for (int i = 0; i < 3; i++)
        {
            if (s_LevelsData.levels[level, s_Player.saveData.difficulty].task_0[i] > 0 &&
                s_Player.specialRunesKilled >= s_LevelsData.levels[level, s_Player.saveData.difficulty].task_0[i] &&
                !s_Player.saveData.data[s_Player.saveData.difficulty].task0[level, i])
            {
                task0runeIndex = i;
                task0runeValue = s_LevelsData.levels[level, s_Player.saveData.difficulty].task_0[i];
            }
        }
    }

    //
    // --- Close
    //
    public void Close()
    {
        // Set "not results now" flag
        s_Common.isResultsNow = false;
        // Both shared flags return to their gameplay values; Continue, Exit and Replay call this
        // after starting their scene change.
        s_Common.forceDisplaceShaderOff = false;
    }

    //
    // --- Continue: retry the level or exit
    //
    public void Continue()
    {
        if (!task0completed)
        {
            // Reloads the active scene to retry while rune stages remain.
            s_Fade.ChangeScene(SceneManager.GetActiveScene().name, "middle", false);
        }
        else
        {
            Exit();
        }
        Close();
    }

    public void Exit()
    {
        // With exitToCredits set the game goes to the main menu with the slow fade, otherwise to
        // the shop.
        if (s_Player.exitToCredits)
        {
            s_Fade.ChangeScene("MainMenu", "slow", false);
        } else
        { 
            s_Fade.ChangeScene("Shop", "middle", false);
        }
        
        Close();
    }

    public void Replay()
    {
        // Reachable only when Replay is shown, that is, after task0 is complete.
        s_Fade.ChangeScene(SceneManager.GetActiveScene().name, "middle", false);
        Close();
    }

}

/*
 * Flies one rune marker along a quadratic Bézier curve from the results rune counter to a stage
 * indicator. s_Results instantiates it and calls StartMoving, which fixes the curve and speed;
 * until then animStage is 0 and Update does nothing. On arrival it saves the stage, lights the
 * indicators and, if s_Results.task0completed, grants the medal, coin and last-level completion,
 * then stores bests and saves the profile. Afterwards it stays at the target until a second timer
 * runs out and then destroys itself.
 */
using UnityEngine;
using F = s_Func;

public class s_ResultsImpulse : MonoBehaviour
{

    // For bézier curve                                   
    // !!A - start point
    // !!B - rand between A and C
    // !!C - target position - 'result stage point'
    Vector3 A, B, C;

    Transform tr;

    
    /// <summary>
    /// Overwritten with s_Const.resultsImpulseSpeed in StartMoving; the flight takes 1 / speed
    /// seconds.
    /// </summary>
    float speed = 1.5f;


    float timeCounter;
    int animStage;

    Transform targetTr;

    //
    // -- result stage
    s_ResultsStage sStage;
    int stageIndex;

    //
    // --- start
    //
    public void StartMoving(int iStageIndex, Vector2 iStartPos, s_ResultsStage iStage, Vector3 iB_offset)
    {
        // Get transform attached to gameObject
        tr = transform;

        // Stage
        stageIndex = iStageIndex;
        sStage = iStage;
        targetTr = sStage.transform;


        // Set speed
        speed = s_Const.resultsImpulseSpeed;


        
        // Bézier curve
        A = iStartPos;
        C = targetTr.position;
        float rX = Random.Range(-0.5f, 0.5f);
        float rY = Random.Range(-0.5f, 0.5f);
        // Control point: the midpoint of A and C, shifted randomly by up to 0.5 units on x and y,
        // plus iB_offset, so each flight bows differently. s_Results passes a zero offset.
        B = ((A + C) / 2f) + new Vector3(rX, rY, 0) + iB_offset;


        // Start time
        timeCounter = 0;


        // Set parent
        tr.parent = s_Results.instance.transform;


        // Make me visible
        gameObject.SetActive(true);

        // start movement
        animStage = 1;
    }


    //
    // --- update
    //
    void Update()
    {
        switch (animStage)
        {
            // Moving
            case 1:
                // Goes from 0 to 1 along the curve.
                timeCounter += Time.deltaTime * speed;

                // Check for arrival
                if (timeCounter >= 1)
                {
                    // Apply rune to stage

                    // to save data
                    int level = s_LevelOptions.instance.level;
                    s_Results results = s_Results.instance;

                    {
                        // Saves the stage index given by s_Results, so the stage counts as done
                        // even if the results are left early.
                        s_Player.saveData.data[s_Player.saveData.difficulty].task0[level, stageIndex] = true;
                        results.task0data.task_0_stages[stageIndex].IsEnabled = true;
                    }

                    if (results.task1data.task_0_stages[stageIndex] != null)
                    {
                        results.task1data.task_0_stages[stageIndex].IsEnabled = true;
                    }


                    // set visible medal
                    if (results.task0completed)
                    {
                        // task0completed was computed at open counting this stage, so the medals
                        // appear only when this was the last missing stage.
                        results.task0data.task0_medal.gameObject.SetActive(true);
                        results.task1data.task0_medal.gameObject.SetActive(true);

                        results.task0data.task0_medal.anim.Play("results_coin_show");
                        results.task1data.task0_medal.anim.Play("results_coin_show");

                        // SFX
                        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_results_coin);


                        // save data
                        if (s_Player.saveData.data[s_Player.saveData.difficulty].levels[level] < 2)
                        {
                            // Status 2 and the coin are granted once; later results find the
                            // status already at 2 or more.
                            s_Player.saveData.data[s_Player.saveData.difficulty].levels[level] = 2;
                            s_Player.saveData.data[s_Player.saveData.difficulty].coins++;
                        }


                        //
                        // Check if the last level was completed
                        // so the next difficulty gets unlocked
                        //
                        if (level == s_Player.levelsCount - 1)
                        {
                            // This repeats the last-level completion in s_Results.FinishAnim, so
                            // the result is the same whichever of the two runs first.
                            if (!s_Player.saveData.completedDifficulties[s_Player.saveData.difficulty])
                            {
                                s_Player.exitToCredits = true;
                            }

                            s_Player.saveData.completedDifficulties[s_Player.saveData.difficulty] = true;
                            s_Awards.CheckForNewAwards();

                            s_Player.saveData.difficultyWasChosen = false;

                            // disable tutorial
                            s_Player.saveData.tutorial = false;
                        }
                    }


                    //
                    // Save player current best score and runes
                    //
                    s_Results.instance.SaveBestResults();

                    //
                    // -- Set "Best" panel
                    s_Results.instance.bestPanelObj.SetActive((s_Player.saveData.data[s_Player.saveData.difficulty].levels[level] >= 2));


                    //
                    // Save all
                    //
                    s_Results.instance.AutoSave();


                    // Set to 1 so the curve is evaluated at its end this frame; stage 2 then
                    // counts down from 1.
                    timeCounter = 1;
                    animStage = 2;
                }

                // make bézier curve
                tr.position = F.AS_BezierCurve(A, B, C, timeCounter);
                break;


            case 2:
                // Lasts 1 / 0.75, about 1.33 seconds, before the marker is destroyed.
                timeCounter -= Time.deltaTime * 0.75f;
                if (timeCounter <= 0)
                {
                    Kill();
                }
                break;

        }


    }



    //
    // --- kill runes impulse
    //
    void Kill()
    {
        Destroy(gameObject);
    }



}

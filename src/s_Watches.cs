/*
 * Runs the level countdown clock. A coroutine takes one second off s_Player.time each second, and
 * Update turns the remaining fraction into a smoothed dial value, checks whether the level should
 * end, and redraws the arrow, fill and text. The incTime flag keeps only one countdown coroutine
 * pending at a time. Once the dial reaches zero and no combo, sphere bonus or shuffle is pending,
 * the level finishes and this component disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using F = s_Func;

public class s_Watches : MonoBehaviour
{
    public static s_Watches instance;

    public Renderer fillRend;
    public Transform arrowTr;
    public TextMeshPro timeTxt;
    public s_Text_SM2 timeTxt_sm2;

    Color minColor;
    public Color maxColor;

    public bool isEnabled;

    int levelTime = 60;

    float time = 1f;
    float realTime = 1f;

    bool incTime = true;
    float secondSpeed = 0.1f;

    void OnEnable()
    {
        instance = this;

        // The material's starting colour is kept as the base colour that low time blends away
        // from.
        minColor = fillRend.material.color;

        incTime = true;
    }

    public void SetLevelTime(int iTime)
    {
        levelTime = iTime;
        s_Player.time = levelTime;
        // The dial eases down by one second's share per real second; with 60 seconds it moves 1/60
        // per second.
        secondSpeed = 1f / (float)levelTime;
    }

    public void AddTime(int val)
    {
        if (!s_Common.isFinishingLevel)
        {
            s_Player.time += val;
            if (s_Player.time > levelTime)
            {
                s_Player.time = levelTime;
                UpdateTime(1f);
            }
        }
    }

    void Update()
    {
        if ( s_Common.editorMode
        ||   s_Common.isResultsNow )
        {
            return;
        }

        if (isEnabled && incTime)
        {
            incTime = false;
            StartCoroutine(IncTime());
        }

        time = (float)s_Player.time / (float) levelTime;

        if (time <= 0f)
        {
            time = 0f;
        }

        if (realTime > time)
        {
            realTime -= Time.deltaTime * secondSpeed;
        }

        // Only decreases are eased; an increase from AddTime snaps realTime up at once.
        if (realTime <= time)
        {
            realTime = time;
        }

        CheckForFinishLevel();

        UpdateTime(realTime);
    }

    public void CheckForFinishLevel()
    {
        s_Game game = s_Game.instance;
        s_Level level = s_Level.instance;

        if                ( realTime <= 0f
                        &&game.comboStage <= 0
                        && level.sphereBonusObjectsCount <= 0
                        &&!s_Common.isShuffleNow)
        {
            level.ClearCheckedObject();
            // Disabling the component stops Update, so the finish runs only once.
            enabled = false;
            s_Common.isFinishingLevel = true;
            s_Game.ShowLevelComplete();
            level.KillAllBonuses();
        }
    }

    IEnumerator FinishLevelDelay()
    {
        yield return new WaitForSeconds(s_Const.levelFinishDelay);
        s_Results.instance.Open();
    }

    void UpdateTime(float val)
    {
        // Full time gives 450 degrees, the same as 90; half time gives 270.
        float angle = 90f + val * 360f;
        arrowTr.rotation = Quaternion.Euler(0, 0, angle);

        // Full time gives a cutoff of 0.001; no time left gives 0.999.
        fillRend.material.SetFloat("_Cutoff", 0.999f - val * 0.998f);

        if (val < 0.25f)
        {
            // Below a quarter of the time left, the colour shifts toward maxColor: 0.125 left is
            // halfway, and 0 is fully maxColor.
            fillRend.material.color = Color.Lerp(minColor, maxColor, (0.25f - val) * 4f);
        }
        else
        {
            fillRend.material.color = minColor;
        }

        timeTxt.text = F.ConvertSecondsToString(s_Player.time);
    }

    IEnumerator IncTime()
    {
        s_Player.time--;
        
        if (s_Hint.instance != null)
        {
            s_Hint.instance.IncTime();
        }

        if (s_Game.instance != null)
        {
            s_Level.instance.IncreaseDynamicColor();
        }

        if (s_IceGolem.instance != null)
        {
            s_IceGolem.instance.timeForAward++;
        }

        if (s_Player.time <= 0)
        {
            s_Player.time = 0;
        }

        // WaitForSeconds uses scaled time, so the countdown halts while Time.timeScale is 0.
        yield return new WaitForSeconds(1f);
        incTime = true;
    }
}

/*
 * Counts the shown score up toward s_Player.levelScore at a speed of 3 plus s_Const.scoreSpeed
 * times the remaining gap. Large gaps close fast and the last points tick slowly; the count stops
 * exactly at the target and never counts down.
 */
using TMPro;
using UnityEngine;

public class s_ScorePanel : MonoBehaviour
{
    public TextMeshPro scoreTxt;
    public s_Text_SM2 scoreTxt_sm2;

    float realScore;

    float speed;

    void Update()
    {
        if (realScore < s_Player.levelScore)
        {
            int dif = s_Player.levelScore - (int)realScore;

            speed = 3f + s_Const.scoreSpeed * dif;

            realScore += Time.deltaTime * speed;
            if (realScore >= s_Player.levelScore)
            {
                realScore = s_Player.levelScore;
            }

            scoreTxt.text = ((int)realScore).ToString();
        }
    }
}

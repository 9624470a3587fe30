/*
 * Serializable struct gathering results-screen references: score and task captions, TextMeshPro
 * value fields, task stage entries and two medal references.
 */
using UnityEngine;
using TMPro;

[System.Serializable]
public struct TResultsGroup
{
    public GameObject    txtScoreObj_caption;
    public TextMeshPro   txtScoreObj_value;
    public GameObject    txtTask0Obj_caption;
    public TextMeshPro   txtTask0Obj_value;
    public GameObject    txtTask1Obj_caption;
    public s_ResultsStage[] task_0_stages;
    public s_ResultsStage   task_1_stage;
    public s_ResultsCoin    task0_medal;
    public s_ResultsCoin    task1_medal;
}

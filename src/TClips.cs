/*
 * Serializable struct of seven AudioClip arrays, one per sound category, each able to hold any
 * number of clips.
 */
using UnityEngine;

[System.Serializable]
public struct TClips
{
    public AudioClip[] clip_matchGeneral;
    public AudioClip[] clip_matchTones;
    public AudioClip[] clip_lightning_target;
    public AudioClip[] clip_task_panel;
    public AudioClip[] clip_finishlevel;

    public AudioClip[] clip_popup;
    public AudioClip[] clip_result_task;
}

/*
 * Serializable struct holding AudioSource references for interface and gameplay sound effects,
 * grouped as interface, object handling, matching, destruction, level progress, ice golem and
 * special effects. Most entries are single sources, while level-bonus and sphere-bonus activations
 * are arrays. Being a struct, a copy carries the same references, so it plays through the same
 * AudioSource components.
 */
using UnityEngine;

[System.Serializable]
public struct TSfxNames
{
    public AudioSource sfx_button_click;
    public AudioSource sfx_button_over;
    public AudioSource sfx_shop_buyUpgrade;
    public AudioSource sfx_map_open;
    public AudioSource sfx_startLevel;
    public AudioSource sfx_results_open;
    public AudioSource sfx_results_coin;
    public AudioSource sfx_results_score;
    public AudioSource sfx_message_open;
    public AudioSource sfx_panel_open;

    public AudioSource sfx_object_click;
    public AudioSource sfx_object_drop;
    public AudioSource sfx_swap;

    public AudioSource sfx_matchGeneral;
    public AudioSource sfx_matchTone;
    public AudioSource sfx_matchRune;
    public AudioSource sfx_shuffle;

    public AudioSource sfx_lavaObject_destroy;
    public AudioSource sfx_rootedObject_destroy;
    public AudioSource sfx_spider_kill;
    public AudioSource sfx_spider_feed;
    public AudioSource sfx_platform_destroy;
    public AudioSource sfx_segment_found;
    public AudioSource sfx_freezedObject_destroy;
    public AudioSource sfx_freezedObject_freeze;
    
    public AudioSource sfx_comboComplete;
    public AudioSource sfx_levelComplete;
    public AudioSource sfx_lift_move;
    public AudioSource sfx_medalComplete;

    public AudioSource sfx_iceGolem_attackMagic;
    public AudioSource sfx_iceGolem_startFreezeing;
    public AudioSource sfx_iceGolem_defeat;
    public AudioSource sfx_iceGolem_move;

    /// <summary>
    /// These two hold several sources that are picked by index; an empty array holds none, and
    /// indexing past its length throws IndexOutOfRangeException.
    /// </summary>
    public AudioSource[] sfx_levelBonus_activate;
    public AudioSource[] sfx_sphereBonus_activate;

    public AudioSource sfx_asteroid_exp;
    public AudioSource sfx_lightning_target;
    public AudioSource sfx_specialRunesKiller_target;
    public AudioSource sfx_paint_drop;
}

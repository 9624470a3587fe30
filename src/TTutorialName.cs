/*
 * Fifteen identifiers valued by position, 0 to 14; Level_5 equals 7, not 5.
 */
using UnityEngine;

public enum TTutorialName
{
    Level_0,
    ShopFirst,
    Level_1,
    ShopSecond,
    Level_2,
    ShopThird,

    Level_3,
    Level_5,

    Level_6,

    Level_7,

    Level_8,

    Level_9,

    Level_10,

    Level_12,

    Hint_Tutorial,

}

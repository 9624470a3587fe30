/*
 * Declares twelve tutorial action kinds and a serializable record of a pX, pY position and an int
 * color.
 */
using System;
using UnityEngine;

public enum TTutorialAction
{
    Click,
    ButtonClick,
    ObjectClick,
    DropObjects,
    BuyUpgrade,
    MapOpen,
    MapClick,
    FrogFeed,
    SegmentFlying,
    GolemComig,
    GolemFreezing,
    GolemGetAttacked,
}


[System.Serializable]
public struct TTutorialDropColor
{
    public int pX, pY;
    public int color;
}

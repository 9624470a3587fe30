/*
 * Declares six object colors, per-type drop settings and twelve object types; both enums take
 * implicit values from 0 in declaration order.
 */
using UnityEngine;

public enum TObjectColor
{
    red         ,
    blue        ,
    yellow      ,
    green       ,
    violet      ,
    celestial   ,
}


[System.Serializable]
public struct TObjectOptions
{
    public float dropChance;
    public int max;
}

public enum TObjectType
{
    Rune           ,            
    SpecialRune    ,
    BurningRune    ,
    HolyRune        ,
    ElectricRune    ,
    TimeRune        ,
    Lava            ,
    RootedObject    ,
    SpiderObject    ,
    Rock            ,
    Wall            ,
    FreezedObject   
}

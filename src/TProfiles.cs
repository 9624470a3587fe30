/*
 * Declares a description-kind enum and a serializable per-difficulty progress record.
 */
using System;
using UnityEngine;

public enum TDescriptionKind
{
    Null,
    Icon,
    Plus,
    Minus
}

[System.Serializable]
public struct TDifficultyData
{
    public int score;
    public int coins;
    public int[] levels;
    /// <summary>
    /// Unity's serializer does not handle two-dimensional arrays like task0.
    /// </summary>
    public bool[,] task0;
    public bool[] task1;
    public int[] upgrades;
    public int[] bestScore;
    public int[] bestRunes;
}

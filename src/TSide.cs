/*
 * Serializable enum of two sides: Left is 0, Right is 1.
 */
using UnityEngine;

[System.Serializable]
public enum TSide
{
    Left, Right
}

/*
 * Enum with two displacement modes: Default is 0, RandomRotation is 1.
 */
using UnityEngine;

public enum TDisplacementKind
{
    Default,
    RandomRotation
}

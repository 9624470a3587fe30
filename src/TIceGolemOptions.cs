/*
 * Serializable ice-golem tuning: freeze caps, repeat count, start delay and two TLineF intervals.
 */
using UnityEngine;

[System.Serializable]
public struct TIceGolemOptions
{
    public int maxFreezedObjectsOnLevel;
    public int maxFreezingAtOnce;

    public int freezingRepeatCount;
    public float startDelay;

    public TLineF freezingInterval, comingInterval;
}

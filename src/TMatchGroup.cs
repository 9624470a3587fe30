/*
 * Pairs an int color with a TPoint list, which defaults to null.
 */
using System.Collections.Generic;
using UnityEngine;


public struct TMatchGroup
{
    public int                   color;
    public List<TPoint>          coords;
}

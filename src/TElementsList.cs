/*
 * Serializable struct wrapping a single array of GameObject references.
 */
using UnityEngine;

[System.Serializable]
public struct TElementsList
{
    public GameObject[] Elements;
}

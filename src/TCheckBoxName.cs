/*
 * Serializable enum of six checkbox identifiers, valued 0 to 5 by position.
 */
using UnityEngine;

[System.Serializable]
public enum TCheckBoxName
{
    Tutorial,
    Fullscreen,
    Cursor,

    Normal            ,
    Hard              ,
    Hardcore

}

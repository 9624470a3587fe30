/*
 * Enum of three audio fade states, implicitly valued 0, 1 and 2.
 */
using UnityEngine;

public enum TFadeAudioType
{
    Idle,
    FadeIn,
    FadeOut,
}

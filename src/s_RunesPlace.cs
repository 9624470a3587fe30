/*
 * Shows a rune count on a TextMeshPro text and exposes itself as a singleton once Start has run.
 */
using UnityEngine;


using TMPro;

public class s_RunesPlace : MonoBehaviour
{
    public static s_RunesPlace instance;

    public TextMeshPro txt;
    public s_Text_SM2 txt_sm2;
    public s_RunesPlace_gates sRunesGates;
    public Transform dummyTopTr;
    public Transform dummyBottomTr;

    public GameObject placeObj;


    // Privates
    bool closed = false;
    int value = 0;

    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    public void Set(int val)
    {
        value = val;
        // Negative values are clamped and shown as 0.
        if (value <= 0)
        {
            value = 0;
        }

        txt.text = value.ToString();
    }

}

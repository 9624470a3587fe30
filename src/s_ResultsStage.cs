/*
 * Displays one rune stage indicator on the results screen. Each property setter stores its value
 * and updates the display at once: the threshold text, a switch between the completed and
 * grayscale objects, and sprites chosen by rune kind.
 */
using UnityEngine;

using TMPro;

public class s_ResultsStage : MonoBehaviour
{
    public Sprite[] pRuneSprites;
    public Sprite[] pRuneSprites_gs; // gs = grayscale


    [SerializeField]
    private TextMeshPro txt;

    [SerializeField]
    private GameObject completedObj;

    [SerializeField]
    private SpriteRenderer completedRend;

    [SerializeField]
    private GameObject grayscaleObj;

    [SerializeField]
    private SpriteRenderer grayscaleRend;


    private string text = "0";
    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            text = value;
            txt.text = text;
        }
    }


    private bool isEnabled = false;
    public bool IsEnabled
    {
        get
        {
            return isEnabled;
        }
        set
        {
            isEnabled = value;
            // Exactly one of the two objects is active at a time.
            completedObj.SetActive(isEnabled);
            grayscaleObj.SetActive(!isEnabled);
        }
    }

    private int kind = 0;
    public int Kind
    {
        get
        {
            return kind;
        }
        set
        {
            // kind indexes both sprite arrays, so it must be valid for each; s_Results sets it
            // from GetRuneColorFromLevel.
            kind = value;
            // assign sprites
            completedRend.sprite = pRuneSprites[kind];
            grayscaleRend.sprite = pRuneSprites_gs[kind];
        }
    }

}

/*
 * Shows one rune target: its number, plus a rune sprite drawn in colour when the target is done or
 * in grey when not. Exactly one of the two objects is active at a time.
 */
using TMPro;
using UnityEngine;

public class s_LevelPanel_stage : MonoBehaviour
{
    [SerializeField] TextMeshPro txt;

    [SerializeField] GameObject completedObj;
    [SerializeField] SpriteRenderer completedRend;

    [SerializeField] GameObject grayscaleObj;
    [SerializeField] SpriteRenderer grayscaleRend;
    
    public Sprite[] pRuneSprites; 
    public Sprite[] pRuneSprites_gs; 

    bool isEnabled;

    public bool IsEnabled
    {
        get {return isEnabled;}
        set 
        { 
            isEnabled = value; 
            completedObj.SetActive(isEnabled);
            grayscaleObj.SetActive(!isEnabled);
        }
    }

    string text = "0";

    public string Text
    {
        get {return text;}
        set 
        { 
            text = value; 
            txt.text = text;
        }
    }

    int kind;

    public int Kind
    {
        get {return kind;}
        set
        {
            kind = value;
            // Kind indexes both sprite arrays, so each array needs an entry at that index.
            completedRend.sprite = pRuneSprites[kind];
            grayscaleRend.sprite = pRuneSprites_gs[kind];
        }
    }
}

/*
 * Shows the level number in a text field and opens the popup when clicked.
 */
using UnityEngine;
using TMPro;

public class s_guiLevelPanel : MonoBehaviour
{
    public static s_guiLevelPanel instance;

    [SerializeField] private TextMeshPro txt;
    public s_Button buttonObj;
    
    private int level;
    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
            // Level is stored zero-based and shown one-based: level 0 displays 1.
            int showLevel = level + 1;
            txt.text = showLevel.ToString();
        }
    }
    
    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    public void OnClick()
    {
        s_Popup sp = s_Popup.instance;
        if (sp != null)
        {
            sp.Open();
        }
    }
}

/*
 * A floating level label that fades in while IncAlpha is called each frame and fades out by itself
 * in Update once the calls stop. IncAlpha adds 6 per second and Update removes 2, so a steady
 * caller gains a net 4 per second.
 */
using TMPro;
using UnityEngine;

public class s_Map_levelPanel : MonoBehaviour
{
    [SerializeField]
    private TextMeshPro txt;
    [SerializeField]
    private SpriteRenderer locSprRend;
    [SerializeField]
    private Sprite[] pLocSprites;

    public Transform tr;

    int level = -1;

    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            txt.text = (value + 1).ToString();
            if (level != value)
            {
                // A new level restarts the fade below zero. IncAlpha must first climb back through
                // the negative value, which delays the label showing; Update ignores values at or
                // below zero.
                Alpha = -s_Const.mapLevPanelShowDelay;
                txt.ForceMeshUpdate();
            }
            
            level = value;
        }
    }

    int location;

    public int Location
    {
        get
        {
            return location;
        }
        set
        {
            locSprRend.sprite = pLocSprites[value];
            location = value;
        }
    }

    float alpha;

    public float Alpha
    {
        get { return alpha; }
        set
        {
            alpha = value;
            txt.alpha = alpha;
            Color c = locSprRend.color;
            locSprRend.color = new Color(c.r, c.g, c.b, alpha);
        }
    }
    
    void Update()
    {
        if (Alpha > 0f)
        {
            Alpha -= Time.deltaTime * 2f;
            if(Alpha <= 0f)
            {
                Alpha = 0f;
                // A fully faded label deactivates itself.
                gameObject.SetActive(false);
            }
        }
    }

    public void IncAlpha()
    {
        if(Alpha < 1f)
        {
            Alpha += Time.deltaTime * 6f;
            if(Alpha >= 1f)
            {
                Alpha = 1f;
            }
        }
    }
}

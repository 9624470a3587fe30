/*
 * Lays out a story dialog: a template index picks the panel sprite and the text box's vertical
 * position and height, and AssignTextData applies the text settings before the template.
 */
using UnityEngine;
using TMPro;

public class s_StoryDialog : MonoBehaviour {

    public TextMeshPro txt;
    int template = 0;
    public SpriteRenderer panelSprRend;
    [SerializeField]
    private Sprite[] pTemplateSprites;

    /// <summary>
    /// Indexed by template, e.g. template 2 puts the text at y 0.070 with height 5.26.
    /// </summary>
    private float[] templatePosY = new float[] { 0.055f, 0.059f, 0.070f, 0.055f, 0.100f };
    private float[] templateHeight = new float[] { 2.40f, 3.80f, 5.26f, 6.95f, 8.73f };

    public int Template
    {
        get { return template; }
        set
        {
            template = value;
            // An index past the sprite array, or a slot with no sprite, only stores the index and
            // leaves the panel and text layout unchanged.
            if (template < pTemplateSprites.Length && pTemplateSprites[template] != null)
            {
                panelSprRend.sprite = pTemplateSprites[template];

                RectTransform txtRt = txt.rectTransform;

                // positionY
                if (template < templatePosY.Length)
                {
                    txtRt.localPosition = new Vector3(txtRt.localPosition.x, templatePosY[template], txtRt.localPosition.z);
                }

                // sizeY
                if (template < templateHeight.Length)
                {
                    txtRt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, templateHeight[template]);
                }
            }
        }
    }
    public void AssignTextData(txt_Tutorial iTxtData)
    {
        s_TextData.AssignText(txt.gameObject, iTxtData);
        // Set after the text data, so the template's position and height are applied last.
        Template = iTxtData.template;
    }

}

/*
 * Keeps a TextMeshPro label and an optional shadow label in step: both receive the same text, fade
 * by one shared relative alpha and can be rebuilt together.
 */
using UnityEngine;
using TMPro;

public class s_Text_SM2 : MonoBehaviour {

    public TextMeshPro txtObj;
    public TextMeshPro txtObj_shadow;
    private Color startCol, startShadowCol;
    private string text;
    private float alphaRelative;

    /// <summary>
    /// The base colours are captured here, as the object is created, so AlphaRelative set right
    /// after fades from them.
    /// </summary>
    private void Awake()
    {
        startCol = txtObj.color;
        if (txtObj_shadow != null)
            startShadowCol = txtObj_shadow.color;
    }

    public string Text
    {
        get { return text; }
        set
        {
            text = value;
            txtObj.text = text;
            if (txtObj_shadow != null)
                txtObj_shadow.text = text;
        }
    }

    public float AlphaRelative
    {
        get { return alphaRelative; }
        set
        {
            // The value is clamped to 0–1 and multiplied into the captured start alpha, so
            // repeated sets don't compound, e.g. a start alpha of 0.8 with 0.5 gives 0.4, and with
            // 1.5 gives 0.8.
            alphaRelative = value;
            if (alphaRelative < 0)
                alphaRelative = 0;
            else if (alphaRelative > 1)
                alphaRelative = 1;
            txtObj.color = new Color(startCol.r, startCol.g, startCol.b, startCol.a * alphaRelative);
            if (txtObj_shadow != null)
                txtObj_shadow.color = new Color(startShadowCol.r, startShadowCol.g, startShadowCol.b, startShadowCol.a * alphaRelative);
        }
    }
    public void ForceMeshUpdate()
    {
        // Rebuilds the text meshes now rather than at the next render, so sizes reflect new text
        // in the same frame.
        txtObj.ForceMeshUpdate();
        if (txtObj_shadow != null)
            txtObj_shadow.ForceMeshUpdate();
    }

}

/*
 * Tints the preview sphere sprite with the fillColors entry at the given index.
 */
using UnityEngine;

public class s_MapPreviewSphere : MonoBehaviour {

	public Color[] fillColors;
	public SpriteRenderer fillSprRend;

	public void SetFillColor(int iIndex){
		fillSprRend.color = fillColors[iIndex];
	}
}

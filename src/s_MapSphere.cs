/*
 * Colours the map sphere by setting _Progress to 1 and _Color to the chosen fillColors entry on
 * the fill renderer's material instance.
 */
using UnityEngine;

public class s_MapSphere : MonoBehaviour {

	public Color[] fillColors;
	public GameObject fillObj;
	private Material fillMaterial;

	public void SetFillColor(int iIndex){
		Renderer rend = fillObj.GetComponent<Renderer>();
		if(rend!=null){
			fillMaterial = rend.material;
			fillMaterial.SetFloat("_Progress", 1);
		}
		fillMaterial.SetColor("_Color", fillColors[iIndex]);
	}
}

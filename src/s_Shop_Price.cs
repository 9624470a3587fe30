/*
 * Shows an integer price in the serialized TextMeshPro label.
 */
using UnityEngine;
using TMPro;

public class s_Shop_Price : MonoBehaviour {
	[SerializeField]
	TextMeshPro txt;

	public void SetPrice(int value){
		txt.text = value.ToString();
	}
}

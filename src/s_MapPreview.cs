/*
 * Fills the preview map. Each child marker up to levelsCount gets its index and then its saved
 * status for the current difficulty. The sphere is then tinted by the available pack.
 */
using UnityEngine;

public class s_MapPreview : MonoBehaviour {
	public s_MapPreviewSphere sMapPreviewSphere;

	[HideInInspector]
	public s_MapLevel_preview[] Levels;
	// Use this for initialization

	public void InitializeMap () {
		Levels = transform.GetComponentsInChildren<s_MapLevel_preview>();
		for(int i=0; i<s_Player.levelsCount; i++){
			Levels[i].level = i;
			Levels[i].Status = s_Player.saveData.data[s_Player.saveData.difficulty].levels[i];
		}
		sMapPreviewSphere.SetFillColor(s_Player.GetAvaliablePack());
	}

}

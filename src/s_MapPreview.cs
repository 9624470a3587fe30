using UnityEngine;

public class s_MapPreview : MonoBehaviour {
	public s_MapPreviewSphere sMapPreviewSphere;

	[HideInInspector]
	public s_MapLevel_preview[] Levels;
	// Use this for initialization

	public void InitializeMap () {
		// Expects at least levelsCount preview nodes among the children, in level order; fewer
		// throws.
		Levels = transform.GetComponentsInChildren<s_MapLevel_preview>();
		int all = s_Player.levelsCount;
		for(int i=0; i<all; i++){
			Levels[i].level = i;
			Levels[i].Status = s_Player.saveData.data[s_Player.saveData.difficulty].levels[i];
		}
		int ind = s_Player.GetAvaliablePack();
		// The result of GetAvaliablePack is used as an index into the sphere's fillColors.
		sMapPreviewSphere.SetFillColor(ind);
	}

}

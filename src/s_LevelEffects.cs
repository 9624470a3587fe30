/*
 * Registers a static instance and, outside editor mode, creates an inactive chosen-object effect
 * from a prefab as its child, keeping its component in chosenObjFx.
 */
using UnityEngine;

public class s_LevelEffects : MonoBehaviour {
	public static s_LevelEffects instance;
	public s_ChosenObjectFx chosenObjFx;

	void Start(){
		instance = this;
		if (s_Common.editorMode == false) {
			this.InitializeLevelEffects ();
		}
	}

	public void InitializeLevelEffects(){
		GameObject effect = Instantiate (s_Prefabs.instance.pChosenObjFx.gameObject);
		this.chosenObjFx = effect.GetComponent<s_ChosenObjectFx> ();
		effect.name = "ChosenObjFx";
		effect.transform.parent = this.transform;
		effect.SetActive (false);
	}
}

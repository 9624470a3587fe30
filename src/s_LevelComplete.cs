/*
 * Shows the level-complete text with its animation and sound on start. After levelFinishDelay,
 * Update waits until the level is idle and no special runes or segments are flying. It then opens
 * the results, stops the particles and hides the text.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class s_LevelComplete : MonoBehaviour {
	public static s_LevelComplete instance;
	[SerializeField]
	private TextMeshPro txt;		
	[SerializeField]
	private ParticleSystem fx;
	[SerializeField]
	private Animation anim;
	private bool doCheckFinishLevel;

	// Use this for initialization
	void Start () {
		instance = this;
		s_TextData.AssignText (txt.gameObject, s_TextData.levelComplete);
		this.Show ();
	}

	private void Show(){
		this.anim.Play ("levCompleteTxt_show_0");
		s_Audio.instance.PlaySfx (s_Audio.instance.sfx.sfx_levelComplete);
		this.StartCoroutine (FinishLevelDelay ());
	}

	private IEnumerator FinishLevelDelay(){
		yield return new WaitForSeconds (s_Const.levelFinishDelay);
		this.doCheckFinishLevel = true;
	}

	private void StartIdleAnim(){
		this.anim.CrossFade ("levCompleteTxt_idle_0", 0.5f);
	}

	void Update(){
		if (this.doCheckFinishLevel && s_Level.instance.CanDoSomething() && s_Level.instance.flyingSpecialRunes <= 0
		    && s_Level.instance.flyingSegments <= 0) {
			s_Results.instance.Open ();
			this.fx.Stop(true);
			// Cleared so the results open only once.
			this.doCheckFinishLevel = false;
			this.anim.CrossFade("levCompleteTxt_hide_0");
		}
	}
}

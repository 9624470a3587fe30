/*
 * Drives the start of a level and the combo counter. Start clears player state, resets the rune
 * place, plays the pre-start animation and fades in. Update counts the start delay down, then
 * plays the start animation and sound. FinishStartLevelAnimEvent enables the watches, opens the
 * rune gates and checks for a tutorial. IncreaseCombo raises the combo stage and refreshes its
 * timer, and Update resets the stage to zero only once the timer has run out and no dropping,
 * killed or sphere-bonus objects are pending in the level.
 */
using UnityEngine;
using F = s_Func;

public class s_Game : MonoBehaviour {

	public static s_Game instance;
	public s_Shake shake;
	public s_ScorePanel scorePanel;
	public Animation anim;
	public GameObject underlaySimple;
	public GameObject underlayLight;

	public int comboStage;
	float comboTimer;
	float startDelay;

	// Use this for initialization
	void Start () {
		instance = this;

		s_Player.Clear();
		s_RunesPlace.instance.Set(0);

		anim.Play("game_beforeStart");
		startDelay = s_Const.guiStartDelay;

		s_Common.isStartGameAnimNow = true;
		s_Common.instance.sFade.FadeIn("startlevel");
	}

	public void InitializeUnderlay () {
		s_LevelOptions sLevelOptions = s_LevelOptions.instance;
		if( sLevelOptions != null  &&   underlaySimple != null  &&  underlayLight != null ) {
			underlaySimple.SetActive( !sLevelOptions.lightUnderlay );
			underlayLight.SetActive( sLevelOptions.lightUnderlay );
		}
	}

	public static void ShowLevelComplete () {
		Instantiate(
			s_CommonPrefabs.instance.pLevelComplete, new Vector3(1.07f, 0, 0), Quaternion.identity );
	}

	void FinishStartLevelAnimEvent () {
		if (s_Frog.instance != null) {
			s_Frog.instance.anim.Stop();
			s_Frog.instance.anim.Play("task1_0_frog_idle");
		}
		s_Common.isStartGameAnimNow = false;
		if( s_Watches.instance != null ) {
			s_Watches.instance.isEnabled = true;
		}
		s_RunesPlace.instance.sRunesGates.Open();

		s_Tutorial.CheckForTutorial();
	}

	// Update is called once per frame
	void Update () {
		// Runs once: startDelay is clamped to zero when it expires, so the start animation and
		// sound never repeat.
		if (startDelay > 0) {
			startDelay -=Time.deltaTime;
			if(startDelay <= 0) {
				startDelay = 0;
				anim.Play("game_start_0");
				s_Audio.instance.PlaySfx (s_Audio.instance.sfx.sfx_startLevel);
			}
		}

		s_Level sLevel = s_Level.instance;
		comboTimer -= Time.deltaTime;
		if (comboTimer <= 0 
			&&  sLevel.dropedObjectsCount <= 0 
			&&  sLevel.killedObjectsCount <= 0 
			&&  sLevel.sphereBonusObjectsCount <= 0) {
			comboTimer = 0;
			// Combo text appears only for stages at or above the threshold, and is shown before
			// the stage is zeroed.
			if(comboStage >= s_Const.comboShowTextStage) {
				s_ComboText.Show( comboStage, new Vector3(1.07f, 1.92f, 0) );
			}
			comboStage = 0;
		}
	}

	public void IncreaseCombo () {
		comboTimer = s_Const.comboInterval;
		comboStage ++;
		// Stores a new personal best combo and rechecks awards against it.
		if( comboStage > s_Player.saveData.maxCombo ) {
			s_Player.saveData.maxCombo = comboStage;
			s_Awards.CheckForNewAwards(null);
		}
	}

	public void ComboDelayAfterExplosion () {
		// Gives twice the normal window before the combo can end.
		comboTimer = s_Const.comboInterval * 2;
	}
}

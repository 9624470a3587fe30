/*
 * Runs one explosion effect on the level grid: Explode kills objects at and around a cell
 * according to kind, and adds shake, sound and score. It then starts a timer that Update advances.
 * At dropDelay, Middle releases the level's explosion count and asks the level to drop objects; at
 * lifeTime, Finish destroys the effect. Each Explode increments s_Level.explosionsCount and Middle
 * decrements it once, so drop checks elsewhere can wait on that counter.
 */
using UnityEngine;
using F = s_Func;

public class s_Explosion : MonoBehaviour {
	public TExplosionKind kind;
	private bool dropChecked;
	private float timeCounter;
	private bool doAnimate;
	public float lifeTime = 2f;
	public float dropDelay = 0.7f;
	public Color[] colors = new Color[6];

	public void Explode(int iX, int iY, int iColor){
		// Balanced by the single decrement in Middle.
		s_Level.instance.explosionsCount++;
		switch (this.kind) {
		case TExplosionKind.Asteroid:
			KillObject (iX, iY, false);
			s_Game.instance.shake.DoShake (1f, 30f, 1.5f, 100f, 1.5f);
			break;
		case TExplosionKind.BurningRune:
			s_Game.instance.ComboDelayAfterExplosion ();
			KillObject (iX, iY, true);
			s_Game.instance.shake.DoShake (1f, 20f, 1.5f, 100f, 3f);
			// Offsets from F.dir8 are gathered first, and those from F.dir12 only when the first
			// set holds fewer live objects than the upgrade allows. Each set is shuffled on its
			// own and the first stays in front. With 5 allowed and 3 live dir8 cells, all 3 die
			// plus 2 random dir12 cells.
			int burningCount = s_Player.GetUpgradeValue (2);
			System.Collections.Generic.List<TPoint> pointsN1 = new System.Collections.Generic.List<TPoint>();
			System.Collections.Generic.List<TPoint> pointsN2 = new System.Collections.Generic.List<TPoint>();
			for (int i = 0; i < F.dir8.Length; i++) {
				if (s_Level.instance.ObjectAvaliable (iX + F.dir8[i].X, iY + F.dir8[i].Y)) {
					pointsN1.Add(F.Point(iX + F.dir8[i].X, iY + F.dir8[i].Y));
				}
			}
			int count = pointsN1.Count;
			if (count < burningCount) {
				for (int p = 0; p < F.dir12.Length; p++) {
					if(s_Level.instance.ObjectAvaliable (iX + F.dir12[p].X, iY + F.dir12[p].Y)){
						pointsN2.Add(F.Point (iX + F.dir12[p].X, iY + F.dir12[p].Y));
					}
				}
			}
			F.Shuffle (ref pointsN1);
			F.Shuffle (ref pointsN2);
			pointsN1.AddRange (pointsN2);
			count = pointsN1.Count;
			if (count > burningCount) {
				count = burningCount;
			}
			for (int p = 0; p < count; p++) {
				KillObject(pointsN1[p].X, pointsN1[p].Y, false);
			}
			s_Audio.instance.PlaySfx (s_Audio.instance.sfx.sfx_levelBonus_activate [0]);
			s_Player.Score((int)TScore.levelBonusActivate);
			break;
		case TExplosionKind.HolyRune:
			s_Game.instance.ComboDelayAfterExplosion ();
			KillObject (iX, iY, true);
			s_Game.instance.shake.DoShake (1f, 20f, 1.5f, 100f, 3f);
			int holyCount = F.dir.Length;
			for (int p = 0; p < holyCount; p++) {
				KillObject(iX+F.dir[p].X, iY+F.dir[p].Y, false);
			}
			s_Audio.instance.PlaySfx (s_Audio.instance.sfx.sfx_levelBonus_activate [1]);
			s_Player.Score((int)TScore.levelBonusActivate);
			break;
		case TExplosionKind.TimeRune:
			KillObject (iX, iY, true);
			// colors[iColor] tints every child particle system, so iColor must index the colour
			// array, which has six entries by default.
			ParticleSystem[] fxs = this.GetComponentsInChildren<ParticleSystem> ();
			int fxsCount = fxs.Length;
			for(int f = 0; f < fxsCount; f++){
				fxs[f].startColor = colors[iColor];
			}
			s_Audio.instance.PlaySfx (s_Audio.instance.sfx.sfx_levelBonus_activate [3]);
			s_Player.Score((int)TScore.levelBonusActivate);
			break;
		case TExplosionKind.SpecialRunesKiller:
			s_Game.instance.shake.DoShake (1f, 30f, 1.5f, 100f, 1.5f);
			break;
		case TExplosionKind.FreezeImpulse:
			s_Game.instance.shake.DoShake (1f, 30f, 1.5f, 100f, 1.5f);
			break;
		case TExplosionKind.AttackGolemImpulse:

			break;
		}
		this.doAnimate = true;
	}

	public void Explode(int iX, int iY){
		this.Explode (iX, iY, 0);
	}

	void Update(){
		if (this.doAnimate) {
			this.timeCounter += Time.deltaTime;
			// dropChecked lets Middle run once, even though the time stays past dropDelay on later
			// frames.
			if(!dropChecked && this.timeCounter >= this.dropDelay){
				this.Middle();
			}
			if(this.timeCounter >= this.lifeTime){
				this.Finish();
			}
		}
	}

	void Middle(){
		s_Level.instance.explosionsCount--;
		s_Level.instance.CheckForDropObjects ();
		// After a freeze impulse, the hint tutorial opens if the level is idle, no level finish or
		// tutorial is under way and the board has no move left.
		if (this.kind == TExplosionKind.FreezeImpulse && s_Level.instance.CanDoSomething() && !s_Common.isFinishingLevel && !s_Common.isTutorialNow && !s_Algorithms.instance.AtLeastOneMove()) {
			s_Tutorial.OpenTutorialPrefab (s_CommonPrefabs.instance.pHintTutorial);
		}
		this.dropChecked = true;
	}

	void Finish(){
		Destroy (this.gameObject);
	}

	private void KillObject(int iX, int iY, bool instantKill){
		// Cells that ObjectAvaliable rejects are skipped.
		if (s_Level.instance.ObjectAvaliable (iX, iY)) {
			s_Level.instance.Level[iX, iY].Kill(instantKill, false);
		}
	}
}

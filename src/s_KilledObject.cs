/*
 * Plays the kill animation for a level object as a separate copy, in four stages driven by Update.
 * StartKillAnimation copies cell, kind, type, sprite and bounce state from the target, raises the
 * level's killedObjectsCount and starts stage 1. Stage 2 runs MiddleKilling once, which spawns the
 * rune's effect and lowers the count again. While the count is above zero, the combo in s_Game
 * cannot reset. Stage 3 fades the sprite, and stage 4 waits for the kill particles to die before
 * FinishKilling resets and deactivates the object.
 */
using UnityEngine;
using System.Collections.Generic;
using F = s_Func;

public class s_KilledObject : s_Object {

	int animStage;
	float timeCounter;
	float speed = 2f;
	s_LevelObject targetObj;

	public GameObject killLightObj;
	Transform killLightTr;
	SpriteRenderer killLightSprRend;

	public ParticleSystem[] kill_fxs;
	public Color[] killFxColors;

	// Use this for initialization
	void Start () {
		tr = transform;
	}

	public override void AssignObject (s_Object iObj) {
		// StartKillAnimation activates the object and calls this at once, so Start may not have
		// run yet and tr can still be null.
		if (tr == null) {
			tr = transform;
		}
		base.AssignObject(iObj);
		tr.position = iObj.tr.position;
		if (killLightObj != null) {
			killLightTr = killLightObj.transform;
			killLightSprRend = killLightObj.GetComponent<SpriteRenderer>();
			killLightSprRend.sprite = sprRend.sprite;
		}
		// The particle colour changes only when a colour exists for this kind; otherwise the
		// previous colour stays.
		if (killFxColors.Length > iObj.kind) {
			kill_fxs[1].startColor = killFxColors[iObj.kind];
		}
		startLocalPos = iObj.startLocalPos;
		// These casts require iObj to be an s_LevelObject, so the bounce carries on smoothly from
		// where the target was.
		isBounceNow = ((s_LevelObject)iObj).isBounceNow;
		bounceSpeed = ((s_LevelObject)iObj).bounceSpeed;
		bounceCounter = ((s_LevelObject)iObj).bounceCounter;
	}

	public void StartKillAnimation (s_LevelObject iTargetObj) {
		targetObj = iTargetObj;
		// Cell, kind and type are copied first because the type check below and MiddleKilling rely
		// on them.
		pX = targetObj.pX;	pY = targetObj.pY;
		kind = targetObj.kind;
		type = targetObj.type;
		gameObject.SetActive(true);
		AssignObject(iTargetObj);
		timeCounter = 0;
		animStage = 1;
		if ( killLightObj != null ) {
			killLightObj.SetActive(true);
		}
		// Special runes speed up and stop their own child particles so the kill effects replace
		// them.
		if (type == TObjectType.SpecialRune  &&  fx0 != null) {
			ParticleSystem[] fxs = fx0.GetComponentsInChildren<ParticleSystem>();
			int fxsLen = fxs.Length;
			for (int i = 0; i < fxsLen; i++) {
				fxs[i].playbackSpeed = 5f;
				fxs[i].Stop ();
			}
		}
		s_Level.instance.killedObjectsCount++;
	}

	#region bounce
	bool isBounceNow;
	float bounceSpeed;
	float bounceCounter;
	#endregion

	void MiddleKilling () {
		// Releases the target here, halfway through, once its explosion or effect is about to be
		// spawned.
		targetObj.isKillingNow = false;
		if (fx0 != null) {
			fx0.SetActive (false);
		}
		if (type == TObjectType.BurningRune) {
			s_Camera_Displacement.instance.CreateDisplacementFx(
				tr.position, "camera_displacement_1", TDisplacementKind.RandomRotation, 0 );
			GameObject tObj = MonoBehaviour.Instantiate(s_Prefabs.instance.effects.pBurningRuneExplosion);
			tObj.transform.parent = s_Level.instance.transform;
			tObj.transform.position = new Vector3 (tr.position.x, tr.position.y, 0);
			tObj.name = "expObj";
			tObj.GetComponent<s_Explosion> ().Explode (targetObj.pX, targetObj.pY);
		} else if (type == TObjectType.HolyRune) {
			s_Camera_Displacement.instance.CreateDisplacementFx(
				tr.position, "camera_displacement_holyExplosion", TDisplacementKind.Default, 1 );
			GameObject tObj = MonoBehaviour.Instantiate(s_Prefabs.instance.effects.pHolyRuneExplosion);
			tObj.transform.parent = s_Level.instance.transform;
			tObj.transform.position = new Vector3 (tr.position.x, tr.position.y, 0);
			tObj.name = "holyExpObj";
			tObj.GetComponent<s_Explosion> ().Explode (targetObj.pX, targetObj.pY);
			// Four lines leave the rune's cell in the order top, right, down, left.
			for (int i = 0; i < 4; i++) {
				tObj = MonoBehaviour.Instantiate(s_Prefabs.instance.effects.pHolyRuneLine);
				tObj.transform.parent = s_Level.instance.transform;
				tObj.transform.position = new Vector3 (tr.position.x, tr.position.y, 0);
				tObj.name = "holyLineObj";
				s_HolyRune_Line tHolyRune_Line = tObj.GetComponent<s_HolyRune_Line>();
				if (i == 0) {
					tHolyRune_Line.StartMoving(F.Point(pX, pY), TPoint.top(), kind);
				} else if (i == 1) {
					tHolyRune_Line.StartMoving(F.Point(pX, pY), TPoint.right(), kind);
				} else if (i == 2) {
					tHolyRune_Line.StartMoving(F.Point(pX, pY), TPoint.down(), kind);
				} else if (i == 3) {
					tHolyRune_Line.StartMoving(F.Point(pX, pY), TPoint.left(), kind);
				}
			}
		} else if (type == TObjectType.ElectricRune) {
			GameObject tObj = MonoBehaviour.Instantiate(s_Prefabs.instance.effects.pChainLightning);
			tObj.transform.parent = s_Level.instance.transform;
			tObj.transform.position = new Vector3 (tr.position.x, tr.position.y, 0);
			tObj.name = "chainLightningObj";
			tObj.GetComponent<s_ChainLightning>().StartLightning(F.Point(pX, pY), kind, 0,0, new List<TPoint>());
			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_levelBonus_activate[2]);
			s_Player.Score((int)TScore.levelBonusActivate);
		} else if (type == TObjectType.TimeRune) {
			GameObject tObj0 = MonoBehaviour.Instantiate(s_Prefabs.instance.effects.pTimeRuneExplosion);
			tObj0.transform.parent = s_Level.instance.transform;
			tObj0.transform.position = new Vector3 (tr.position.x, tr.position.y, 0);
			tObj0.name = "timeRuneExpObj";
			tObj0.GetComponent<s_Explosion>().Explode(targetObj.pX, targetObj.pY, kind);
			GameObject tObj1 = MonoBehaviour.Instantiate(s_Prefabs.instance.effects.pTimeRuneImpulse);
			tObj1.transform.parent = s_Level.instance.transform;
			tObj1.transform.position = new Vector3 (tr.position.x, tr.position.y, 0);
			tObj1.name = "timeRuneImpObj";
			Vector3 pos0 = tr.position;
			Vector3 pos2 = s_Watches.instance.transform.position;
			Vector3 pos1;
			// The control point bends the path away from the board edge. For a rune at (0,0) with
			// watches at (2,4), the midpoint is (1,2), so pY 3 or less gives (1,-3).
			if(pY <= 3) {
				pos1 = (pos0+pos2) / 2 + new Vector3(0, -5f, 0);
			} else {
				pos1 = (pos0+pos2) / 2 + new Vector3(0, +5f, 0);
			}
			tObj1.GetComponent<s_TimeRune_Impulse>().StartMoving(pos0, pos1, pos2, kind);
		}
		// The count is lowered only after the effect is spawned, so drop checks see the new
		// explosions.
		s_Level.instance.killedObjectsCount--;
		s_Level.instance.CheckForDropObjects();
	}

	void FinishKilling () {
		tr.localRotation = Quaternion.Euler(0,0,0);
		killLightTr.localRotation = tr.localRotation;
		tr.localScale = new Vector3(1,1,1);
		killLightTr.localScale = tr.localScale;
		gameObject.SetActive(false);
		killLightTr.gameObject.SetActive(false);

		Color tColor = sprRend.color;
		// Undoes stage 3's fade, leaving the sprite opaque and the light transparent for the next
		// kill.
		sprRend.color = new Color(tColor.r, tColor.g, tColor.b, 1);
		tColor = killLightSprRend.color;
		killLightSprRend.color = new Color(tColor.r, tColor.g, tColor.b, 0);
	}
		
	void Update () {
		switch (animStage) {
		case 1:
			// With speed 2 this stage lasts half a second. Scale grows from 1 to 1.05, the light
			// to about 1.1025, and the light alpha to 0.8.
			timeCounter += Time.deltaTime * speed;
			if(timeCounter >= 1) {
				timeCounter = 1;
				animStage = 2;
			}
			float tRotate = Random.Range(-4.5f, 4.5f);
			tr.localRotation = Quaternion.Euler(0,0,tRotate);
			tRotate = Random.Range(-4.5f, 4.5f);
			killLightTr.localRotation = Quaternion.Euler(0,0,tRotate);
			float tScale = 1 + timeCounter * 0.05f;
			tr.localScale = new Vector3 (tScale, tScale, 1);
			float tScaleLight = tScale * 1.05f;
			killLightTr.localScale = new Vector3 (tScaleLight, tScaleLight, 1);
			Color tColor = killLightSprRend.color;
			killLightSprRend.color = new Color(tColor.r, tColor.g, tColor.b, timeCounter * 0.8f);
			if (isBounceNow) {
				// The bounce speed decays by 25 per second until it drops below 1. The counter
				// then finishes one sine period, about 6.28, with a downward offset of at most
				// 0.05.
				if (bounceSpeed >= 1) {
					bounceSpeed -= Time.deltaTime * 25;
				}
				bounceCounter += Time.deltaTime * bounceSpeed;
				if (bounceCounter >= 6.28f) {
					bounceCounter = 0;
					isBounceNow = false;
				}
				float tDistance = Mathf.Sin(bounceCounter) * 0.05f;
				tr.localPosition = startLocalPos + new Vector2 (0, -tDistance);
				CalculateShadow( s_Input_Game.instance.mPos );
			}
			break;
		case 2:
			timeCounter = 0;
			// This stage lasts one frame: particles are stopped, the effect fires, and the fade
			// begins next frame.
			for (int i = 0, fxsLen = kill_fxs.Length; i < fxsLen; i++) {
				kill_fxs[i].Stop();
			}
			MiddleKilling();
			animStage = 3;
			break;
		case 3:
			// The fade takes one second, and the light follows the sprite's alpha.
			timeCounter += Time.deltaTime * 1f;
			if(timeCounter >= 1) {
				timeCounter = 1;
				animStage = 4;
			}
			tColor = sprRend.color;
			sprRend.color = new Color(tColor.r, tColor.g, tColor.b, 1 - timeCounter);
			killLightSprRend.color = sprRend.color;
			break;
		case 4:
			int particleCount = 0;
			for (int i = 0, fxsLen = kill_fxs.Length; i < fxsLen; i++) {
				particleCount += kill_fxs[i].particleCount;
			}
			// Stage 4 can last many frames until every kill particle has expired.
			if(particleCount <= 0) {
				FinishKilling();
			}
			break;
		}
	}
}

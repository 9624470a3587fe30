/*
 * Flies a freeze impulse from the ice golem's mouth along a curve through A, B and C to a grid
 * cell, freezes it and spawns an explosion there. It then hops to further targets until its count,
 * the column or the level's freeze cap runs out. animStage drives Update: 1 flies, 2 waits between
 * hops, 3 fades out and destroys. StartMoving must run first; it increments
 * s_Level.freezeImpulseCount, which Kill decrements once.
 */
using UnityEngine;
using F = s_Func;

public class s_FreezeImpulse : MonoBehaviour {

	private TPoint target;
	private Vector3 A, B, C;
	private Transform tr;
	private float timeCounter;
	private float speed = 1.5f;
	private s_IceGolem sIG;
	private int animStage;
	private int freezeObjectLeft;
	public Transform spriteTr;
	public SpriteRenderer spriteRnd;
	/// <summary>
	/// Field initializers run before StartMoving, so StartMoving reads s_Level.instance again.
	/// </summary>
	private s_Level sLev = s_Level.instance;

	public void StartMoving(TPoint iFirstTarget, int iCount){
		this.sIG = s_IceGolem.instance;
		this.sLev = s_Level.instance;
		this.target = iFirstTarget;
		this.freezeObjectLeft = iCount;
		this.tr = this.transform;
		this.A = this.sIG.mouthAttackPointTr.position;
		this.C = this.sLev.Level[target.X, target.Y].tr.position;
		// speed is freezeImpulseSpeed divided by 0.3 of the distance, so an arc lasts 0.3 × dist /
		// freezeImpulseSpeed seconds: 10 units at a speed of 3 take 1 second.
		float dist = Vector2.Distance (this.A, this.C)*0.3f;
		this.speed = s_Const.freezeImpulseSpeed/dist;
		float randomValue = Random.Range (-1f, 1f);
		// The first control point is a fixed world point at y = -10 with x between 0 and 2, not
		// one relative to A or C.
		this.B = new Vector3(1f+randomValue, -10f, 0f);
		this.timeCounter = 0f;
		this.animStage = 1;
		this.sLev.freezeImpulseCount++;
	}
	
	// Update is called once per frame
	void Update () {
		switch (this.animStage) {
			case 1:
			this.timeCounter += Time.deltaTime*this.speed;
			if(this.timeCounter >= 1f){
				// The arc ends on its target; NextTarget resets the counter and points.
				this.tr.position = this.C;
				this.sLev.Level[target.X, target.Y].Freeze();
				this.NextTarget();
				break;
			}
			this.tr.position = F.AS_BezierCurve(A, B, C, this.timeCounter);
			break;
			case 2: //delay
			// Counts freezeImpulseDelay down in real seconds, then flight resumes from the new A
			// with the counter at zero.
			this.timeCounter -= Time.deltaTime;
			if(this.timeCounter <= 0f){
				this.timeCounter = 0f;
				this.animStage = 1;
			}
			break;
			case 3:
			Color col = this.spriteRnd.color;
			// Alpha drops one unit per second while timeCounter, set to 1.5 by Kill, runs out.
			if(col.a > 0f){
				float alpha = col.a - Time.deltaTime;
				this.spriteRnd.color = new Color(col.r, col.g, col.b, alpha);
			}
			this.timeCounter -= Time.deltaTime;
			if(this.timeCounter <= 0f){
				Destroy (this.gameObject);
			}
			break;
		}
	}

	void NextTarget(){
		s_Camera_Displacement.instance.CreateDisplacementFx (this.tr.position, "camera_displacement_0", TDisplacementKind.RandomRotation, 0);
		GameObject expFx = Instantiate (s_Prefabs.instance.effects.pFreezeImpulseExplosion);
		expFx.transform.parent = s_Level.instance.transform;
		expFx.transform.position = new Vector3 (this.tr.position.x, this.tr.position.y, 0f);
		expFx.name = "expObj";
		expFx.GetComponent<s_Explosion>().Explode(this.target.X, this.target.Y);
		this.freezeObjectLeft--;
		// Hops continue only while targets remain, the current column is above zero and the
		// level's freeze count is under the golem's cap.
		if (this.freezeObjectLeft > 0 && this.target.X > 0 && this.sLev.freezeObjectsCount < this.sLev.sLevOpt.iceGolemOptions.maxFreezedObjectsOnLevel) {
			this.target = this.sLev.GetRandomPoint (true, -1, this.target.X - 1, false, 0);
			TPoint tutorialTarget = s_Tutorial.GetNextGolemTarget ();
			// A tutorial target other than (-1, -1) overrides the random pick.
			if(tutorialTarget.X != -1 && tutorialTarget.Y != -1){
				this.target = tutorialTarget;
			}
			if (this.target != null) {
				this.A = this.C;
				this.C = this.sLev.Level [target.X, target.Y].tr.position;
				float randomValue = Random.Range (-1f, 1f);
				// Later arcs bend around the midpoint of the hop, shifted up or down by at most
				// one unit.
				this.B = (this.A + this.C)/2f + new Vector3 (0f, randomValue, 0f);
				float dist = Vector2.Distance (this.A, this.C)*0.3f;
				this.speed = s_Const.freezeImpulseSpeed/dist;
				this.animStage = 2;
				this.timeCounter = s_Const.freezeImpulseDelay;
			} else {
				this.Kill();
			}
		} else {
			this.Kill();
		}
	}

	void Kill(){
		this.animStage = 3;
		this.timeCounter = 1.5f;
		this.sLev.freezeImpulseCount--;
		this.sLev.CheckForDropObjects ();
		s_Tutorial.CheckForTutorialAction (TTutorialAction.GolemFreezing);
	}
}

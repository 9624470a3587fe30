/*
 * Flies a paint drop from A through a randomised control point to a target grid cell, where it
 * sets the cell's object kind, then grows and fades out. A camera displacement sprite follows it,
 * with its x scaled by screen aspect. StartMoving increments both the camera displacement count
 * and the level's sphereBonusObjectsCount. Finish releases the latter, and the last drop to land
 * runs matching; Kill releases the former. animStage steps through delay, flight, particle stop,
 * drop check and the grow-and-fade.
 */
using UnityEngine;
using F = s_Func;

public class s_PaintDrop : MonoBehaviour {
	private int pX, pY;
	public GameObject effectsObj;
	public Color[] colorsMain = new Color[6];
	public Color[] colorsSmoke = new Color[6];
	public Transform tr;
	public ParticleSystem fx;
	public ParticleSystem smokeFx;
	public SpriteRenderer dispSprRend;
	public Transform dispTr;
	public float dispLevel = 0.5f;
	private Color dispStartCol;
	private float disp;
	private float checkDropTime = 0.5f;
	private float killTime = 1.5f;
	private Vector3 startScale, startDispScale;
	private Vector3 A, B, C;
	private float timeCounter;
	private int animStage;
	private float delay;
	private float disp_w;
	private float speed;
	private int newKind;
	private s_Level sLev = s_Level.instance;

	public void StartMoving(TPoint iTarget, Vector3 iA, Vector3 iB, Vector3 iC, float iDelay, int iKind){
		this.pX = iTarget.X;
		this.pY = iTarget.Y;
		this.delay = iDelay;
		this.newKind = iKind;
		this.A = iA;
		// Control point B is jittered by up to 2 units sideways and 2 upward, so drops launched
		// together spread out.
		float rndX = Random.Range (-2f, 2f);
		float rndY = Random.Range (0f, 2f);
		this.B = iB + new Vector3 (rndX, rndY, 0f);
		this.C = iC;
		this.tr = this.transform;
		this.startScale = this.tr.localScale;
		this.startDispScale = this.dispTr.localScale;
		this.timeCounter = 0f;

		this.disp = 0f;
		this.dispStartCol = this.dispSprRend.color;
		this.dispSprRend.color = new Color(this.dispStartCol.r, this.dispStartCol.g, this.dispStartCol.b, this.disp);

		this.animStage = 1;
		this.effectsObj.SetActive (false);
		// disp_w is 1 at a height/width ratio of 0.5625 and scales the displacement sprite's x
		// position and width for other aspects.
		float ratio = (float)Screen.height/(float)Screen.width;
		this.disp_w = ratio/0.5625f;
		this.dispTr.position = new Vector3 (this.tr.position.x*this.disp_w, this.tr.position.y);
		this.speed = s_Const.paintDropSpeed;
		ParticleSystem[] mainFxs = this.fx.GetComponentsInChildren<ParticleSystem> ();
		int fxsCount = mainFxs.Length;
		for(int f = 0; f < fxsCount; f++){
			// Colour arrays are indexed by the new kind, so iKind must be within them; they have
			// six entries by default.
			mainFxs[f].startColor = colorsMain[this.newKind];
		}
		this.smokeFx.startColor = this.colorsSmoke [this.newKind];
		s_Camera_Displacement.instance.displacementsCount++;
		this.sLev.sphereBonusObjectsCount++;
	}
	
	// Update is called once per frame
	void Update () {
		switch (this.animStage) {
			case 1: //delay
			this.delay -= Time.deltaTime;
			if(this.delay <= 0f){
				this.effectsObj.SetActive (true);
				this.animStage = 2;
			}
			break;
			case 2: //fly
			float curSpeed = this.speed;
			// The first half of the curve runs at 1.5 × speed and the rest at speed / 2.5. At
			// paintDropSpeed 1 that is about 0.33 s, then 1.25 s.
			if(this.timeCounter < 0.5f){
				curSpeed = this.speed*1.5f;
			}else{
				curSpeed = this.speed/2.5f;
			}
			this.timeCounter += Time.deltaTime*curSpeed;
			if(this.timeCounter >= 1f){
				this.timeCounter = 1f;
				this.animStage = 3;
				// FinishMove may retarget and set animStage back to 2 with the counter at zero, so
				// the lines below then place the drop at its new start.
				this.FinishMove();
			}
			Vector3 newPos = F.AS_BezierCurve(this.A, this.B, this.C, this.timeCounter);
			this.tr.position = newPos;
			this.dispTr.position = new Vector3(newPos.x*this.disp_w, newPos.y);
			this.dispTr.localScale = new Vector3(this.startDispScale.x*this.disp_w, this.startDispScale.y, this.startDispScale.z);
			// Displacement alpha rises one unit per second up to dispLevel, which takes 0.5 s at
			// the default.
			if(this.disp < this.dispLevel){
				this.disp += Time.deltaTime;
				if(this.disp >= this.dispLevel){
					this.disp = this.dispLevel;
				}
				this.dispSprRend.color = new Color(this.dispStartCol.r, this.dispStartCol.g, this.dispStartCol.b, this.disp);
			}
			break;
			case 3:
			this.fx.Stop(true);
			this.timeCounter = 0f;
			this.animStage = 4;
			break;
			case 4:
			this.timeCounter += Time.deltaTime;
			// The drop check waits checkDropTime after landing, while alpha fades at half a unit
			// per second.
			if(this.timeCounter >= this.checkDropTime){
				this.CheckDrop();
				this.timeCounter = 0f;
				this.animStage = 5;
			}
			if(this.disp > 0f){
				this.disp -= Time.deltaTime*0.5f;
				if(this.disp <= 0f){
					this.disp = 0f;
				}
				this.dispSprRend.color = new Color(this.dispStartCol.r, this.dispStartCol.g, this.dispStartCol.b, this.disp);
			}
			break;
			case 5:
			this.timeCounter += Time.deltaTime;
			if(this.timeCounter >= this.killTime){
				this.Kill();
			}
			// Scale grows by the elapsed time on x and y, reaching startScale + 1.5 at the default
			// killTime.
			this.tr.localScale = this.startScale + new Vector3 (this.timeCounter, this.timeCounter, 0f);
			if(this.disp > 0f){
				this.disp -= Time.deltaTime*2f;
				if(this.disp <= 0f){
					this.disp = 0f;
				}
				this.dispSprRend.color = new Color(this.dispStartCol.r, this.dispStartCol.g, this.dispStartCol.b, this.disp);
				this.dispTr.Rotate(new Vector3(0f, 0f, Time.deltaTime*5f));
			}
			break;
		}
	}

	void FinishMove(){
		// If the target cell lost its object in flight, the drop heads for the nearest object; if
		// none is found, it finishes at the original cell.
		if (this.sLev.ObjectAvaliable (this.pX, this.pY)) {
			this.Finish();
		} else if (!this.ChangeTarget ()) {
			this.Finish();
		}
	}

	void Finish(){
		sLev.Level[this.pX, this.pY].AssignKind(this.newKind);
		s_Camera_Displacement.instance.CreateDisplacementFx (this.tr.position, "camera_displacement_bonusExplosion", TDisplacementKind.RandomRotation, 0);
		s_Player.Score ((int)TScore.paintDrop);
		this.sLev.sphereBonusObjectsCount--;
		// Only the last drop to land triggers matching, so drops in flight together are matched
		// together.
		if (this.sLev.sphereBonusObjectsCount <= 0) {
			s_Algorithms.instance.MatchObjects ();
		}
		s_Audio.instance.PlaySfx (s_Audio.instance.sfx.sfx_paint_drop);
	}

	void CheckDrop(){
		// Likewise, the drop check runs only once every drop has landed.
		if (this.sLev.sphereBonusObjectsCount <= 0) {
			this.sLev.CheckForDropObjects ();
		}
	}

	private bool ChangeTarget(){
		bool result = false;
		// GetNearestObject signals no result with X = -1.
		TPoint nearest = sLev.GetNearestObject (F.Point (this.pX, this.pY));
		if (nearest.X != -1) {
			Vector3 tPos = sLev.Level[nearest.X, nearest.Y].tr.position;
			this.pX = nearest.X;
			this.pY = nearest.Y;
			this.A = this.C;
			this.C = tPos;
			this.B = (this.A + this.C)/2f;
			this.timeCounter = 0f;
			this.speed = s_Const.paintDropSpeed;
			this.animStage = 2;
			result = true;
		}
		return result;
	}

	private void Kill(){
		Destroy (this.gameObject);
		s_Camera_Displacement.instance.displacementsCount--;
	}
}

/*
 * Sends a particle streak along a row or column from a grid cell, killing objects on up to the
 * upgraded chain length of cells, then lets its particles die out before destroying itself.
 */
using UnityEngine;
using F = s_Func;

public class s_HolyRune_Line : MonoBehaviour {

	private Vector3 A, B;
	public Transform tr;
	public ParticleSystem fx;
	public Color[] colors = new Color[6];
	private float timeCounter;
	private int animStage;
	private float killTime = 2f;
	private s_Level sLev = s_Level.instance;

	public void StartMoving(TPoint iA, TPoint iDir, int iCol){
		this.tr = 	base.transform;
		int width = sLev.width;
		int height = sLev.height;
		// If the first step from iA leaves the board, nothing is killed and the object is
		// destroyed at once.
		if (InRange(iA+iDir, F.Point(0, 0), F.Point(width-1, height-1))) {
			ParticleSystem[] fxAll = base.GetComponentsInChildren<ParticleSystem> ();
			for (int f = 0; f < fxAll.Length; f++) {
				fxAll [f].startColor = this.colors [iCol];
			}
			int chainLenght = s_Player.GetUpgradeValue (9);
			this.A = this.sLev.Level [iA.X, iA.Y].tr.position;
			TPoint p = iA;
			// i starts at 0, so iA itself is the first cell. Off-board cells are skipped, and B
			// ends on the last in-range cell.
			for (int i = 0; i < chainLenght; i++) {
				p = iA + iDir * i;
				if (InRange (p, F.Point (0, 0), F.Point (width - 1, height - 1))) {
					this.B = this.sLev.Level [p.X, p.Y].tr.position;
					if (this.sLev.ObjectAvaliable (p.X, p.Y)) {
						this.sLev.Level [p.X, p.Y].Kill (false, false);
					}
				}
			}
			// B is pushed half a unit past that cell along the direction, so the streak overshoots
			// it.
			float val = 0.5f;
			if (iDir == TPoint.top ()) {
				this.B = this.B + new Vector3 (0f, val, 0f);
			} else if (iDir == TPoint.right ()) {
				this.B = this.B + new Vector3 (val, 0f, 0f);
			} else if (iDir == TPoint.down ()) {
				this.B = this.B + new Vector3 (0f, -val, 0f);
			} else if (iDir == TPoint.left ()) {
				this.B = this.B + new Vector3 (-val, 0f, 0f);
			}
			this.animStage = 1;
		} else {
			Destroy (this.gameObject);
		}
	}

	private bool InRange(TPoint val, TPoint iA, TPoint iB){
		return (val.X >= iA.X && val.X <= iB.X && val.Y >= iA.Y && val.Y <= iB.Y);
	}
	
	// Update is called once per frame
	void Update () {
		switch (this.animStage) {
		case 1:
			// The streak moves from A to B in 0.1 s. Emission then stops, and the object lives
			// killTime (2 s) so its particles can fade.
			this.timeCounter += Time.deltaTime*10f;
			if(this.timeCounter >= 1f){
				this.timeCounter = 1f;
				this.fx.enableEmission = false;
				this.animStage = 2;
			}
			this.tr.position = Vector3.Lerp(this.A, this.B, this.timeCounter);
			break;
		case 2:
			this.killTime -= Time.deltaTime;
			if(this.killTime <= 0f){
				Destroy(this.gameObject);
			}
			break;
		}
	}
}

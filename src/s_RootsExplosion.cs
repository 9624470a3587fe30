/*
 * Plays the death of a roots object. StartKillAnimation stops the roots' sway, hides the shadow
 * and main sprite, stops particles and launches every root on its own arc. Update then fades the
 * common sprite and moves, spins and shrinks each root. The level's killedObjectsCount rises at
 * the start and falls once the common sprite has faded, followed by a drop check. The object is
 * destroyed when the last root lands.
 */
using UnityEngine;
using F = s_Func;

public class s_RootsExplosion : s_Object {
	private s_RootsAnim sRoots;
	private int animStage;
	private int count;
	private float commonSpeed = 2f;
	private float commonCounter;
	private SpriteRenderer commonRend;
	private int left;
	private Vector3[] A, B, C;
	private float[] timeCounter;
	private float[] direction;
	private float[] speeds;
	private bool checkDrop;
	
	void Update () {
		switch (this.animStage) {
		case 1:
			this.commonCounter += Time.deltaTime*this.commonSpeed;
			if(this.commonCounter >= 1f){
				this.commonCounter = 1f;
				if(!this.checkDrop){
					this.checkDrop = true;
					// checkDrop limits this decrement to once, half a second in at commonSpeed 2.
					s_Level.instance.killedObjectsCount--;
					s_Level.instance.CheckForDropObjects ();
				}
			}
			this.commonRend.color = new Color(1f, 1f, 1f, 1f-this.commonCounter);
			for(int i = 0; i < this.count; i++){
				this.timeCounter[i] += Time.deltaTime*this.speeds[i];
				// Each root counts once, on the frame it lands.
				if(this.timeCounter[i] >= 1f && this.sRoots.rootsTr[i].gameObject.activeSelf){
					this.sRoots.rootsTr[i].gameObject.SetActive(false);
					this.left--;
					if(this.left <= 0){
						this.Kill();
					}
				}
				this.sRoots.rootsTr[i].position = F.AS_BezierCurve(this.A[i], this.B[i], this.C[i], this.timeCounter[i]);
				// Spin grows with progress and direction: an rndX of 5 gives -500 degrees at the
				// end.
				this.sRoots.rootsTr[i].rotation = Quaternion.Euler(0f, 0f, -this.direction[i]*this.timeCounter[i]*100f);
				// Scale shrinks by 0.5 on x and y over the flight.
				this.sRoots.rootsTr[i].localScale = this.sRoots.startScales[i]-new Vector3(this.timeCounter[i]*0.5f, this.timeCounter[i]*0.5f, 0f);
			}
			break;
		}
	}
	
	void Kill () {
		Destroy (this.gameObject);
	}

	public void StartKillAnimation(){
		this.shadowObj.SetActive (false);
		this.sRoots = this.fx0.GetComponent<s_RootsAnim> ();
		this.sRoots.doAnimate = false;
		this.commonRend = this.sRoots.commonTr.GetComponent<SpriteRenderer> ();
		this.count = this.sRoots.rootsTr.Length;
		this.left = this.count;
		this.A = new Vector3[this.count];
		this.B = new Vector3[this.count];
		this.C = new Vector3[this.count];
		this.timeCounter = new float[this.count];
		this.direction = new float[this.count];
		this.speeds = new float[this.count];
		for (int i = 0; i < this.count; i++) {
			this.A [i] = this.sRoots.rootsTr [i].position;
			float rndX = Random.Range (-5f, 5f);
			float rndY = Random.Range (0f, 3f);
			this.direction[i] = rndX;
			this.speeds[i] = Random.Range(0.7f, 1.1f);
			this.timeCounter[i] = 0f;
			// Each arc rises 3 to 6 units through a control point halfway out sideways, and ends 9
			// units below its start, up to 5 units left or right.
			this.B [i] = this.A [i] + new Vector3 (rndX/2f, 3f + rndY, 0f);
			this.C [i] = this.A [i] + new Vector3 (rndX, -9f, 0f);
		}
		this.sprRend.enabled = false;
		if (this.fx0 != null) {
			ParticleSystem[] ps0 = this.fx0.GetComponentsInChildren<ParticleSystem> ();
			int psCount0 = ps0.Length;
			for(int p = 0; p < psCount0; p++){
				ps0[p].Stop();
			}
		}
		s_Level.instance.killedObjectsCount++;
		animStage = 1;
	}
}

/*
 * Sways each root transform around its starting z angle, as s_RandomRotations does, with a random
 * amplitude and speed per root, and also records starting scales. s_RootsExplosion reads rootsTr,
 * startScales and commonTr, and clears doAnimate to freeze the sway so its own motion is not
 * overwritten.
 */
using UnityEngine;

public class s_RootsAnim : MonoBehaviour {
	public TLineF rotationRange = new TLineF (2f, 4f);
	public TLineF speedRange = new TLineF (1f, 1.5f);
	public Transform[] rootsTr;
	public Transform commonTr;
	[HideInInspector]
	public float[] startRotations;
	[HideInInspector]
	public Vector3[] startScales;
	[HideInInspector]
	public bool doAnimate = true;
	private float[] timeCounters;
	private float[] ranges, speeds;
	private int count;

	private void InitializeRoots(){
		this.count = this.rootsTr.Length;
		this.ranges = new float[this.count];
		this.speeds = new float[this.count];
		this.timeCounters = new float[this.count];
		this.startRotations = new float[this.count];
		this.startScales = new Vector3[this.count];
		for (int r = 0; r < this.count; r++) {
			ranges[r] = Random.Range(this.rotationRange.A, this.rotationRange.B);
			this.speeds[r] = Random.Range(this.speedRange.A, this.speedRange.B);
			this.startRotations[r] = this.rootsTr[r].rotation.eulerAngles.z;
			// Captured before any animation, so s_RootsExplosion can shrink each root relative to
			// its original scale.
			this.startScales[r] = this.rootsTr[r].localScale;
		}
	}

	void Start () {
		this.InitializeRoots();
	}
	
	void Update () {
		if (this.doAnimate) {
			for (int i = 0; i < this.count; i++) {
				this.timeCounters [i] += Time.deltaTime * this.speeds [i];
				// The phase wraps at about 2π, one sine period.
				if (this.timeCounters [i] >= 6.28318f) {
					this.timeCounters [i] = 0f;
				}
				float deltaValue = Mathf.Sin (this.timeCounters [i]);
				this.rootsTr [i].rotation = Quaternion.Euler (0f, 0f, this.startRotations [i] + deltaValue * this.ranges [i]);
			}
		}
	}
}

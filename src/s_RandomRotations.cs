/*
 * Sways each transform in objTrs around its starting z angle. Start gives each one a random
 * amplitude in degrees and a random speed from the two ranges. Update then sets the angle to start
 * + sin(phase) × amplitude, so with amplitude 3 it swings between start - 3 and start + 3.
 */
using UnityEngine;

public class s_RandomRotations : MonoBehaviour {
	public TLineF rotationRange = new TLineF (2f, 4f);
	public TLineF speedRange = new TLineF (1f, 1.5f);
	public Transform[] objTrs;
	[HideInInspector]
	public float[] startRotations;
	private float[] timeCounters;
	private float[] ranges, speeds;
	private int count;

	private void Initialize(){
		this.count = objTrs.Length;
		this.ranges = new float[this.count];
		this.speeds = new float[this.count];
		this.timeCounters = new float[this.count];
		this.startRotations = new float[this.count];
		for (int r = 0; r < this.count; r++) {
			ranges[r] = Random.Range(this.rotationRange.A, this.rotationRange.B);
			this.speeds[r] = Random.Range(this.speedRange.A, this.speedRange.B);
			this.startRotations[r] = this.objTrs[r].rotation.eulerAngles.z;
		}
	}

	void Start () {
		Initialize ();
	}

	void Update () {
		for (int i = 0; i < count; i++) {
			timeCounters[i] += Time.deltaTime*speeds[i];
			// 6.28318 is about 2π, one full sine period; the phase resets there.
			if(timeCounters[i] >= 6.28318f){
				timeCounters[i] = 0f;
			}
			float deltaValue = Mathf.Sin(timeCounters[i]);
			objTrs[i].rotation = Quaternion.Euler(0f, 0f, startRotations[i]+deltaValue*ranges[i]);
		}
	}
}

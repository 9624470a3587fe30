/*
 * Jitters the material's main texture offset to a random point in [min, max] on each axis once
 * every delay seconds, timed in LateUpdate.
 */
using UnityEngine;

public class s_Grain : MonoBehaviour {
	public Material material;
	public float min = -1f;
	public float max = 1f;
	public float delay;
	private float TimeCounter;
	
	void LateUpdate () {
		if (this.TimeCounter < this.delay) {
			this.TimeCounter += Time.deltaTime;
		} 
		else {
			this.TimeCounter = 0f;
			float valueX = Random.Range (this.min, this.max);
			float valueY = Random.Range (this.min, this.max);
			this.material.mainTextureOffset = new Vector2 (valueX, valueY);
		}
	}
}

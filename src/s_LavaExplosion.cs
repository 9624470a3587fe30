/*
 * Destroys its own game object when Kill is invoked.
 */
using UnityEngine;

public class s_LavaExplosion : MonoBehaviour {

	void Kill () {
		Destroy (this.gameObject);
	}
}

/*
 * Drives the map player's particle effects. FxKind activates only the fxs entry at that index,
 * SlotFx toggles all slotFxs together, and StopAllFxs stops each fxs system but leaves it active.
 */
using UnityEngine;

public class s_MapPlayer : MonoBehaviour {
	public ParticleSystem[] fxs;
	public ParticleSystem[] slotFxs;

	private int fxKind = 0;
	private bool slotFx = false;

	public int FxKind{
		get{ return fxKind;}
		set{
			fxKind = value;
			int all = fxs.Length;
			for(int i=0; i<all; i++){
				fxs[i].gameObject.SetActive(i==FxKind);
			}
		}
	}

	public bool SlotFx{
		get{ return slotFx;}
		set{
			slotFx = value;
			int all = slotFxs.Length;
			for(int i=0; i<all; i++){
				slotFxs[i].gameObject.SetActive(slotFx);
			}
		}
	}

	public void StopAllFxs(){
		int all = fxs.Length;
		for(int i=0; i<all; i++){
			fxs[i].Stop();
		}
	}
}

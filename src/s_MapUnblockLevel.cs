/*
 * Unblock animation for one map level. StartAnimation plays the sound and arms a delay. When the
 * delay expires, Update applies the saved status, shows fxObj and lowers s_Map's pending count,
 * clearing isMapAnimNow at zero. Two seconds later, or on disable, the object destroys itself.
 */
using UnityEngine;

public class s_MapUnblockLevel : MonoBehaviour {
	public GameObject fxObj;

	private int animStage = 0;
	private int index;
	private float delay = 1;
	private float killTime = 2;

	public void StartAnimation(int iIndex, float iDelay){
		delay = iDelay;
		index = iIndex;
		animStage = 1;
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_platform_destroy);
	}

	void Update () {
		switch(animStage){
			case 1:
				delay -= Time.deltaTime;
				if(delay<0){
					s_Map.instance.Levels[index].Status = s_Player.saveData.data[s_Player.saveData.difficulty].levels[index];
					fxObj.SetActive(true);
					animStage = 2;

					s_Map.instance.mapUnblockFxCount--;
					if(s_Map.instance.mapUnblockFxCount<=0){
						s_Common.isMapAnimNow = false;
					}
				}
			break;
			case 2:
				if(killTime>0){
					killTime -= Time.deltaTime;
				}else{
					Kill();
				}
			break;
		}
	}

	private void Kill(){
		Destroy(gameObject);
	}
	private void OnDisable() {
		Kill();
	}
}

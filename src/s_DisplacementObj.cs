/*
 * Shows a reusable sprite effect: Activate sets its sprite, places and widens it by the screen's
 * aspect ratio, activates it, plays the named animation and increments the camera displacement
 * count. OnFinishAnimEvent, fired from the animation, hides it and decrements that count, so each
 * activation needs its animation to reach that event.
 */
using UnityEngine;

public class s_DisplacementObj : MonoBehaviour {
	public Transform tr;
	public Transform spriteTr;
	public Animation anim;
	public SpriteRenderer sprRend;
	public Sprite[] sprites;
	private TDisplacementKind kind;
	private Vector3 offSet = new Vector3 (0f, 0f, 0f);

	public void Activate(Vector3 iPos, string iAnimName, TDisplacementKind iKind, int spriteIndex){
		sprRend.sprite = sprites [spriteIndex];
		this.kind = iKind;
		// widthScale is 1 when height/width is 0.5625; 2400 wide by 1080 high gives 0.45/0.5625 = 0.8.
		float ratio = (float)Screen.height/(float)Screen.width;
		float widthScale = ratio/0.5625f;
		tr.position = new Vector3 (iPos.x*widthScale, iPos.y, iPos.z)+offSet;
		tr.localScale = new Vector3 (1f*widthScale, 1f, 1f);
		if (kind == TDisplacementKind.RandomRotation) {
			spriteTr.localRotation = Quaternion.Euler (0f, 0f, Random.Range (0f, 360f));
		}
		gameObject.SetActive (true);
		anim.Play(iAnimName);
		s_Camera_Displacement.instance.displacementsCount++;
	}

	void OnFinishAnimEvent(){ //anim event
		gameObject.SetActive (false);
		s_Camera_Displacement.instance.displacementsCount--;
	}
}

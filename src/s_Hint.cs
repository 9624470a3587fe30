/*
 * Shows a hint arrow for a suggested move after enough IncTime calls pass without a visible hint,
 * and records the longest run of calls for an award. While the arrow is shown, time stops
 * counting; turtleTime keeps counting and only Reset zeroes it. Reset also hides the arrow.
 */
using UnityEngine;
using F = s_Func;

public class s_Hint : MonoBehaviour {
	public static s_Hint instance;
	public GameObject hintObj;
	public Transform hintTr;

	bool isActive;
	[SerializeField] Animator anim0;
	[SerializeField] Animator anim1;
	public int time;
	int turtleTime;
	bool visible;

	public static void Reset () {
		if (instance != null) {
			instance.time = 0;
			instance.turtleTime = 0;
			instance.Hide();
		}
	}

	// Use this for initialization
	void Start () {
		instance = this;
	}

	void Show (TMove move) {
		s_Level sLevel = s_Level.instance;
		// Both cells must exist and be available, otherwise nothing is shown and the arrow stays
		// hidden.
		if (move.point0 != null && move.point1 != null 
			&&  sLevel.ObjectAvaliable( move.point0.X, move.point0.Y )
			&&  sLevel.ObjectAvaliable( move.point1.X, move.point1.Y )) {
			Vector3 pos0 = sLevel.Level[move.point0.X, move.point0.Y].tr.position;
			Vector3 pos1 = sLevel.Level[move.point1.X, move.point1.Y].tr.position;
			// The arrow sits midway between the two cells and is turned 90 degrees when they share
			// X, i.e. a vertical move.
			hintTr.position = ( pos0 + pos1 ) / 2;
			if(move.point0.X == move.point1.X) {
				hintTr.rotation = Quaternion.Euler(0, 0, 90);
			}else {
				hintTr.rotation = Quaternion.Euler(0, 0, 0);
			}

			hintObj.SetActive(true);
			visible = true;
			anim0.StopPlayback();
			anim0.Play("hint_arrow_show");
			anim1.StopPlayback();
			anim1.Play("hint_arrow_show");
		}
	}

	void Hide () {
		if (visible) {
			hintObj.SetActive(false);
			visible = false;
		}
	}

	public void IncTime () {
		if (!visible) {
			time ++;
			// When no move can be made, time keeps growing past the threshold and the hint appears
			// as soon as one can.
			if(time >= s_Const.hintShowAwait 
				&&  s_Level.instance.CanDoSomething()) {
				time = 0;
				TMove move = s_Algorithms.instance.GetRandomMove();
				Show(move);
			}
		}

		turtleTime ++;
		// The turtle record is only updated while award slot 8 is below 3.
		if (s_Player.saveData.awards[8] < 3) {
			if(turtleTime > s_Player.saveData.turtleTime) {
				s_Player.saveData.turtleTime = turtleTime;
				s_Awards.CheckForNewAwards(null);
			}
		}
	}
}

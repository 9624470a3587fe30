/*
 * Shows the state of a preview-map level through Status: blockedObj for 0, simpleObj or slotObj
 * for 2 depending on the level's additionalTask, and goldObj for 3.
 */
using UnityEngine;

public class s_MapLevel_preview : MonoBehaviour {
	public int level;
	private bool additionalTask = false;

	private int status = 0;

	public GameObject blockedObj;
	public GameObject simpleObj;
	public GameObject slotObj;
	public GameObject goldObj;

	public int Status{
		get{ return status;}
		set{
			status = value;

			// This reads level, so level must be assigned before Status.
			additionalTask = s_LevelsData.levels[level, s_Player.saveData.difficulty].additionalTask;

			if(blockedObj!=null){
				blockedObj.SetActive(status==0);
			}
			if(simpleObj!=null){
				simpleObj.SetActive(status==2 && !additionalTask);
			}
			if(slotObj!=null){
				slotObj.SetActive(status==2 && additionalTask);
			}
			if(goldObj!=null){
				goldObj.SetActive(status==3);
			}
		}
	}
}

/*
 * A map level marker. The Status setter picks which state object is visible. OnOver flashes a
 * light, which Update fades, and moves the map level panel next to the pointer. OnClick opens the
 * shop-and-map level panel.
 */
using UnityEngine;

public class s_MapLevel : MonoBehaviour {
	public int level;
	public int location;
	public int localLevel;
	public bool additionalTask = false;

	private int status = 0;

	public GameObject blockedObj;
	public GameObject simpleObj;
	public GameObject slotObj;
	public GameObject goldObj;

	public GameObject lightObj;

	public SpriteRenderer lightRend;

	public Transform tr;

	private bool doLight = false;
	private float lightLevel = 0f;

	// Use this for initialization
	void Start () {
		if(lightObj!=null){
			lightObj.SetActive(false);
		}
	}

	/// <summary>
	/// A status of 0 shows blockedObj, 2 shows simpleObj or slotObj depending on additionalTask,
	/// and 3 shows goldObj; any other value hides all four. The setter looks up additionalTask by
	/// level, so level must be set first.
	/// </summary>
	public int Status{
		get{ return status;}
		set{
			status = value;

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

	void Update(){
		if(doLight){
			// Alpha falls by 2.5 per second, so a flash that starts at 1 fades out in 0.4 s.
			lightLevel -= Time.deltaTime*2.5f;
			if(lightLevel<=0f){
				lightLevel = 0f;
				doLight = false;
			}
			lightRend.color = new Color(lightRend.color.r, lightRend.color.g, lightRend.color.b, lightLevel);
		}
	}

	public void OnOver(){
		if(lightObj!=null){
			lightLevel = 1;
			lightObj.SetActive(true);
			doLight = true;

			s_Map_levelPanel pan = s_Map.instance.sLevPanel;
			if(pan!=null){
				if(!pan.gameObject.activeSelf){
					pan.gameObject.SetActive(true);
				}
				pan.Location = location;
				pan.Level = level;
				Vector3 pos = (Vector3)s_Input_Map.instance.mPos;
				pan.tr.position = pos+new Vector3(-0.5f, 0.5f, 0f);
				pan.IncAlpha();
			}
		}
	}

	public void OnClick(){
		s_ShopAndMap.instance.sLevPanel.Open(location, level, localLevel);

		s_Map.instance.sLevPanel.Level = -1;
	}
}

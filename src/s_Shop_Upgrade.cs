/*
 * One shop upgrade made of a row of segments. Its first Max tiers are unlocked by campaign
 * progress and its first Level tiers are bought. Inc and Dec buy or refund a tier after s_Shop's
 * dependency checks. Both write the level to save data, refresh the buttons, price and column
 * availability, and save the profile.
 */
using UnityEngine;

public class s_Shop_Upgrade : MonoBehaviour {
	public int Kind;
	public TSide side;
	public int localKind;
	public s_Shop_Segment[] segments;
	public s_Button minusBtn;
	public s_Button plusBtn;

	public TElementsList[] hideList;
	public TElementsList[] showList;
	public s_ShopEquipment[] equipmentTargets;
	public s_ShopEquipment[] equipmentTargets_pair;

	public GameObject iconObj;
	public GameObject iconObj_gs;
	public GameObject blockedObj;

	public s_Shop_Price priceObj;

	private int  level;
	private int  max;
	private bool avaliable = false;
	private bool blocked = false;
	public int [] openAtLevel = new int [4]; 
	public Vector3 bOffset = new Vector3(0, 5, 0); 

	// Use this for initialization
	public void Initialize () {
		int curLev = s_Player.GetLastOpenedLevel(s_Player.saveData.difficulty);
		int len = segments.Length;
		int unlockedTiers = 0;
		// Tiers unlock in order, and counting stops at the first locked one. For example,
		// openAtLevel {0, 5, 12, 20} with a last opened level of 12 gives 3.
		for(int i=0; i<len; i++){
			if(openAtLevel[i] <= curLev){
				unlockedTiers = i+1;
			}else{
				break;
			}
		}

		Max = unlockedTiers; 
		// The upgrade starts unavailable; s_Shop.UpdateUpgradesAvaliablity, called after every
		// upgrade initialises, sets its real availability.
		Avaliable = false;
		UpdateButtonsStatus();
		UpdatePrice();
		Blocked = Max<=0;
		Level = s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[Kind];

		UpdateCharacter();
	}

	public int Level{
		set{
			level = value;
			int len = segments.Length;
			for(int i=0; i<len; i++){
				segments[i].Lighted = i<level;
			}
		}
		get{ return level;}
	}

	public int Max{
		set{
			max = value;
			int len = segments.Length;
			for(int i=0; i<len; i++){
				segments[i].Avaliable = i<max;
			}
		}
		get{ return max;}
	}

	public bool Avaliable{
		set{
			// Turning this off clears every segment; turning it on re-applies Max so the unlocked
			// tiers reappear.
			avaliable = value;
			iconObj.SetActive(avaliable);
			if(iconObj_gs!=null){
				iconObj_gs.SetActive(!avaliable);
			}
			if(!avaliable){
				int len = segments.Length;
				for(int i=0; i<len; i++){
					segments[i].Avaliable = false;
					segments[i].Lighted = false;
				}
			}
			if(Avaliable){
				Max = max;	
			}
			UpdateButtonsStatus();	 

			UpdatePrice();	
		}
		get{ return avaliable;}
	}

	public bool Blocked{
		set{ 
			blocked = value; 
			blockedObj.SetActive(blocked);
			if(blocked){
				Avaliable = false;
			}
		}
		get{ return blocked; }
	}

	public void Inc(){
		if(s_Shop.instance.CanIncrease(localKind, side)){
			int len = segments.Length;
			// A purchase needs a free tier below both the segment count and Max, plus enough coins
			// for segments[Level].price. Otherwise only the refresh below runs.
			if(Level<len){
				if(Level<Max){
					int levPrice = segments[Level].price;
					if(s_Player.saveData.data[s_Player.saveData.difficulty].coins >= levPrice){
						// The impulse flies to the tier being bought, the one Level indexes before
						// it rises (as Dec hides the tier Level indexes after it falls).
						CreateImpulse();
						Level++;
						UpdatePlayerUpgradeData();
						s_Shop.instance.DecCoin(levPrice);

					}
				}
			}
			UpdateButtonsStatus();
			UpdatePrice();
			// Raising this upgrade may satisfy other upgrades' prerequisites, so the column is
			// recomputed.
			s_Shop.instance.UpdateUpgradesAvaliablity();

			s_Awards.CheckForNewAwards(null);
			s_SaveData.SaveCurrentProfile();

		}
	}

	public void Dec(){
		if(s_Shop.instance.CanDecrease(localKind, side)){
		// The refund is read before Level drops, so it is the price of the removed tier.
		int price = segments[Level-1].price;
		if(Level>0){
			Level--;
		}
		UpdatePlayerUpgradeData();
		UpdateButtonsStatus();
		UpdatePrice();
		UpdateCharacter();
		// After the decrement, Level indexes the removed tier, so that tier's equipment light is
		// hidden.
		equipmentTargets[Level].HideLight();
		if((equipmentTargets_pair!=null) && (equipmentTargets_pair.Length>Level) && (equipmentTargets_pair[Level]!=null)){
			equipmentTargets_pair[Level].HideLight();
		}
		s_Shop.instance.IncCoin(price);
		s_Shop.instance.UpdateUpgradesAvaliablity();

		s_SaveData.SaveCurrentProfile();
		}
	}


	void UpdatePlayerUpgradeData(){
		s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[Kind] = Level;
	}

	void UpdateButtonsStatus(){
		plusBtn.Disabled = !IncreaseAvaliable();
		minusBtn.Disabled = !( Level > 0 && s_Shop.instance.CanDecrease(localKind, side) );
	}

	public bool IncreaseAvaliable(){  // вычисляем, можно ли повысить уровень?
		// This is false when every unlocked tier is bought, the upgrade is unavailable, a
		// prerequisite is too low, or coins fall short of the next tier's price.
		bool res = true;
		int all = segments.Length;
		if(
			Level >= Max
			|| Level >= all
			|| ! Avaliable
			|| ! s_Shop.instance.CanIncrease(localKind, side) 
		){
			res = false;
		}else if(Level<all && s_Player.saveData.data[s_Player.saveData.difficulty].coins < segments[Level].price)
		{
			res = false;
		}

		return res;
	}

	void UpdatePrice(){
		int all = segments.Length;
		if(Level<all){
			priceObj.SetPrice( segments[Level].price );
		}
		// When every tier is bought, the label keeps its last value but is hidden, because Level
		// is no longer below Max.
		priceObj.gameObject.SetActive(Avaliable && !Blocked && Level<Max);
	}

	public void UpdateCharacter(){
		// Levels beyond either list leave the character unchanged.
		if(Level<hideList.Length){
			int lenHide = hideList[Level].Elements.Length;
			for(int i=0;i<lenHide;i++){
				if(hideList[Level].Elements[i] != null){
					hideList[Level].Elements[i].SetActive(false);
				}
			}
		}

		if(Level<showList.Length){
			int lenShow = showList[Level].Elements.Length;
			for(int i=0;i<lenShow;i++){
				if(showList[Level].Elements[i] != null){
					showList[Level].Elements[i].SetActive(true);
				}
			}
		}
	}

	void CreateImpulse(){
		GameObject curImpulse;
		curImpulse = Instantiate(s_ShopPrefabs.instance.pShopUpgradeImpulse, transform.position, Quaternion.identity);
		curImpulse.name = "upgradeImpulseObj";

		// If impulseTarget is unset, the target's own transform is used as the destination.
		if(equipmentTargets[Level].impulseTarget == null){
			equipmentTargets[Level].impulseTarget = equipmentTargets[Level].transform;
		}
		curImpulse.GetComponent<s_Shop_UpgradeImpulse>().StartMoving(this, equipmentTargets[Level], bOffset);

		if((equipmentTargets_pair!=null) && (equipmentTargets_pair.Length>Level) && (equipmentTargets_pair[Level]!=null)){
			if(equipmentTargets_pair[Level].impulseTarget == null){
				equipmentTargets_pair[Level].impulseTarget = equipmentTargets_pair[Level].transform;
			}
			GameObject curImpulse2;
			curImpulse2 = Instantiate(s_ShopPrefabs.instance.pShopUpgradeImpulse, transform.position, Quaternion.identity);
			curImpulse2.GetComponent<s_Shop_UpgradeImpulse>().StartMoving(this, equipmentTargets_pair[Level], bOffset);
		}

		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_shop_buyUpgrade);
	}

	public void OnOver(){
		s_Shop.instance.SetDesriptionIndex(Kind, TDescriptionKind.Icon);
	}

	public void OnOverPlus(){
		s_Shop.instance.SetDesriptionIndex(Kind, TDescriptionKind.Plus);
	}

	public void OnOverMinus(){
		s_Shop.instance.SetDesriptionIndex(Kind, TDescriptionKind.Minus);
	}

}

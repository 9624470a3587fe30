/*
 * Runs the upgrade shop screen. Start registers the singleton, shows the coin count, initialises
 * both upgrade columns and their availability, and plays the fade-in. Hovering an upgrade calls
 * SetDesriptionIndex, which builds the description and price text. CanIncrease and CanDecrease
 * keep dependent upgrades in each column from out-levelling their prerequisites. IncCoin and
 * DecCoin change the saved balance for the current difficulty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class s_Shop : MonoBehaviour {
	public static s_Shop instance;

	public TextMeshPro coinsTxt; 
	public TextMeshPro descriptionTxt;
	public TextMeshPro priceTxt;

	public s_Shop_Upgrade[] upgradesLeft;
	public s_Shop_Upgrade[] upgradesRight;
	public s_Shop_Upgrade[] upgradesAll;

	public s_Button buttonPlay;
	public s_Button buttonMainMenu;
	public Animation anim;

	private TDescriptionKind descriptionKind;
	/// <summary>
	/// This is the upgrade whose description is currently shown, with -1 meaning none. Together
	/// with lastKind and lastUpgradeLev, it lets SetDesriptionIndex skip rebuilding text that has
	/// not changed.
	/// </summary>
	private int descriptionIndex = -1;
	private int lastHash = -777;
	private int lastUpgradeLev;
	private TDescriptionKind lastKind;
	private Color descriptionColor;

	public int shopUpgradeImpulsesCount = 0;

	/// <summary>
	/// Used for blocked or not-yet-bought upgrades; the normal colour is captured from
	/// descriptionTxt in Start.
	/// </summary>
	public Color descriptionColor_gs;

	/*
	--------------------------------------- LIVE CYCLE ---------------------------------------------
	*/

	public void SetDesriptionIndex(int value, TDescriptionKind iKind){
		// A value of -1 clears the description. Otherwise the text for upgrade value is rebuilt
		// only when the index, the hovered part (icon, plus or minus) or the saved level differs
		// from the last call.
		if(value == -1){ //		если навести на пустое место
			descriptionTxt.color = descriptionColor;
			s_TextData.AssignText(descriptionTxt.gameObject, s_TextData.shop_upgradesIcons_null);
			priceTxt.gameObject.SetActive(false);

			descriptionIndex = value;
		}else{
			int lev = s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[value];
			// Level 0 is clamped to 1, so an unbought upgrade's icon text shows the first tier's
			// value from s_Const.upgrades.
			int revLev = lev;
			if(revLev<=0){
				revLev = 1;
			}

			if(descriptionIndex != value || lastKind != iKind || lastUpgradeLev != lev){
				// A blocked upgrade shows only the not-available text, with no price line.
				if(upgradesAll[value].Blocked){
					descriptionTxt.color = descriptionColor_gs;
					s_TextData.AssignText(descriptionTxt.gameObject, s_TextData.shop_upgradesIcons_na);
				}else{

					if(s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[value] == 0){
						descriptionTxt.color = descriptionColor_gs;
					}else{
						descriptionTxt.color = descriptionColor;
					}

					if(iKind == TDescriptionKind.Icon){
						int val = s_Const.upgrades[value, revLev];
						// Upgrade 4's table value is scaled for display; for example, 2 becomes
						// 1500.
						if(value == 4){
							val *= 750;
						}
						txt_Text txt = new txt_Text();
						s_TextData.AssignText(ref txt, s_TextData.shop_upgradesIcons[value]);
						// Some upgrades choose a second format argument by the size of val. For
						// example, upgrade 1 with a val of 3 uses shop_4_magicRunes, while a val
						// of 5 uses shop_5_magicRunes. The remaining upgrades format val alone.
						if(value == 1){
							if(val <= 4){
								txt.text = string.Format(txt.text, val, s_TextData.shop_4_magicRunes); 
							}else{
								txt.text = string.Format(txt.text, val, s_TextData.shop_5_magicRunes); 
							}
						}else if(value == 6){
							if(val <= 4){
								txt.text = string.Format(txt.text, val, s_TextData.shop_2_seconds); 
							}else{
								txt.text = string.Format(txt.text, val, s_TextData.shop_5_seconds); 
							}
						}else if(value == 7){
							if(val <= 1){
								txt.text = string.Format(txt.text, val, s_TextData.shop_1_magicRunes); 
							}else{
								txt.text = string.Format(txt.text, val, s_TextData.shop_4_magicRunes); 
							}
						}else if(value == 9){
							if(val <= 4){
								txt.text = string.Format(txt.text, val, s_TextData.shop_4_runes); 
							}else{
								txt.text = string.Format(txt.text, val, s_TextData.shop_5_runes); 
							}
						}else if(value == 10 || value == 11){
							if(val <= 4){
								txt.text = string.Format(txt.text, val, s_TextData.shop_2_additionalSeconds); 
							}else{
								txt.text = string.Format(txt.text, val, s_TextData.shop_5_additionalSeconds); 
							}
						}else if(value == 13){
							if(val <= 1){
								txt.text = string.Format(txt.text, val, s_TextData.shop_upgradesIcons_13_1); 
							}else{
								txt.text = string.Format(txt.text, val, s_TextData.shop_upgradesIcons_13_2); 
							}
						}else{
							txt.text = string.Format(txt.text, val); 
						}
						s_TextData.AssignText(descriptionTxt.gameObject, txt);
						// This appends to the text that was just assigned, so it has to come after
						// AssignText.
						UpdatePriceTxt(value);
					}else
					
					if(iKind == TDescriptionKind.Plus){
						if(lev<=0){
							s_TextData.AssignText(descriptionTxt.gameObject, s_TextData.shop_upgradesPlusBuy[value]);
						}else{
							s_TextData.AssignText(descriptionTxt.gameObject, s_TextData.shop_upgradesPlusUpgrade[value]);
						}

						if(lev>=4){
							s_TextData.AssignText(descriptionTxt.gameObject, s_TextData.shop_upgradesIcons_null);
						}
	
						UpdatePriceTxt(value);
					}else
					
					if(iKind == TDescriptionKind.Minus){
						// The refund is the price of the highest bought tier, segments[lev-1]. At
						// level 0 the description is reset to the empty text further down.
						int price = 1;
						if(lev>0){
							price = upgradesAll[value].segments[lev-1].price;
						}

						// Level 1 uses the sell message and level 2 or higher uses the downgrade
						// message. Both switch the coin word at a price of 2.
						if(lev==1){
							string mes = string.Format(s_TextData.shop_upgradesMinusSell.text, price, s_TextData.shop_1_coin);
							if(price>=2){
								mes = string.Format(s_TextData.shop_upgradesMinusSell.text, price, s_TextData.shop_2_coins);
							}
							s_TextData.AssignText(descriptionTxt.gameObject, s_TextData.shop_upgradesMinusSell, mes);
						}else if(lev>=2){
							string mes = string.Format(s_TextData.shop_upgradesMinusDowngrade.text, price, s_TextData.shop_1_coin);
							if(price>=2){
								mes = string.Format(s_TextData.shop_upgradesMinusDowngrade.text, price, s_TextData.shop_2_coins);
							}
							s_TextData.AssignText(descriptionTxt.gameObject, s_TextData.shop_upgradesMinusDowngrade, mes);
						}
						priceTxt.gameObject.SetActive(false);

						if(lev<=0){
							s_TextData.AssignText(descriptionTxt.gameObject, s_TextData.shop_upgradesIcons_null);
						}
					}
				}

				// These are recorded on the blocked path as well, so repeated hovers with no
				// change skip the rebuild.
				descriptionIndex = value;
				lastKind = iKind;
				lastUpgradeLev = lev;
			}
		}
	}

	/// <summary>
	/// Appends the next tier's price while the upgrade can still rise: below level 4 for indices
	/// under 12, and below level 2 for 12 and up. For example, index 3 at level 2 shows
	/// segments[2].price. baseLev chooses the buy wording or the upgrade wording.
	/// </summary>
	private void UpdatePriceTxt(int iIndex){
		if(iIndex>=0){
			int lev = s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[iIndex];
			if(
				(lev < 4 && iIndex < 12) 
				|| 
				(lev < 2 && iIndex >= 12)
			){
				int price = upgradesAll[iIndex].segments[lev].price;
				int baseLev = upgradesAll[iIndex].Level;
				string middleTxt;
				if(baseLev>=1){
					middleTxt = s_TextData.shop_upgradePrice[1];
				}else{
					middleTxt = s_TextData.shop_upgradePrice[0];
				}

				if(price >= 2){
					descriptionTxt.text += System.Environment.NewLine+string.Format(middleTxt, price, s_TextData.shop_2_coins);
				}else{
					descriptionTxt.text += System.Environment.NewLine+string.Format(middleTxt, price, s_TextData.shop_coin);
				}
			}
		}
	}
	public void ExitToMainMenu(){
		s_Fade.ChangeScene("MainMenu", "middle", false);
	}

	/// <summary>
	/// instance must be set before InitializeUpgrades, because the upgrades' setters call
	/// s_Shop.instance.CanIncrease. descriptionColor is captured before any hover recolours the
	/// text.
	/// </summary>
	void Start(){
		instance = this;
		descriptionColor = descriptionTxt.color;
		UpdateCoinsTxt();
		InitializeUpgrades();
		UpdateUpgradesAvaliablity();
		buttonPlay.AssignTextData(s_TextData.shop_buttonPlay);
		buttonMainMenu.AssignTextData(s_TextData.shop_buttonMainmenu);
		s_TextData.AssignText(descriptionTxt.gameObject, s_TextData.shop_upgradesIcons_null);
		anim.Play("shop_fade_in");
	}

	private void MiddleEvent(){
		s_Tutorial.CheckForTutorial();
	}

	/*
	--------------------------------------- FUNCTIONS ---------------------------------------------
	*/
	private void UpdateCoinsTxt(){
		coinsTxt.text = s_Player.saveData.data[s_Player.saveData.difficulty].coins.ToString();
	}

	public void IncCoin(int value){
		s_Player.saveData.data[s_Player.saveData.difficulty].coins += value;
		UpdateCoinsTxt();
	}

	public void DecCoin(int value){
		s_Player.saveData.data[s_Player.saveData.difficulty].coins -= value;
		// The balance is clamped at 0 instead of going negative.
		if(s_Player.saveData.data[s_Player.saveData.difficulty].coins < 0){
			s_Player.saveData.data[s_Player.saveData.difficulty].coins = 0;
		}
		UpdateCoinsTxt();
	}


	public void InitializeUpgrades(){
		int all;

		all = upgradesLeft.Length;
		for(int i=0; i<all; i++){
			upgradesLeft[i].Initialize();
		}

		all = upgradesRight.Length;
		for(int i=0; i<all; i++){
			upgradesRight[i].Initialize();
		}
	}

	/// <summary>
	/// Availability requires unlocked tiers and a bought prerequisite. In the left column, 0 has no
	/// prerequisite, 1 needs 0, 2 and 3 need 1, and 4 to 6 need the entry two places up. The right
	/// column follows the same pattern, except that 6 depends on 5.
	/// </summary>
	public void UpdateUpgradesAvaliablity(){
		upgradesLeft[0].Avaliable = upgradesLeft[0].Max > 0;
		int all = upgradesLeft.Length;
		for(int i=1; i<all; i++){
			if(i==1){
				upgradesLeft[i].Avaliable = upgradesLeft[i].Max > 0 && upgradesLeft[i-1].Level>0;
			}else if(i==4 || i==5 || i==6){
				upgradesLeft[i].Avaliable =  upgradesLeft[i].Max > 0 && upgradesLeft[i-2].Level>0;
			}else if(i==2 || i==3 ){
				upgradesLeft[i].Avaliable =  upgradesLeft[i].Max > 0 && upgradesLeft[1].Level>0;
			}

		}
		
		
		upgradesRight[0].Avaliable = upgradesRight[0].Max > 0;
		int allRight = upgradesRight.Length;
		for(int i=1; i<allRight; i++){
			if(i==1 || i==6){
				upgradesRight[i].Avaliable = upgradesRight[i].Max > 0 && upgradesRight[i-1].Level>0;
			}else if(i==4 || i==5 ){
				upgradesRight[i].Avaliable =  upgradesRight[i].Max > 0 && upgradesRight[i-2].Level>0;
			}else if(i==2 || i ==3){
				upgradesRight[i].Avaliable =  upgradesRight[i].Max > 0 && upgradesRight[1].Level>0;
			}
		}
	}


	/// <summary>
	/// An upgrade can be lowered only while it stays above every dependant, matching the
	/// prerequisites in UpdateUpgradesAvaliablity. For example, left 1 at level 2 with left 2 at
	/// level 2 returns false. The last index of each column and indices not listed return true.
	/// </summary>
	public bool CanDecrease(int iIndex, TSide iSide){
		if(iSide == TSide.Left){
			int len = upgradesLeft.Length;
			if(iIndex<len-1){
				switch(iIndex){
				case 0:
					if(upgradesLeft[iIndex].Level <= upgradesLeft[iIndex+1].Level){
						return false;
					}
					break;
				case 1:
					if(upgradesLeft[iIndex].Level <= upgradesLeft[iIndex+1].Level || upgradesLeft[iIndex].Level <= upgradesLeft[iIndex+2].Level){
						return false;
					}
					break;
					case 2:
				case 3:
				case 4:
					if(upgradesLeft[iIndex].Level <= upgradesLeft[iIndex+2].Level){
						return false;
					}
					break;
				}
			}
		}else if(iSide == TSide.Right){
			int len = upgradesRight.Length;
			if(iIndex<len-1){
				switch(iIndex){
				case 0:
				case 5:
					if(upgradesRight[iIndex].Level <= upgradesRight[iIndex+1].Level){
						return false;
					}
					break;
				case 1:
					if(upgradesRight[iIndex].Level <= upgradesRight[iIndex+1].Level || upgradesRight[iIndex].Level <= upgradesRight[iIndex+2].Level){
						return false;
					}
					break;
					case 2:
				case 3:
					if(upgradesRight[iIndex].Level <= upgradesRight[iIndex+2].Level){
						return false;
					}
					break;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// A dependant can be raised only while it is below its prerequisite. For example, left 4 at
	/// level 1 with left 2 at level 1 returns false. Index 0 of either column always passes.
	/// </summary>
	public bool CanIncrease(int iIndex, TSide iSide){
		if(iSide == TSide.Left){
			int len = upgradesLeft.Length;
			if(iIndex<len){
				switch(iIndex){
				case 1:
					if(upgradesLeft[iIndex].Level >= upgradesLeft[iIndex-1].Level){
						return false;
					}
					break;
					case 4:
				case 5:
				case 6:
					if(upgradesLeft[iIndex].Level >= upgradesLeft[iIndex-2].Level){
						return false;
					}
					break;
				case 2:
				case 3:
					if(upgradesLeft[iIndex].Level >= upgradesLeft[1].Level){
						return false;
					}
					break;
				}
			}
		}else if(iSide == TSide.Right){
				if(iIndex>0){
				switch(iIndex){
				case 1:
				case 6:
					if(upgradesRight[iIndex].Level >= upgradesRight[iIndex-1].Level){
						return false;
					}
					break;
				case 4:
				case 5:
					if(upgradesRight[iIndex].Level >= upgradesRight[iIndex-2].Level){
						return false;
					}
					break;
				case 2:
				case 3:
					if(upgradesRight[iIndex].Level >= upgradesRight[1].Level){
						return false;
					}
					break;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Counts the upgrades in both columns that can be bought right now, including the coin check.
	/// </summary>
	public int CanIncreaseCount(){
		int all;
		int count = 0;

		all = upgradesLeft.Length;
		for(int i=0; i<all; i++){
			if(upgradesLeft[i].IncreaseAvaliable()){
				count++;
			}
		}

		all = upgradesRight.Length;
		for(int i=0; i<all; i++){
			if(upgradesRight[i].IncreaseAvaliable()){
				count++;
			}
		}

		return count;
	}
}

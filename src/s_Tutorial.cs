/*
 * Runs a step-by-step tutorial whose stages are the s_TutorialObject entries in sTutObjs, with the
 * static instance holding the current stage. The static entry points decide at scene start whether
 * a level tutorial or a shop tutorial opens. Open shows stage 0, and each stage's CheckAction
 * calls Continue to advance. Running past the last stage calls Finish, which destroys the object
 * and clears the s_Common tutorial flags. While a stage is active, other game code asks the static
 * queries for forced drop colors, forced golem targets, whether the golem may attack and whether
 * an input is allowed. Initialize must run before Open reads count, so Open calls it itself when
 * Start has not yet run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;


public class s_Tutorial:MonoBehaviour
{
	//  +---------------+
	//  |  CONSTRUCTOR  |
	//  +---------------+

	public static  s_Tutorial               instance     = null;
	/// <summary>
	/// Selects which text list Initialize assigns and which special rules apply in CanGolemAttack
	/// and the stage skip rule.
	/// </summary>
	public         TTutorialName            tutorialName;
	/// <summary>
	/// Stages in play order; stage is used directly as the index into this array.
	/// </summary>
	public         s_TutorialObject[]       sTutObjs;

	private        bool                     initialized;

	/// <summary>
	/// Number of stages, reset to sTutObjs.Length by AssignTutObjs and CloseAllTutObjs; Continue
	/// finishes once stage passes count - 1.
	/// </summary>
	private        int                      count;
	/// <summary>
	/// -1 while no stage is active; Open sets it to 0, Continue increments it and Finish puts it
	/// back to -1.
	/// </summary>
	public         int                      stage        = -1;


	//  +------------+
	//  |  INVOKE :  |
	//  +------------+
	
	public static void CheckForTutorial()
	{
		string scName = SceneManager.GetActiveScene().name;
		// Works only outside editor mode and while the save's tutorial flag is on. A scene holding
		// an initialized s_Tutorial gets its level tutorial; otherwise only the Shop scene can
		// load one.
		if (!s_Common.editorMode && 
			 s_Player.saveData.tutorial)
		{
			//tutorials from levels
			if (instance != null)
			{
				int level = 0;
				s_LevelOptions levelOpt = s_LevelOptions.instance;
				if (levelOpt != null)
				{
					level = levelOpt.level;
					// Most listed levels open only while that level's progress is 0 or lower.
					// Level 0 allows progress up to 2, and levels 1 and 2 also need the matching
					// upgrade bought. Unlisted levels such as 4 or 11 fall to default and always
					// open.
					switch (level)
					{
						case 0: 
							if (s_Player.GetLevelProgress(level) <= 2)
							{
								instance.Open();
							}
						break;
						
						case 1: 
							//upgrade
							if (s_Player.GetLevelProgress(level) <= 0 &&
								 s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[0] > 0)
							{
								instance.Open();
							}
						break;
						
						case 2:
							//upgrade
							if (s_Player.GetLevelProgress(level) <= 0 &&
								 s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[2] > 0)
							{
								instance.Open();
							}
						break;

						case 3: 
							if (s_Player.GetLevelProgress(level) <= 0)
							{
								instance.Open();
							}
						break;

						
						case 5: 
							if (s_Player.GetLevelProgress(level) <= 0)
							{
								instance.Open();
							}
						break;
						
						case 6: 
							if (s_Player.GetLevelProgress(level) <= 0)
							{
								instance.Open();
							}
						break;
						
						case 7: 
							if (s_Player.GetLevelProgress(level) <= 0)
							{
								instance.Open();
							}
						break;

						case 8: 
							if (s_Player.GetLevelProgress(level) <= 0)
							{
								instance.Open();
							}
						break;
						
						case 9: 
							if (s_Player.GetLevelProgress(level) <= 0)
							{
								instance.Open();
							}
						break;
						
						case 10: 
							if (s_Player.GetLevelProgress(level) <= 0)
							{
								instance.Open();
							}
						break;

						case 12: 
							if (s_Player.GetLevelProgress(level) <= 0)
							{
								instance.Open();
							}
						break;

						default:
							//any level
							instance.Open();
						break;
					}
				}
			}
			else 
			//tutorials from shop
			if (scName == "Shop")
			{
				s_TutorialsList tl = s_TutorialsList.instance;
				if (tl != null)
				{
					// The first matching rule wins. For example, levels[1] = 2 and levels[2] = 1
					// skips the first branch and loads index 1. With levels[1] <= 1 and
					// upgrades[0] already bought, nothing loads.
					if (s_Player.saveData.data[s_Player.saveData.difficulty].levels[1] <= 1)
					{
						if (s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[0] <= 0)
						{
							tl.Load(0);
						}
					}
					else if (s_Player.saveData.data[s_Player.saveData.difficulty].levels[2] <= 1)
					{
						tl.Load(1);
					}
					else if (s_Player.GetLevelProgress(3) <= 0)
					{
						tl.Load(2);
					}
				}
			}
		}
	}
	
	public static void PrepareShopForTutorial()
	{
		string scName = SceneManager.GetActiveScene().name;
		if (!s_Common.editorMode && 
			 s_Player.saveData.tutorial)
		{
			// Reshapes upgrades and coins so the shop stages can be played. Before uncommon
			// levels, a bought upgrades[0] is refunded for one coin. Before rare levels,
			// upgrades[0] is given for one coin and upgrades 2, 4 and 5 are each refunded.
			// Example: coins 0, upgrades[0] = 0, upgrades[2] = 1 gives coins -1 then 0.
			if (scName == "Shop")
			{
				//for uncommon levels
				if (s_Player.saveData.data[s_Player.saveData.difficulty].levels[1] <= 1)
				{
					//give player one token
					if (s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[0] == 1)
					{
						s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[0] = 0;
						s_Player.saveData.data[s_Player.saveData.difficulty].coins += 1;
					}
				}
				//for rare levels
				else if (s_Player.saveData.data[s_Player.saveData.difficulty].levels[2] <= 1)
				{
					if (s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[0] == 0)
					{
						s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[0] = 1;
						s_Player.saveData.data[s_Player.saveData.difficulty].coins -= 1;
					}
					if (s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[2] == 1)
					{
						s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[2] = 0;
						s_Player.saveData.data[s_Player.saveData.difficulty].coins += 1;
					}
					if (s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[4] == 1)
					{
						s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[4] = 0;
						s_Player.saveData.data[s_Player.saveData.difficulty].coins += 1;
					}
					if (s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[5] == 1)
					{
						s_Player.saveData.data[s_Player.saveData.difficulty].upgrades[5] = 0;
						s_Player.saveData.data[s_Player.saveData.difficulty].coins += 1;
					}
				}
			}
		}
	}
	
	private void Start()
	{
		// Open may already have initialized a prefab copy, so this guards against running
		// Initialize twice.
		if (!initialized)
		{
			Initialize();
		}
	}

	private void AssignTutObjs(List<txt_Tutorial> txtTuts)
	{
		count = sTutObjs.Length;
		// When the text list is shorter than the stage array, no text is assigned and the stages
		// are not hidden here.
		if (count <= txtTuts.Count)
		{
			for (int i = 0; i < count; i++)
			{
				sTutObjs[i].AssignText(txtTuts[i]);
				sTutObjs[i].gameObject.SetActive(false);
			}
		}
	}
	
	private void Initialize()
	{
		// The most recently initialized tutorial becomes the one all static queries see.
		instance = this;
		CloseAllTutObjs();
		
		switch (tutorialName)
		{
			case TTutorialName.Level_0: 
				AssignTutObjs(s_TextData.tut_level_0);
				//assign button from top panel
				if (sTutObjs.Length > 7 && sTutObjs[7] != null && s_Panel.instance != null) 
				{
					sTutObjs[7].sBtn[0] = s_Panel.instance.buttonTasks;
				}
				//last tutorial stage, assign button from popup panel
				if (sTutObjs.Length > 9 && sTutObjs[9] != null && s_Popup.instance != null) 
				{
					sTutObjs[9].sBtn[0] = s_Popup.instance.buttonClose;
				}
			break;
			case TTutorialName.ShopFirst:
				AssignTutObjs(s_TextData.tut_shop_first);
			break;
			case TTutorialName.Level_1:
				AssignTutObjs(s_TextData.tut_level_1);
			break;
			case TTutorialName.ShopSecond:
				AssignTutObjs(s_TextData.tut_shop_second);
			break;
			case TTutorialName.Level_2:
				AssignTutObjs(s_TextData.tut_level_2);
			break;
			case TTutorialName.ShopThird:
				AssignTutObjs(s_TextData.tut_shop_third);
			break;
			case TTutorialName.Level_3:
				AssignTutObjs(s_TextData.tut_level_3);
			break;
			case TTutorialName.Level_5:
				AssignTutObjs(s_TextData.tut_level_5);
			break;
			case TTutorialName.Level_6:
				AssignTutObjs(s_TextData.tut_level_6);
			break;
			case TTutorialName.Level_7:
				AssignTutObjs(s_TextData.tut_level_7);
			break;
			case TTutorialName.Level_8:
				AssignTutObjs(s_TextData.tut_level_8);
				//set position
				if (s_IceGolem.instance != null)
				{
					s_IceGolem.instance.SetStartPositionForTutorial();
				}
			break;
			case TTutorialName.Level_9:
				AssignTutObjs(s_TextData.tut_level_9);
				//set position
				if (s_IceGolem.instance != null)
				{
					s_IceGolem.instance.SetStartPositionForTutorial();
				}
			break;
			case TTutorialName.Level_10:
				AssignTutObjs(s_TextData.tut_level_10);
			break;
			case TTutorialName.Level_12:
				AssignTutObjs(s_TextData.tut_level_12);
			break;
			case TTutorialName.Hint_Tutorial:
				AssignTutObjs(s_TextData.hint_tutorial);
				if (sTutObjs.Length > 0 && sTutObjs[0] != null && s_Panel.instance != null) 
				{
					sTutObjs[0].sBtn[0] = s_Panel.instance.buttonShuffle;
				}
			break;
		}
		
		initialized = true;
	}
	
	public void Open()
	{
		//in case prefab create instance and not initialized
		if (!initialized)
		{
			Initialize();
		}
		
		// With no stages nothing is shown, and stage keeps its previous value.
		if (count >= 1)
		{
			this.gameObject.SetActive(true);
			
			sTutObjs[0].Open();
			
			stage = 0;
			
			// The watches are paused while a tutorial is on screen; Finish turns them back on.
			Watches(false);
		}
	}
	
	public void Watches(bool iEnabled)
	{
		s_Watches watches = s_Watches.instance;
		if (watches != null)
		{
			watches.isEnabled = iEnabled;
		}
	}
	
	public void Finish()
	{
		stage = -1;
		// Unity defers Destroy to the end of the frame, so the flag resets and Watches below still
		// run.
		Destroy(this.gameObject);
		s_Common.isTutorialNow = false;
		s_Common.isTutorialAnimNow = false;
		Watches(true);
	}
	
	public void Continue(bool showNew, bool incStage)
	{
		// This checks the stage being left, since stage has not been incremented yet.
		if (CompareTutorialAction(TTutorialAction.GolemGetAttacked))
		{
			//disable watches before golem attack during tutorial, and reactivate when tutoria finfishes 
			Watches(false);
		}
		
		if (incStage)
		{
			stage++;
		}
		
		// Example: with 10 stages at stage 9, incrementing gives 10, which is past 9 and calls
		// Finish. With showNew false, all stages are hidden and none is shown, so the tutorial
		// waits with nothing on screen.
		if (stage <= count - 1)
		{
			CloseAllTutObjs();
			
			if (showNew)
			{
				sTutObjs[stage].Open();
			}
		}
		else
		{
			Finish();
		}
	}
	
	private void CloseAllTutObjs()
	{
		count = sTutObjs.Length;
		for (int i = 0; i < count; i++)
		{
			sTutObjs[i].gameObject.SetActive(false);
		}
	}
	

	//  +---------------------------+
	//  |  OBTAIN ANY DATA ONTO IT  |
	//  +---------------------------+

	public static int GetDropColor(int iX, int iY)
	{
		// Returns -1 when no cell override applies. When several entries name the same cell, the
		// last one wins. Unlike the other queries, this one does not require
		// s_Common.isTutorialNow.
		int color = -1;
		if (instance != null && instance.stage >= 0 && instance.stage < instance.sTutObjs.Length)
		{
			s_TutorialObject sTutObj = instance.sTutObjs[instance.stage];
			if (sTutObj != null)
			{
				TTutorialDropColor[] force = sTutObj.forceDropColors;
				int len = force.Length;
				for (int i = 0; i < len; i++)
				{
					if (iX == force[i].pX && iY == force[i].pY)
					{
						color = force[i].color;
					}
				}
			}
		}
		return color;
	}
	
	public static TPoint GetNextGolemTarget()
	{
		TPoint point = new TPoint(-1, -1);
		if (s_Common.isTutorialNow && instance != null && instance.stage >= 0 && instance.stage < instance.sTutObjs.Length)
		{
			s_TutorialObject sTutObj = instance.sTutObjs[instance.stage];
			if (sTutObj != null)
			{
				// Each call consumes the first target, so successive calls return the stage's
				// targets in order and then (-1,-1).
				if (sTutObj.forceGolemTargets.Count > 0)
				{
					point = sTutObj.forceGolemTargets[0];
					sTutObj.forceGolemTargets.RemoveAt(0);
				}
			}
		}
		return point;
	}
	
	public static bool CompareTutorialAction(TTutorialAction iAction)
	{
		bool res = false;
		if (s_Common.isTutorialNow && instance != null && instance.stage >= 0 && instance.stage < instance.sTutObjs.Length)
		{
			s_TutorialObject sTutObj = instance.sTutObjs[instance.stage];
			if (sTutObj != null)
			{
				if (sTutObj.action == iAction)
				{
					res = true;
				}
			}
		}
		return res;
	}
	
	public static bool CompareTutorialName(TTutorialName iName)
	{
		bool res = false;
		if (s_Common.isTutorialNow && instance != null && instance.tutorialName == iName)
		{
			res = true;
		}
		return res;
	}
	
	public static bool CanGolemAttack()
	{
		bool res = true;
		if (s_Common.isTutorialNow && instance != null)
		{
			// For Level_8 and Level_9, attacks are blocked at stages -1, 0, 1 and 3 and allowed at
			// 2 and from 4 onward. Other tutorials, or none, allow attacks.
			if (instance.tutorialName == TTutorialName.Level_8)
			{
				if (instance.stage <= 1)
				{
					res = false;
				}
				else if (instance.stage == 3)
				{
					res = false;
				}
			}
			else
			if (instance.tutorialName == TTutorialName.Level_9)
			{
				if (instance.stage <= 1)
				{
					res = false;
				}
				else if (instance.stage == 3)
				{
					res = false;
				}
			}
			else
			if (instance.tutorialName == TTutorialName.Hint_Tutorial)
			{
				//hints don't give golem start attack
				res = false;
			}
		}
		return res;
	}

	
	//  +-------------------+
	//  |  CHECK FOR THING  |
	//  +-------------------+
	
	public static bool CheckForTutorialAction(TTutorialAction iAction, 
											  s_LevelObject iLevObj, 
											  s_Button iBtn, 
											  s_MapLevel iMapLev)
	{
		// Returns true when no tutorial runs, so the input goes ahead. Otherwise the current stage
		// decides, and it may advance the tutorial as a side effect.
		bool res = true;
		if (s_Common.isTutorialNow && 
			instance != null && 
			instance.stage >= 0 && 
			instance.sTutObjs[instance.stage] != null)
		{
			res = instance.sTutObjs[instance.stage].CheckAction(iAction, iLevObj, iBtn, iMapLev);
		}
		return res;
	}

	public static bool CheckForTutorialAction(TTutorialAction iAction, 
											  s_Button iBtn)
	{
		// The overloads fill the arguments they do not take with null, which the ButtonClick,
		// ObjectClick and MapClick checks treat as no constraint.
		return CheckForTutorialAction(iAction, null, iBtn, null);
	}

	public static bool CheckForTutorialAction(TTutorialAction iAction, 
											  s_LevelObject iLevObj)
	{
		return CheckForTutorialAction(iAction, iLevObj, null, null);
	}
	
	public static bool CheckForTutorialAction(TTutorialAction iAction)
	{
		return CheckForTutorialAction(iAction, null, null, null);
	}

	public static bool CheckForTutorialAction(TTutorialAction iAction, 
											  s_MapLevel iMapLev)
	{
		return CheckForTutorialAction(iAction, null, null, iMapLev);
	}


	//  +------------+
	//  |  PREFAB :  |
	//  +------------+

	public static void OpenTutorialPrefab(s_Tutorial iObject)
	{
		// The copy is opened at the origin; its Open runs Initialize, which makes it the new
		// instance.
		GameObject go = Instantiate(iObject.gameObject, new Vector3(0, 0, 0), Quaternion.identity);
		go.GetComponent<s_Tutorial>().Open();
	}

}

/*
 * Drives one tutorial stage: a text panel, an optional shadow and child sprites named "arrow" that
 * fade in, plus the input the stage waits for. AssignText styles the text and picks a panel
 * template from txtData. Open either shows the stage and raises the s_Common tutorial flags, or
 * skips straight to the next stage. CheckAction receives game inputs through
 * s_Tutorial.CheckForTutorialAction. When the input matches action it calls s_Tutorial.Continue,
 * and its return value tells the caller whether the input may proceed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;


public class s_TutorialObject:MonoBehaviour
{
	//  +---------------+
	//  |  CONSTRUCTOR  |
	//  +---------------+
	public         TTutorialAction       action;
	public         bool                  dontBlockInput;
	/// <summary>
	/// Lets any ButtonClick advance a stage whose action is something else.
	/// </summary>
	public         bool                  buttonClickAnyPlace;
	/// <summary>
	/// Used with buttonClickAnyPlace to also let that button's own click proceed.
	/// </summary>
	public         bool                  clickUpdateAnyButton;
	/// <summary>
	/// Passed as showNew to Continue for ButtonClick, ObjectClick and MapClick; false hides this
	/// stage without showing the next.
	/// </summary>
	public         bool                  doContinue;
	public         s_LevelObject         sLevObj;
	public         s_Button[]            sBtn;
	public         s_MapLevel            sMapLev;
	/// <summary>
	/// Cells with forced colors, read by s_Tutorial.GetDropColor while this stage is current.
	/// </summary>
	public         TTutorialDropColor[]  forceDropColors;

    /// <summary>
    /// When set, the fades use unscaled delta time, so they still run while the time scale is 0.
    /// </summary>
    [SerializeField] private bool unscaledUpdate;

	public         Transform             panelTr;
	public         SpriteRenderer        panelSprRend;

	public         SpriteRenderer        shadowRend;
	public         Transform             shadowTr;
	private        Color                 startShadowColor;
	private        Color                 newShadowColor;
	/// <summary>
	/// At 1.5 per second the shadow reaches full color in about 0.67 seconds.
	/// </summary>
	public         float                 shadowSpeed          = 1.5f;
	private        float                 shadowLevel;
	
	private        float                 arrowAlpha;
	private		   List<SpriteRenderer>  arrowSprRends        = new List<SpriteRenderer>();
	
	private        int                   template             = 0;
	/// <summary>
	/// Text rect Y position and height for each panel template, indexed by template.
	/// </summary>
	private        float[]               templatePosY         = new float[]{0.055f, 0.059f, 0.07f, 0.055f, 0.1f};
	private        float[]               templateHeight       = new float[]{2.4f, 3.8f, 5.26f, 6.95f, 8.73f};
	[SerializeField] 
	private        Sprite[]              pTemplateSprites;

	public         Animator              anim;
	public         TextMeshPro           txt;
	[HideInInspector]
	public         txt_Tutorial          txtData;
	
	public         List<TPoint>          forceGolemTargets    = new List<TPoint>();

	//  +-------------+
	//  |  VARIABLES  |
	//  +-------------+
	
	public int Template
	{
		get
		{
			return template;
		}
		set 
		{
			template = value;
			// An index with no sprite changes nothing. Otherwise the text rect is moved and
			// resized, for example template 2 gives Y 0.07 and height 5.26.
			if (template < pTemplateSprites.Length && pTemplateSprites[template] != null)
			{
				panelSprRend.sprite = pTemplateSprites[template];
				RectTransform pRt = this.txt.rectTransform;
				if (template < templatePosY.Length)
				{
					pRt.localPosition = new Vector3(pRt.localPosition.x, templatePosY[template], pRt.localPosition.z);
				}
				if (template  < templateHeight.Length)
				{
					pRt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, templateHeight[template]);
				}
			}
		}
	}
	
	public void Open()
	{
		// When skipped, Continue increments stage and opens the following stage, which runs its
		// own Open.
		if (SkipThisStage() && s_Tutorial.instance != null)
		{
			//if skip this stage - go to next one
			s_Tutorial.instance.Continue(true, true);
		}
		else
		{
			this.gameObject.SetActive(true);
			anim.Play("tutorial_open");
			
			if (shadowRend != null)
			{
				newShadowColor = shadowRend.color;
				// The shadow fades from transparent black to the color the renderer had, using
				// shadowLevel in Update.
				startShadowColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
				shadowRend.color = startShadowColor;
				shadowLevel = 0.0f;
			}
			
			//find arrows
			arrowSprRends.Clear();
			// Arrows are searched on each Open, after the object is made active.
			SpriteRenderer[] childSprRends = transform.GetComponentsInChildren<SpriteRenderer>();
			int childSprRendsCount = childSprRends.Length;
			//find all sprite renderers named "arrow"
			for (int i = 0; i < childSprRendsCount; i++)
			{
				if (childSprRends[i].gameObject.name == "arrow")
				{
					arrowSprRends.Add(childSprRends[i]);
				}
			}
			SetArrowsAlpha(0.0f);
			arrowAlpha = 0.0f;
			
			s_Common.isTutorialNow = true;
			// isTutorialAnimNow stays true until OpenEvent or Close clears it.
			s_Common.isTutorialAnimNow = true;
			
			if (action == TTutorialAction.GolemGetAttacked)
			{
				s_Tutorial.instance.Watches(true);
			}
		}
	}
	
	private bool SkipThisStage()
	{
		bool skip = false;
		
		s_Tutorial tut = s_Tutorial.instance;
		if (tut != null)
		{
			TTutorialName tutorialName = tut.tutorialName;
			// Only stage 1 of ShopSecond is skipped, and only when the player has at most one
			// coin.
			if ( tutorialName == TTutorialName.ShopSecond && tut.stage == 1 && s_Player.saveData.data[s_Player.saveData.difficulty].coins <= 1)
			{
				skip = true;
			}
		}
		
		return skip;
	}
	
	private void SetArrowsAlpha(float iAlpha)
	{
		int len = arrowSprRends.Count;
		for (int i = 0; i < len; i++)
		{
			if (arrowSprRends[i] != null)
			{
				Color col = arrowSprRends[i].color;
				arrowSprRends[i].color = new Color(col.r, col.g, col.b, iAlpha);
			}
		}
	}

	private void OpenEvent()
	{
		s_Common.isTutorialAnimNow = false;
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);
		s_Common.isTutorialAnimNow = false;
	}
	
	private void Update()
	{
		//shadow
		if (shadowRend != null)
		{
			if (shadowLevel < 1.0f)
			{
				float deltaTime = Time.deltaTime;
                if (unscaledUpdate)
                {
                    deltaTime = Time.unscaledDeltaTime;
                }
				// At 60 frames per second each frame adds 0.025, reaching 1.0 after 40 frames; the
				// clamp keeps Lerp at the final color.
				shadowLevel += deltaTime * shadowSpeed;
				if (shadowLevel >= 1.0f)
				{
					shadowLevel = 1.0f;
				}
				shadowRend.color = Color.Lerp(startShadowColor, newShadowColor, shadowLevel);
			}
		}
		//arrows
		if (arrowAlpha < 1.0f)
		{
			float deltaTime = Time.deltaTime;
			if (unscaledUpdate)
			{
				deltaTime = Time.unscaledDeltaTime;
			}
			// Arrows fade in over 0.25 seconds.
			float arrowSpeed = 4.0f;
			arrowAlpha += deltaTime * arrowSpeed;
			if (arrowAlpha >= 1.0f)
			{
				arrowAlpha = 1.0f;
			}
			SetArrowsAlpha(arrowAlpha);
		}
	}
	
	public void AssignText(txt_Tutorial iTxtMsg)
	{
		txtData = iTxtMsg;
		txt.text = txtData.text;
		txt.fontSize = txtData.fontSize;
		txt.characterSpacing = txtData.spacing;
		txt.lineSpacing = txtData.leading;
		txt.alignment = s_TextData.Aligment(txtData.alignmentX, txtData.alignmentY);
		txt.enableWordWrapping = txtData.wordWrap;
		
		// Template runs after the text settings and moves and resizes the text rect for the chosen
		// panel.
		Template = txtData.template;
		txt.transform.localScale = iTxtMsg.textScale;
		this.transform.localScale = iTxtMsg.scale;
		
		// The offset is added to the current position, so assigning text twice shifts the panel
		// twice.
		panelTr.localPosition += new Vector3(iTxtMsg.offSet.x, iTxtMsg.offSet.y, 0);
	}

	
	//  +------------+
	//  |  TO CHECK  |
	//  +------------+
	
	public bool CheckAction(TTutorialAction iAction, 
							s_LevelObject iLevObj, 
							s_Button iBtn, 
							s_MapLevel iMapLev)
	{
		bool res = false;
		// A matching action returns true. ButtonClick, ObjectClick and MapClick return false when
		// the given target differs from this stage's. If either side of those comparisons is null,
		// the result stays true without advancing.
		if (iAction == this.action)
		{
			res = true;
			switch (iAction)
			{
				case TTutorialAction.Click: 
					if (s_Common.isTutorialNow)
					{
						s_Tutorial.instance.Continue(true, true);
					}
					break;
				case TTutorialAction.ButtonClick: 
					if (s_Common.isTutorialNow)
					{
						if (sBtn != null && iBtn != null)
						{
							bool btnFound = false;
							int btnCount = sBtn.Length;
							for (int i = 0; i < btnCount; i++)
							{
								if (sBtn[i] == iBtn)
								{
									s_Tutorial.instance.Continue(this.doContinue, true);
									btnFound = true;
									break;
								}
							}
							if (!btnFound)
							{
								res = false;
							}
						}
					}
					break;
				case TTutorialAction.ObjectClick: 
					if (s_Common.isTutorialNow)
					{
						if (sLevObj != null && iLevObj != null)
						{
							if (sLevObj.pX == iLevObj.pX && sLevObj.pY == iLevObj.pY)
							{
								s_Tutorial.instance.Continue(this.doContinue, true);
							}
							else
							{
								res = false;
							}
						}
					}
					break;
				case TTutorialAction.DropObjects: 
					if (s_Common.isTutorialNow)
					{
						s_Tutorial.instance.Continue(true, true);
					}
					break;
				case TTutorialAction.BuyUpgrade: 
					if (s_Common.isTutorialNow)
					{
						s_Tutorial.instance.Continue(true, true);
					}
					break;
				case TTutorialAction.MapOpen: 
					if (s_Common.isTutorialNow)
					{
						s_Tutorial.instance.Continue(true, true);
					}
					break;
				case TTutorialAction.MapClick: 
					if (s_Common.isTutorialNow)
					{
						if (sMapLev != null && iMapLev != null)
						{
							if (sMapLev.level == iMapLev.level)
							{
								s_Tutorial.instance.Continue(this.doContinue, true);
							}
							else
							{
								res = false;
							}
						}
					}
					break;
				case TTutorialAction.FrogFeed: 
					if (s_Common.isTutorialNow)
					{
						s_Tutorial.instance.Continue(true, true);
					}
					break;
				case TTutorialAction.SegmentFlying: 
					if (s_Common.isTutorialNow)
					{
						s_Tutorial.instance.Continue(true, true);
					}
					break;
				case TTutorialAction.GolemComig: 
					if (s_Common.isTutorialNow)
					{
						s_Tutorial.instance.Continue(true, true);
						//set start comming
						s_IceGolem iceGolem = s_IceGolem.instance;
						if (iceGolem != null)
						{
							iceGolem.animStage = 11;
							iceGolem.delayCounter = 0.0f;
						}
					}
					break;
				case TTutorialAction.GolemFreezing: 
					if (s_Common.isTutorialNow)
					{
						s_Tutorial.instance.Continue(true, true);
					}
					break;
					case TTutorialAction.GolemGetAttacked: 
					if (s_Common.isTutorialNow)
					{
						s_Tutorial.instance.Continue(true, true);
					}
					break;
			}
		}
		else
		{
			// A non-matching action returns false, except in two cases. Under buttonClickAnyPlace,
			// any button click advances the stage and returns true only with clickUpdateAnyButton.
			// During a GolemGetAttacked stage, every other action is let through.
			if (iAction == TTutorialAction.ButtonClick)
			{
				if (buttonClickAnyPlace)
				{
					if (s_Common.isTutorialNow)
					{
							s_Tutorial.instance.Continue(true, true);
							//some tutorial stages contain as action ButtonClick, but also contain as additional key - buttonClick anywhere (pause button, for example)
							if (clickUpdateAnyButton)
							{
								//button would be updated anyway, returning true, because pressing any button must result in updating
								res = true;
							}
					}
				}
			}
			
			if (action == TTutorialAction.GolemGetAttacked)
			{
				//return always true, to bypass button update in case of golem attack
				res = true;
			}
		}
		

		return res;
	}

}

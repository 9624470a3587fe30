/*
 * Makes a clickable 2D sprite button. A menu calls UpdateCursor each frame with the world cursor
 * position; it raycasts for Button-tagged colliders, lights the first one with a matching owner,
 * and clicks it on Fire1. LightUp and Update share lightLevel: LightUp raises it to its maximum
 * and Update fades it back to zero, then hides the light. Template and text data copy sprites,
 * collider shape and text from a template button. Both then re-apply Disabled so the sprite and
 * text color match the state.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;
public class s_Button : MonoBehaviour
{
    //быстрый способ назначить действия кнопке - ссылка на скрипт
    public static int lastOverButtonHash = 0;
    public UnityEvent onClick;
    public UnityEvent onOver;
    public GameObject owner;
    [SerializeField] private bool disabled = false;
    /// <summary>
    /// When true, the highlight fades with unscaled time, so it still fades while Time.timeScale is
    /// 0. LightUp also moves the light object onto the button.
    /// </summary>
    public bool unscaledMode = false;
	public bool ignoreTutorial = false;
    public bool invisible = false;

    //спрайты для кнопки во включенном и выключенном состояниях
    public Sprite pEnabledSprite;
    public Sprite pDisabledSprite;

    public SpriteRenderer sprRend;
    public GameObject lightObj;
    public SpriteRenderer lightSprRend;
    public Animator anim;
    public BoxCollider2D box2d;
    public TextMeshPro txt;
    public s_Text_SM2 txt_sm2;
    private Color defaultTxtColor;
    private bool defaultColorWasSaved;
    public Color gsTxtColor;
    private float lightLevel;
    public float lightUpMaxLevel = 0.5f;

    public bool doAnimate = true;
    public bool doSound = true;
    public bool doResetInput = true;
    public int template = 250;

    /// <summary>
    /// Returns true when iPos has a Button-tagged hit with an s_Button. If iOwner is given, that
    /// button's owner must also have the same name. The loop breaks at the first such hit, so only
    /// one button is lit or clicked per call. Owners are matched by name, so two objects with the
    /// same name count as one owner. Example: with the IGM object as iOwner, a button owned by
    /// Options under the cursor is skipped and the result is false.
    /// </summary>
    public static bool UpdateCursor(Vector2 iPos, GameObject iOwner)
    {
        bool result = false;
        // A zero direction makes this a point test, returning the 2D colliders that overlap iPos.
        RaycastHit2D[] hits = Physics2D.RaycastAll(iPos, Vector2.zero);
        foreach (RaycastHit2D h in hits)
        {
            Transform htr = h.transform;
            if (htr != null)
            {
                if (htr.CompareTag("Button"))
                {
                    s_Button sb = htr.GetComponent<s_Button>();
                    if (sb != null)
                    {
                        bool correctButton = true;
                        if (iOwner != null) //на этой кнопке должен быть этот овнер
                        {
                            if (sb.owner == null)
                            {
                                correctButton = false;
                            }
                            else if (sb.owner.name != iOwner.name)
                            {
                                correctButton = false;
                            }
                        }

                        if (correctButton)
                        {
                            result = true;

                            sb.LightUp();

                            if (Input.GetButtonDown("Fire1"))
                            {
                                // The tutorial check runs first. ignoreTutorial lets the click
                                // through when that check returns false.
                                if (s_Tutorial.CheckForTutorialAction(TTutorialAction.ButtonClick, sb) || sb.ignoreTutorial)
                                {
                                    sb.OnClick();
                                }
                            }

                            if (!sb.invisible && sb.doResetInput)
                            {
                                // This also runs on every hovered frame, not only on clicks. For
                                // the rest of the frame, later code sees no buttons or axes from
                                // this input.
                                Input.ResetInputAxes(); //для того, чтобы не закликивать кнопку
                            }

                            break;
                        }
                    }
                }
            }
        }
        return result;
    }

    public int Template
    {
        get
        {
            return template;
        }
        set
        {
            template = value;
            AssignTemplate(template);
        }
    }
    
    /// <summary>
    /// Does nothing when no template button is returned. Otherwise it copies both state sprites,
    /// the current and light sprites, the collider size and offset, and the text box size. If this
    /// button has text, the template must have text too. It ends by running the Disabled setter, so
    /// the enabled or disabled sprite replaces the plain sprite copied just above.
    /// </summary>
    private void AssignTemplate(int iTemplate)
    {
        s_Button tb = s_CommonPrefabs.instance.GetTemplateButton(iTemplate);
        if(tb != null)
        {
            pEnabledSprite = tb.pEnabledSprite;
            pDisabledSprite = tb.pDisabledSprite;
            sprRend.sprite = tb.sprRend.sprite;
            lightSprRend.sprite = tb.lightSprRend.sprite;
            box2d.size = tb.box2d.size;
            box2d.offset = tb.box2d.offset;
            if(txt != null)
            {
                RectTransform rt = txt.rectTransform;
                rt.sizeDelta = tb.txt.rectTransform.sizeDelta;
            }

            SaveDefaultColor();
            Disabled = disabled;
        }
    }

    /// <summary>
    /// A null argument changes nothing. In low quality with an s_Text_SM2, the text also goes to
    /// its main and shadow objects. The SM2 object is then shown and the TextMeshPro object hidden,
    /// so only one text renders.
    /// </summary>
    public void AssignTextData(txt_Button iTxtData)
    {
        if(iTxtData != null)
        {
            AssignTemplate(iTxtData.template);
            transform.localScale = iTxtData.buttonScale;
            s_TextData.AssignText(txt.gameObject, iTxtData);
            if(s_Common.lowQuality && txt_sm2 != null)
            {
                if(txt_sm2.txtObj != null)
                {
                    s_TextData.AssignText(txt_sm2.txtObj.gameObject, iTxtData);
                }

                if (txt_sm2.txtObj_shadow != null)
                {
                    s_TextData.AssignText(txt_sm2.txtObj_shadow.gameObject, iTxtData);
                }

                txt_sm2.gameObject.SetActive(true);
                txt.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each assignment re-applies the visuals. Enabled uses the saved text color and
    /// pEnabledSprite; disabled uses gsTxtColor and pDisabledSprite. A null sprite leaves the
    /// current sprite in place. OnClick and LightUp check the flag and do nothing while it is set.
    /// </summary>
    public bool Disabled
    {
        get
        {
            return disabled;
        }
        set
        {
            disabled = value;
            if(!disabled)
            {
                if (txt != null)
                {
                    txt.color = defaultTxtColor;
                }

                if (pEnabledSprite != null)
                {
                    sprRend.sprite = pEnabledSprite; ;
                }
            }
            else
            {
                if (txt != null)
                {
                    txt.color = gsTxtColor;
                }

                if (pDisabledSprite != null)
                {
                    sprRend.sprite = pDisabledSprite;
                }
            }
        }
    }

    public void tempExitGame()
    {
        s_Common.isShuffleNow = false;
        s_Fade.ChangeScene("Shop", "middle", false);
    }
    
    public void OnClick()
    {
        if(!disabled)
        {
            //вызов внешнего события в инспекторе
            onClick.Invoke();
            
            if (doAnimate)
            {
                //анимация нажатия на кнопку
                anim.Play("button_click_0");
            }

            //звук
            if (doSound)
            {
                s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_button_click);
            }
        }
    }
    
    public void OnOver()
    {
        //вызов внешнего события в инспекторе
        onOver.Invoke();
    }
    
    /// <summary>
    /// Called on every frame the cursor hovers, so lightLevel stays at its maximum while the cursor
    /// stays. The light is activated and the hover sound played only while the light object is
    /// inactive, which happens once per new hover.
    /// </summary>
    public void LightUp()
    {
        if (!disabled)
        {
            lightLevel = lightUpMaxLevel;

            if (lightObj != null && !lightObj.activeSelf)
            {
                int newHash = this.GetHashCode();

                if (lastOverButtonHash != newHash) //чтобы не пищало, когда кнопка мигает по вине форс апдейта курсора
                {
                    if (doSound)
                    {
                        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_button_over);
                    }
                }

                lightObj.SetActive(true);
                if (unscaledMode)
                {
                    lightObj.transform.position = this.transform.position;  
                }
            }
        }
    }
    
    //update
    void Update()
    {
        // Lowers lightLevel by s_Const.buttonsFadeOutSpeed per second, using scaled or unscaled
        // time. For example, with lightUpMaxLevel 0.5 and a speed of 2, the glow lasts 0.25 s
        // after the cursor leaves. The light keeps its own RGB and takes lightLevel as its alpha.
        if(lightObj != null)
        {
            if (lightObj.activeSelf)
            {
                if (!unscaledMode)
                {
                    if (lightLevel > 0)
                    {
                        lightLevel -= Time.deltaTime * s_Const.buttonsFadeOutSpeed;
                    }
                    if (lightLevel <= 0)
                    {
                        lightLevel = 0;
                        lightObj.SetActive(false);
                    }

                    //изменение альфы подсветки
                    Color c = lightSprRend.color;
                    lightSprRend.color = new Color(c.r, c.g, c.b, lightLevel);
                }
                else
                {
                    if (lightLevel > 0)
                    {
                        lightLevel -= Time.unscaledDeltaTime * s_Const.buttonsFadeOutSpeed;
                    }
                    if (lightLevel <= 0)
                    {
                        lightLevel = 0;
                        lightObj.SetActive(false);
                    }

                    //изменение альфы подсветки
                    Color c = lightSprRend.color;
                    lightSprRend.color = new Color(c.r, c.g, c.b, lightLevel);
                }
            }
        }
    }


    /// <summary>
    /// The text color is saved before the serialized flag is applied, so the enabled branch
    /// restores the real color and not an unset one.
    /// </summary>
    void Start()
    {
        SaveDefaultColor();
        Disabled = Disabled;
    }

    /// <summary>
    /// Records the color only once, and only if there is text; later calls do nothing. A color
    /// later switched to gsTxtColor is therefore never stored as the default.
    /// </summary>
    public void SaveDefaultColor()
    {
        if (!defaultColorWasSaved)
        {
            if (txt != null)
            {
                defaultColorWasSaved = true;
                defaultTxtColor = txt.color;
            }
        }
    }
}

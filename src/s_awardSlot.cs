/*
 * Draws one award's row on the awards screen from the live statistic. OnEnable fetches the value
 * and sets the progress bar, then works out the best medal reached before placing medal markers,
 * writing the value text and picking colours, which all read bestMedal. The medal shown comes from
 * the current value, not from the medals s_Awards has saved.
 */
using UnityEngine;
using TMPro;

public class s_awardSlot : MonoBehaviour
{

    public int awardIndex;
    int awardValue, bestMedal;

    public SpriteRenderer panelSprRend;
    public Sprite[] pPanelSprites;

    public SpriteRenderer iconSprRend;
    public Sprite pIconGrayscale, pIconOpened;

    public Transform progressTr;
    public Transform[] medalsTr;

    public TextMeshPro nameText, descriptionText, valueText;


    GameObject titleObj, textObj;

    Sprite progressSpr;

    /// <summary>
    /// Bar fill from 0 to 1, applied as the x scale of progressTr.
    /// </summary>
    float progress;    public float Progress
    {
        get { return progress; }
        set
        {
            progress = value;
            if (progressSpr != null)
            {
                Destroy(progressSpr);
            }

            Vector3 scale = progressTr.localScale;
            progressTr.localScale = new Vector3(progress, scale.y, scale.z);
        }
    }


    public Color[] titleColors = new Color[4];
    public Color[] textColors = new Color[4];
    

  
    /// <summary>
    /// Places the bronze and silver markers at their threshold's share of the bar, x = -1.085 +
    /// share × 2.17; runes bronze, 75 of 300, sits at -0.5425. For award 6 the share is 1 -
    /// t/bronze + gold/bronze, giving 0.45 for 40 and 0.775 for 27, matching the bar in OnEnable.
    /// Markers show only while not yet reached, and never for gold-only awards.
    /// </summary>
    void GenerateMedalsPos()
    {
        bool onlyGoldStage = s_Awards.ThisAwardHasOnlyGoldStage(this.awardIndex);

        for (int i=0; i<2; i++)
        {
            float medalProgress = (float)s_Awards.values[this.awardIndex, i] / (float)s_Awards.values[this.awardIndex, 2];

            if (awardIndex == 6)
            {
                int threshold = s_Awards.values[this.awardIndex, i];
                int bronze = s_Awards.values[this.awardIndex, 0];
                int gold = s_Awards.values[this.awardIndex, 2];

                medalProgress = (1f - ((float)threshold / (float)bronze)) + ((float)gold / (float)bronze);
            }


            Vector3 pos = this.medalsTr[i].localPosition;

            this.medalsTr[i].localPosition = new Vector3(-1.085f + (medalProgress * 2.17f), pos.y, pos.z);

            this.medalsTr[i].gameObject.SetActive(i >= this.bestMedal && (!onlyGoldStage));
        }


        // The gold marker shows until gold is reached.
        this.medalsTr[2].gameObject.SetActive(this.bestMedal < 3);
    }


    void UpdateValueText()
    {
        int medalIndex = 0;

        if (this.awardIndex == 0 || this.awardIndex == 1 || this.awardIndex == 2)
        {
            float val = (float)this.awardValue / (float)s_Awards.values[this.awardIndex, 2];
            this.valueText.text = ((int)(val * 100f)) + "%";
        }else
        if (this.awardValue >= s_Awards.values[this.awardIndex, 2])
        {
            this.valueText.text = awardValue.ToString();
        }else
        {
            // Shows the next threshold: runes at 100 pass 75 only, so medalIndex is 1 and the text
            // reads 100/150.
            for (int i = 0; i < 2; i++)
            {
                if (this.awardValue >= s_Awards.values[this.awardIndex, i])
                {
                    medalIndex = i+1;
                }
            }
            
            this.valueText.text = awardValue + "/" + s_Awards.values[this.awardIndex, medalIndex];
        }

        if (awardIndex == 6)
        {
            // With no medal and a stored time of 7777 or more, a question mark is shown against
            // the bronze time.
            if (bestMedal <= 0 && s_Player.saveData.iceGolemKillTime >= 7777)
            {
                valueText.text = "?/" + s_Awards.values[this.awardIndex, 0];
            }else
            {
                valueText.text = awardValue.ToString();

                // A time slower than gold is shown against the next threshold: 30 is within 40 but
                // not 27, giving 30/27.
                if (awardValue > s_Awards.values[awardIndex, 2])
                {
                    for (int i = 0; i < 2; i++)
                    {
                        if (this.awardValue <= s_Awards.values[this.awardIndex, i])
                        {
                            medalIndex = i+1;
                        }
                    }

                    this.valueText.text = awardValue + "/" + s_Awards.values[this.awardIndex, medalIndex];
                }
            }
        }
    }


    void UpdateMedalValueAndSprite()
    {
        this.bestMedal = 0;
        for (int i=0; i<3; i++)
        {
            // The loop doesn't break, so with ascending thresholds (descending for award 6)
            // bestMedal ends as the highest one reached.
            if ((this.awardValue >= s_Awards.values[this.awardIndex, i] && awardIndex != 6) || (this.awardValue <= s_Awards.values[this.awardIndex, i] && awardIndex == 6))
            {
                this.bestMedal = i+1;
            }
        }

        // Gold-only awards reach their zero thresholds with any value, so only 3 counts; e.g. 4
        // against 0, 0, 10 gives 2, reset to 0.
        if (s_Awards.ThisAwardHasOnlyGoldStage(this.awardIndex) && this.bestMedal <= 2)
            this.bestMedal = 0;


        this.panelSprRend.sprite = this.pPanelSprites[this.bestMedal];

        if (this.bestMedal >= 1)
            this.iconSprRend.sprite = this.pIconOpened;
        else
            this.iconSprRend.sprite = this.pIconGrayscale;
    }


    void UpdateTextColor()
    {
        this.nameText.color = this.titleColors[this.bestMedal];
        this.descriptionText.color = this.textColors[this.bestMedal];
        this.valueText.color = this.textColors[this.bestMedal];
    }


    void UpdateAwardValue()
    {
        this.awardValue = s_Awards.GetAwardValue(this.awardIndex);
    }

    void OnEnable()
    {
        this.titleObj = this.nameText.gameObject;
        this.textObj = this.descriptionText.gameObject;

        s_TextData.AssignText(this.titleObj, s_TextData.awardsNames[this.awardIndex]);

        if (this.awardIndex == 7 || this.awardIndex == 8)
        {
            string descript = string.Format(s_TextData.awardsDescriptions[awardIndex].text, s_Awards.values[awardIndex, 2]);
            s_TextData.AssignText(this.textObj, s_TextData.awardsDescriptions[awardIndex], descript);
        }else
        {
            s_TextData.AssignText(this.textObj, s_TextData.awardsDescriptions[this.awardIndex]);
        }


        UpdateAwardValue();

        float pr = (float)this.awardValue / (float)s_Awards.values[this.awardIndex, 2];
        if (awardIndex == 6)
        {
            int bronze = s_Awards.values[this.awardIndex, 0];
            int gold = s_Awards.values[this.awardIndex, 2];
            // Inverted for times: 27 gives 1 - 0.675 + 0.45 = 0.775, while 60 gives -0.05 and 10
            // gives 1.2, both clamped below.
            pr = 1f - ((float)awardValue / (float)bronze) + ((float)gold / (float)bronze);
        }

        

        if (pr > 1f)
        {
            pr = 1f;
        }else if (pr < 0f)
        {
            pr = 0f;
        }


        this.Progress = pr;

        // bestMedal must be set before the next three calls, which all read it.
        UpdateMedalValueAndSprite();
        GenerateMedalsPos();
        UpdateValueText();
        UpdateTextColor();

    }

}

/*
 * Shows the popup for a newly won medal. NewAward spawns it and calls Init, which sets panel,
 * icon, texts and value for that award and medal and saves the profile. The object survives scene
 * loads until FinishEvent clears the popup flag, asks for the next pending medal and destroys it.
 */
using UnityEngine;

using TMPro;

public class s_awardNew : MonoBehaviour
{
    public static s_awardNew instance = null;

    public Vector3 startPos;

    public SpriteRenderer panelRend;
    public Sprite[] pPanelSprites;

    public GameObject[] iconsObjs;

    public TextMeshPro nameText, descriptionText, valueText;
    public Color[] titleColors = new Color[4];
    public Color[] textColors = new Color[4];

    
    private int awardIndex, medalIndex;
    private string value;

    public s_awardNew()
    {

    }

    public void Init(int iAward, int iMedal, string iValue)
    {
        instance = this;
        transform.position = startPos;

        this.awardIndex = iAward;
        this.medalIndex = iMedal;

        int currentAwardValue = s_Awards.GetAwardValue(awardIndex);
        this.value = iValue;

        // The panel sprite and text colours are indexed by medal count 1 to 3, so these arrays
        // need at least four entries.
        this.panelRend.sprite = this.pPanelSprites[medalIndex];

        for (int i=0, l=this.iconsObjs.Length; i<l; i++)
        {
            if (this.iconsObjs[i] != null)
            {
                this.iconsObjs[i].SetActive(i == iAward);
            }
        }

        this.UpdateTextColor();

        s_TextData.AssignText(this.nameText.gameObject, s_TextData.awardsNames[awardIndex]);
        s_TextData.AssignText(this.descriptionText.gameObject, s_TextData.awardsDescriptions[awardIndex]);


        // The descriptions of awards 7 and 8 are format strings filled with the gold threshold.
        if (this.awardIndex == 7 || this.awardIndex == 8)
        {
            string descript = string.Format(s_TextData.awardsDescriptions[awardIndex].text, s_Awards.values[awardIndex, 2]);
            s_TextData.AssignText(this.descriptionText.gameObject, s_TextData.awardsDescriptions[awardIndex], descript);
        }else
        {
            s_TextData.AssignText(this.descriptionText.gameObject, s_TextData.awardsDescriptions[awardIndex]);
        }


        this.valueText.text = this.value;

        // Level awards show the current value as a truncated percentage of gold instead, e.g. 60
        // of 60 gives 100%.
        if (awardIndex == 0 || awardIndex == 1 || awardIndex == 2)
        {
            float val = (float)currentAwardValue / (float)s_Awards.values[awardIndex, 2];
            this.valueText.text = ((int)(val * 100f)) + "%";
        }


        // Saves here, with the new medal the caller has already written into the save data.
        s_SaveData.SaveCurrentProfile();
    }

	void Start () 
    {
        DontDestroyOnLoad(gameObject);	
	}

    public void FinishEvent()
    {
        s_Common.isNewAwardNow = false;
        // Runs before Destroy, passing this object as the prefab for the next popup.
        s_Awards.CheckForNewAwards(gameObject);

        Destroy(gameObject);
    }


    void UpdateTextColor()
    {
        this.nameText.color = this.titleColors[medalIndex];
        this.descriptionText.color = this.textColors[medalIndex];
        this.valueText.color = this.textColors[medalIndex];
    }


}

/*
 * Name-entry panel for a new profile. A Unity UI InputField holds the text, and ValidateInput
 * filters each typed character; ValueChanged copies the text into a TextMeshPro display, undoes
 * any edit that makes it wider than maxWidth, and places the blinking caret after it. Update keeps
 * the field focused and, once the open animation's OpenEvent clears isAnimating, handles Return
 * (Apply), Cancel and clicks outside the buttons. Apply trims the name, rejects empty or duplicate
 * names with a message, then creates the profile, stores it as last profile and closes both this
 * panel and the chooser.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class s_EnterName : MonoBehaviour {

    public Animation anim;

    public GameObject title;

    public s_Button buttonOk;
    public s_Button buttonCancel;

    public TextMeshPro txtEdit;

    public InputField inputFld;

    public Transform blinkTr;
    public Animation blinkAnim;

    /// <summary>
    /// Added to the caret offset when the text ends with a space.
    /// </summary>
    public float spaceWidth = 0.1f;
    /// <summary>
    /// Widest the rendered name may get; an edit exceeding it is undone in ValueChanged.
    /// </summary>
    public float maxWidth = 16.2f; // world space

    /// <summary>
    /// Characters accepted when s_Common.allRangeInputSymbols is false; allowedChars_all is used
    /// when it is true.
    /// </summary>
    private List<char> allowedChars;

    private List<char> allowedChars_all;

    private bool isAnimating = true;

    private Vector3 mPos = new Vector3();


    void Start() {
        inputFld.ActivateInputField();
        inputFld.contentType = InputField.ContentType.Standard;
        // The field runs ValidateInput for each typed character and inserts what it returns.
        inputFld.onValidateInput += ValidateInput;

        Initialize();
    }


    void Initialize() {
        s_TextData.AssignText(title, s_TextData.enterName_title);
        buttonOk.AssignTextData(s_TextData.enterName_buttonOk);
        buttonCancel.AssignTextData(s_TextData.enterName_buttonCancel);
    }

    /// <summary>
    /// Returning '\0' makes the InputField drop the character; rejected are characters outside the
    /// active list, a space at index 0, and a space after a space, so typing a space after "Ann "
    /// is refused.
    /// </summary>
    public char ValidateInput(string text, int charIndex, char iChr) {
        int n = text.Length;

        // The caret is forced to the end each keystroke, so typing always appends.
        inputFld.MoveTextEnd(false);

        char res = iChr;
        if ((!allowedChars.Contains(iChr) && !s_Common.allRangeInputSymbols) ||
            (!allowedChars_all.Contains(iChr) && s_Common.allRangeInputSymbols))
            res = '\0';

        if (charIndex == 0 && iChr == ' ')
            res = '\0';

        if (n > 0 && text[n - 1] == ' ' && iChr == ' ')
            res = '\0';

        return res;
    }


    public s_EnterName() {
        allowedChars = new List<char>
        ("1234567890- АӘБВГҐЃҒДЂЕЁЄЖЗЅИІЇЙЈКЌҚЛЉМНЊҢОӨПРСТЋУҰҮЎФХҺЦЧЏШЩЪЫЬЭЮЯ" + "аәбвгґѓғдђеёєжзѕиіїйјкќқлљмнњңоөпрстћуұүўфхһцчџшщъыьэюя" + 
         "ABCDEFGHIJKLMNOPQRSTUVWXYZÀÁÂÃÄÅÆĀĂĄÇĆĈĊČÐĎĐÈÉÊËĒĖĘĚƏĜĞĠĢĤĦÌÍÎÏĪĮİIĲĴĶĻŁÑŃŅŇÒÓÔÕÖØŐŒƠŔŘŚŜŞ" + "ȘŠÞŢŤÙÚÛÜŪŬŮŰŲƯŴÝŶŸŹŻŽabcdefghijklmnopqrstuvwxyz" +
         "àáâãäåæāăąçćĉċčðďđèéêëēėęěəĝğġģĥħìíîïīįiıĳĵķļłñńņňòóôõöøőœơŕřßśŝşșšþţťùúûüūŭůűųưŵýŷÿźżž&");

        allowedChars_all = new List<char>
        ("1234567890- +=×÷±/|¦.,;:…¡!¿?!<>[](){}˜ˆ–—_‹›«»'‘’*§#№º%‰°•†‡√¢$£€¥©®¼½¾¹²³ª¨¯´¸" + " АӘБВГҐЃҒДЂЕЁЄЖЗЅИІЇЙЈКЌҚЛЉМНЊҢОӨПРСТЋУҰҮЎФХҺЦЧЏШЩЪЫЬЭЮЯ" + "аәбвгґѓғдђеёєжзѕиіїйјкќқлљмнњңоөпрстћуұүўфхһцчџшщъыьэюя" +
         "ABCDEFGHIJKLMNOPQRSTUVWXYZÀÁÂÃÄÅÆĀĂĄÇĆĈĊČÐĎĐÈÉÊËĒĖĘĚƏĜĞĠĢĤĦÌÍÎÏĪĮİIĲĴĶĻŁÑŃŅŇÒÓÔÕÖØŐŒƠŔŘŚŜŞ" + "ȘŠÞŢŤÙÚÛÜŪŬŮŰŲƯŴÝŶŸŹŻŽabcdefghijklmnopqrstuvwxyz" + "àáâãäåæāăąçćĉċčðďđèéêëēėęěəĝğġģĥħìíîïīįiıĳĵķļłñńņňòóôõöøőœơŕřßśŝşșšþţťùúûüūŭůűųưŵýŷÿźżž&" +  "\"\\");
    }


    public void Open() {
        // Each open starts from the default name supplied by s_SaveData.
        inputFld.text = s_SaveData.GetDefaultPlayerName();

        s_Common.isEnterNameNow = true;

        gameObject.SetActive(true);

        isAnimating = true;

        anim.Play("enterName_open");
        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_panel_open);
    }

    /// <summary>
    /// Animation event: syncs the display and caret with the prefilled name, then enables input.
    /// </summary>
    public void OpenEvent() {
        ValueChanged();
        UpdateBlinkCharPos(false);
        inputFld.MoveTextEnd(false);
        isAnimating = false;
    }

    public void Close() {
        gameObject.SetActive(false);

        s_Common.isEnterNameNow = false;
    }


    void Update() {

        //если текст не выбран, что вырежает рамку то выделяем окно ввода текста
        if (!inputFld.isFocused) {
            inputFld.ActivateInputField();
            inputFld.Select();
            StartCoroutine(MoveTextEnd_NextFrame());
        }


        if (s_Common.CheckMouseBlock(TCheckMouseBlock.EnterName) && !isAnimating) {
            bool cursorOut = false;

            if (Input.GetKey(KeyCode.Return)) {
                Apply();
            }
            else if (Input.GetButtonDown("Cancel")) {
                Close();
                return;
            }


            mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            cursorOut = !s_Button.UpdateCursor(mPos, gameObject);


            if (Input.GetButtonDown("Fire1") && cursorOut) {
                Close();
                return;
            }
        }
    }


    public void ValueChanged() {
        // The display still holds the last accepted text, which is used to undo an over-wide edit.
        string prevValue = txtEdit.text;

        int n = inputFld.text.Length;



        txtEdit.text = inputFld.text;

        txtEdit.ForceMeshUpdate();

        //max name width
        if (txtEdit.bounds.size.x > maxWidth) {
            // The edit is undone and the caret put back at the end.
            inputFld.text = prevValue;
            inputFld.MoveTextEnd(false);
        }
        else {
            if (n > 0 && inputFld.text[n - 1] == ' ') {
                UpdateBlinkCharPos(true);
            }
            else {
                UpdateBlinkCharPos(false);
            }
        }
    }


    private void UpdateBlinkCharPos(bool lastspace) {
        float space = 0;
        float width = 0;
        if (txtEdit.text.Length > 0)
            width = txtEdit.bounds.size.x;

        if (lastspace)
            space = spaceWidth;


        Vector3 vec = blinkTr.localPosition;
        // The caret sits half the text width plus 0.1 to the right; a width of 4 ending in a space
        // gives 2 + 0.1 + 0.1 = 2.2.
        blinkTr.localPosition = new Vector3(width / 2f + 0.1f + space, vec.y, vec.z);
    }


    public void Apply() {
        string pName = inputFld.text.Trim(); // Trim Конец и начало строки

        if (CheckProfileName(pName)) {
            s_SaveData.CreateNewPlayer(pName);
            // The new profile's file name becomes s_SaveData.lastProfile and is saved in
            // PlayerPrefs under "lastProfile".
            s_SaveData.lastProfile = s_Player.saveData.fileName;
            PlayerPrefs.SetString("lastProfile", s_SaveData.lastProfile);
            s_MM_WelcomePanel.instance.SetName(s_Player.saveData.playerName);
            Close();
            s_MainMenu.instance.sChoosePlayer.Close();
        }
    }


    private bool CheckProfileName(string iName) {
        if (iName == string.Empty || iName == " ") { //если список пустой или состоит из пробелов
            s_Message.Show(TMessageName.ProfileEmpty);
            return false;
        }
        else if (s_SaveData.SearchInProfileList(iName)) {
            s_Message.Show(TMessageName.ProfileName);
            return false;
        }

        return true;
    }


    private void DeleteLastSpace(ref string text) {
        int n = text.Length;
        if (n > 0 && text[n - 1] == ' ')
            text = text.Remove(n - 1);
    }



    /// <summary>
    /// Waits one frame before moving the caret to the end.
    /// </summary>
    IEnumerator MoveTextEnd_NextFrame() {
        yield return 0; // Skip one frame
        inputFld.MoveTextEnd(false);
    }
}

/*
 * Profile chooser panel. Open reloads the profile list from s_SaveData, fills names and the
 * visible text lines, resets the trackbar and plays the open animation; input is ignored until the
 * OpenEvent animation event clears isAnimating. While idle, Update clears highlights every frame
 * and, when the mouse block check allows, closes on Cancel or on a click outside the buttons, then
 * raycasts under the cursor and forwards the hit to the trackbar or to UpdateCursorOverNames. The
 * first click on a name selects it, and a second click on the same name loads that profile.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;


public class s_ChoosePlayer : MonoBehaviour {

    public static s_ChoosePlayer instance;

    /// <summary>
    /// Index in names of the top visible line; visible line i shows names[minLine + i], and
    /// chosenProfile is stored in the same index space.
    /// </summary>
    int minLine;

    public GameObject titleObj;

    public s_Button sBtn_choose, sBtn_create, sBtn_delete;

    public GameObject lightObj;
    public Transform lightTr;

    public s_VerticalTrackBar sVertTb;

    public s_Button scrollButton;

    public Animation anim;

    public TextMeshPro[] namesText;
    /// <summary>
    /// Number of name lines the rect is split into; more names than this enables the trackbar and
    /// the scroll button.
    /// </summary>
    public int count = 11;

    /// <summary>
    /// Used as world-space bounds: x and y are the minimum corner, while width and height hold the
    /// maximum x and y, not sizes.
    /// </summary>
    public Rect rect;

    public Color defaultColor;
    public Color lightedColor;
    public Color chosenColor;

    /// <summary>
    /// Height of one line band, set in Open; for example y from 0 to 5.5 with 11 lines gives 0.5.
    /// </summary>
    float dY;

    private bool isAnimating = true;

    /// <summary>
    /// -1 means no profile is selected, which also disables the choose and delete buttons.
    /// </summary>
    public int chosenProfile = -1;

    public List<string> names = new List<string>();

    private Vector3 mPos = new Vector3();


    void Start() {
        instance = this;

        Initialize();
        Open();
    }


    void Initialize() {
        s_TextData.AssignText(titleObj, s_TextData.choosePlayer_title);

        sBtn_choose.AssignTextData(s_TextData.choosePlayer_buttonChoose);
        sBtn_create.AssignTextData(s_TextData.choosePlayer_buttonCreate);
        sBtn_delete.AssignTextData(s_TextData.choosePlayer_buttonDelete);
    }


    void Update() {

        bool cursorOut = false;

        if (!isAnimating) {
            // The highlight is rebuilt each frame by UpdateCursorOverNames, so the light vanishes
            // as soon as the cursor leaves the names.
            ResetAllHilightedLines();

            if (s_Common.CheckMouseBlock(TCheckMouseBlock.ChooseProfile)) {
                if (Input.GetButtonDown("Cancel")) {
                    Close();
                    return;
                }

                mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                cursorOut = !s_Button.UpdateCursor(mPos, gameObject);


                if (Input.GetButtonDown("Fire1") && cursorOut) {
                    Close();
                    return;
                }


                RaycastHit2D[] hits = Physics2D.RaycastAll(mPos, Vector2.zero);
                foreach (RaycastHit2D hit in hits) {
                    Transform tr = hit.transform;
                    if (tr != null) {
                        // Trackbar hits are forwarded only when the names do not all fit in the
                        // visible lines.
                        if (tr.CompareTag("Trackbar") && names.Count > count) {
                            hit.collider.GetComponent<s_VerticalTrackBar>().UpdateMouse(hit.point);
                            continue;
                        }
                        else if (tr.CompareTag("ChoosePlayer")) {
                            tr.GetComponent<s_ChoosePlayer>().UpdateCursorOverNames(hit.point);
                            continue;
                        }
                    }
                }
            }
        }
    }

    public void Open() {
        s_SaveData.LoadProfilesList();
        GenerateProfilesList();
        // The list was just rebuilt, so any old index could now point at a different profile.
        chosenProfile = -1;

        s_Common.isChooseProfileNow = true;

        lightObj.SetActive(false);

        gameObject.SetActive(true);

        UpdateButtons();

        ResetAllHilightedLines();

        sVertTb.Init();

        dY = (rect.height - rect.y) / count;

        anim.Play("choosePlayer_open");
        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_panel_open);

        // Cleared by OpenEvent when the open animation fires it, which enables input in Update.
        isAnimating = true;

    }


    public void Close() {
        // With no profiles the panel refuses to close and shows the NoProfiles message instead.
        if (s_SaveData.profiles.Count > 0) {
            anim.Play("choosePlayer_close");
            isAnimating = true;
        }
        else {
            s_Message.Show(TMessageName.NoProfiles);
        }
    }

    private void OpenEvent() {
        isAnimating = false;
    }


    //called from animations
    public void CloseEvent() {
        isAnimating = false;
        gameObject.SetActive(false);

        s_Common.isChooseProfileNow = false;
    }

    public void UpdateCursorOverNames(Vector3 iHitPoint) {
        if (s_Common.CheckMouseBlock(TCheckMouseBlock.ChooseProfile)) {
            mPos = iHitPoint;
            if (mPos.x >= rect.x && mPos.x <= rect.width && mPos.y >= rect.y && mPos.y <= rect.height)
                for (int i = 0; i < count; i++) {
                    if (mPos.y >= (rect.y + dY * i) && mPos.y < (rect.y + dY * (i + 1))) {
                        int line = count - 1 - i;

                        if (namesText[line].IsActive()) {

                            HilightLine(line, rect.y + dY * (i + 0.5f));

                            if (Input.GetButtonDown("Fire1")) {

                                // The first click on a line only selects it; clicking the already
                                // chosen line loads that profile.
                                if (chosenProfile == minLine + line) {
                                    ChooseCurrent();
                                    Close();
                                }
                                else
                                    chosenProfile = minLine + line;

                                UpdateButtons();
                            }


                            break;
                        }
                    }
                }
        }
    }


    public void HilightLine(int line, float lightY) {
        if (namesText[line].IsActive()) {
            lightTr.position = new Vector3(lightTr.position.x, namesText[line].transform.position.y, namesText[line].transform.position.z);
            lightObj.SetActive(true);

            // The chosen line keeps chosenColor instead of the hover color.
            if (chosenProfile != minLine + line)
                namesText[line].color = lightedColor;
        }
    }

    public void ResetAllHilightedLines() {
        if (gameObject.activeSelf) {
            for (int i = 0; i < count; i++)
                if (namesText[i].IsActive()) {
                    namesText[i].color = defaultColor;
                    namesText[i].fontSize = 12;
                    lightObj.SetActive(false);
                    // The chosen line is drawn one point larger and in chosenColor.
                    if (chosenProfile == minLine + i) {
                        namesText[i].fontSize = 13;
                        namesText[i].color = chosenColor;
                    }
                }
        }

    }

    /// <summary>
    /// Hides every text line, then fills the first min(namesText.Length, names.Count) from names
    /// starting at ind; with 15 names, 11 lines and ind 4, names 4 to 14 are shown.
    /// </summary>
    public void UpdatePageLines(int ind) {
        minLine = ind;
        int max = namesText.Length;
        for (int i = 0; i < max; i++) {
            namesText[i].gameObject.SetActive(false);
        }

        if (names.Count < max)
            max = names.Count;

        for (int i = 0; i < max; i++) {
            namesText[i].text = names[ind + i];
            namesText[i].gameObject.SetActive(true);
        }
    }

    public int GetMinLine() {
        return minLine;
    }


    /// <summary>
    /// names follows the order of s_SaveData.profiles, so a names index is also a profiles index
    /// for loading and deleting.
    /// </summary>
    public void GenerateProfilesList() {
        names.Clear();
        int max = s_SaveData.profiles.Count;
        for (int i = 0; i < max; i++) {
            names.Add(s_SaveData.profiles[i].name);
        }

        UpdatePageLines(0);
    }



    void UpdateButtons() {
        sBtn_choose.Disabled = (chosenProfile == -1);
        sBtn_delete.Disabled = (chosenProfile == -1);

        scrollButton.Disabled = (names.Count <= count);
    }

    public void ChooseCurrent() {
        if (chosenProfile >= 0) {
            // The chosen profile's file name is kept in s_SaveData.lastProfile and in PlayerPrefs
            // under "lastProfile".
            s_Player.saveData = s_SaveData.LoadProfileData(chosenProfile);
            s_SaveData.lastProfile = s_Player.saveData.fileName;
            PlayerPrefs.SetString("lastProfile", s_SaveData.lastProfile);
            s_MM_WelcomePanel.instance.SetName(s_Player.saveData.playerName);

            Close();
        }
    }

    public void DoDeleteCurrent() {
        if (chosenProfile >= 0) {

            // After deletion the list is reloaded and the selection dropped, since later profiles
            // shift down one index.
            s_SaveData.DeleteFile(s_SaveData.profiles[chosenProfile].file);
            s_SaveData.LoadProfilesList();
            GenerateProfilesList();

            chosenProfile = -1;

            sVertTb.Init();
            UpdateButtons();
        }
    }


    public void CreateNew() {
        if (s_SaveData.CanCreateOneMoreProfile())
            s_MainMenu.instance.sEnterName.Open();
        else
            s_Message.Show(TMessageName.ProfilesCount);
    }

    public void DeleteCurrent() {
        if (chosenProfile >= 0) {
            // Only the DeleteProfile message is shown here; removal of the file happens in
            // DoDeleteCurrent.
            s_Message.Show(TMessageName.DeleteProfile);
        }
    }
}

/*
 * Credits panel that scrolls generated text lines upward. Open either shows the final message and
 * the closed animation when s_Player.exitToCredits is set, keeping Update idle, or builds the text
 * objects once from s_TextData.credits and plays the open animation. Update moves the sTr
 * container up at speed units per second, wraps it back to startY after it passes the list height
 * plus 10, and fades each line as it leaves the band between minY and maxY. Once OnShowEvent
 * clears isAnimating, Cancel closes the panel and returns to the main menu.
 */
using UnityEngine;
using System.Collections.Generic;


using TMPro;

public class s_Credits : MonoBehaviour {
    public static s_Credits instance = null;

    public float speed = 1f;

    public float leadingBlock;

    public float leadingName = 0.5f;
    public float leadingTitle = 0.6f;

    public float startY;
    public float minY;
    public float maxY;

    private bool isAnimating = true;

    private Vector3 mPos = new Vector3();

    private List<Transform> trList = new List<Transform>();
    private List<TextMeshPro> txtList = new List<TextMeshPro>();

    /// <summary>
    /// Count of generated lines; trList and txtList hold that many matching entries.
    /// </summary>
    private int strCount;

    /// <summary>
    /// Running total of vertical spacing during generation; once finished it is the list height
    /// that Update uses for the wrap point.
    /// </summary>
    private float offSet;

    public Transform sTr;
    public GameObject pTitle;
    public GameObject pName;

    public Animation anim;

    public GameObject fadeInObj;

    public s_Button buttonClose;


    /// <summary>
    /// Text objects are built only once; later opens reuse them with the scroll position reset.
    /// </summary>
    bool isGenerated;
    bool finalMessageNow;


    public void Open() {
        instance = this;

        s_Common.isCreditsNow = true;

        isAnimating = true;

        gameObject.SetActive(true);

        s_MainMenu.instance.panelObj.SetActive(false);

        fadeInObj.SetActive(s_Player.exitToCredits);


        if (s_Player.exitToCredits) {
            // With this set Update returns at once, so neither scrolling nor Cancel handling runs.
            finalMessageNow = true;
            s_Message.Show(TMessageName.Final_0);

            anim.Play("credits_closed");
        }
        else {
            finalMessageNow = false;
            sTr.localPosition = new Vector3(0f, 0f, 0f);
            GenerateCredits();
            buttonClose.AssignTextData(s_TextData.credits_buttonClose);

            anim.Play("credits_open");
        }
    }

    public void Close() {
        s_Common.isCreditsNow = false;
        gameObject.SetActive(false);

        s_MainMenu.instance.Open(false);
    }

    private void GenerateCredits() {
        if (!isGenerated) {
            strCount = 0;
            int max = s_TextData.credits.Count;
            for (int i = 0; i < max; i++) {
                GameObject go = Instantiate(pTitle);
                go.name = "title";
                Transform tr = go.transform;
                tr.parent = sTr;

                TextMeshPro tm = go.GetComponent<TextMeshPro>();
                tm.text = s_TextData.credits[i].title;
                tm.ForceMeshUpdate();

                // Each title gets leadingName plus leadingTitle above it and each name
                // leadingName; with defaults and leadingBlock 0 the first title sits at startY -
                // 1.1 and its first name at startY - 1.6.
                offSet += leadingName + leadingTitle;
                tr.localPosition = new Vector3(0f, startY - offSet, 0f);

                trList.Add(tr);
                txtList.Add(tm);

                strCount++;

                List<string> names = s_TextData.credits[i].names;
                int maxN = names.Count;
                for (int n = 0; n < maxN; n++) {
                    GameObject go2 = Instantiate(pName);
                    go2.name = "name";
                    Transform tr2 = go2.transform;
                    tr2.parent = sTr;

                    TextMeshPro tm2 = go2.GetComponent<TextMeshPro>();
                    tm2.text = names[n];
                    tm2.ForceMeshUpdate();
                    offSet += leadingName;
                    tr2.localPosition = new Vector3(0f, startY - offSet, 0f);

                    trList.Add(tr2);
                    txtList.Add(tm2);

                    strCount++;
                }

                // Extra gap after each title and name group.
                offSet += leadingBlock;
            }

            isGenerated = true;
        }
    }


    private void Update() {
        if (finalMessageNow)
            return;

        if (enabled) {
            sTr.localPosition = sTr.localPosition + new Vector3(0f, speed * Time.deltaTime, 0f);
            // Wraps once the container has risen 10 units past the list height, so the last line
            // has left view before the list restarts.
            if (sTr.localPosition.y > offSet + 10f) {
                sTr.localPosition = new Vector3(0f, startY, 0f);
            }


            float alpha = 0f;

            for (int i = 0; i < strCount; i++) {
                if (trList[i].position.y < minY) {
                    // Lines fade linearly over one world unit past the band edge: 0.25 below minY
                    // gives alpha 0.75, and one unit or more gives 0.
                    float progress = (minY - trList[i].position.y);
                    if (progress > 1f) progress = 1f; else if (progress < 0f) progress = 0f;
                    alpha = 1f - progress;
                    txtList[i].color = new Color(txtList[i].color.r, txtList[i].color.g, txtList[i].color.b, alpha);
                }
                else if (trList[i].position.y > maxY) {
                    float progress = (trList[i].position.y - maxY);
                    if (progress > 1f) progress = 1f; else if (progress < 0f) progress = 0f;
                    alpha = 1f - progress;
                    txtList[i].color = new Color(txtList[i].color.r, txtList[i].color.g, txtList[i].color.b, alpha);
                }
                else {
                    // Lines within the band are set back to full alpha after a wrap.
                    txtList[i].color = new Color(txtList[i].color.r, txtList[i].color.g, txtList[i].color.b, 1f);
                }
            }
        }

        bool cursorOut = false;

        if (!isAnimating && s_Common.CheckMouseBlock(TCheckMouseBlock.Credits)) {
            if (Input.GetButtonDown("Cancel")) {
                Close();
                return;
            }


            mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            cursorOut = !s_Button.UpdateCursor(mPos, gameObject);
        }
    }


    public void OnShowEvent() {
        isAnimating = false;
    }

    public void OnHideEvent() {
    }
}

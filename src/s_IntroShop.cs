/*
 * Moves the intro to stage 6 if an intro instance exists, then shows the click-to-continue box.
 */
using UnityEngine;

public class s_IntroShop : MonoBehaviour {

    public GameObject continueClickObj; // 클릭 인식 빨간 상자.
    private void Dialog_2()
    {
        if (s_Intro.instance != null)
        {
            s_Intro.instance.animStage = 6;
        }
        continueClickObj.SetActive(true);
    }
}

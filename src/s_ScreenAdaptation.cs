/*
 * Chooses the black bars and the orthographic camera size once at start from the screen's
 * height-to-width ratio, with 0.5625 (16:9) as the reference.
 */
using UnityEngine;

public class s_ScreenAdaptation : MonoBehaviour {

    public GameObject verticalRect; // 상 하 검은색 그림.
    public GameObject horizontalRect; // 좌 우 검은색 그림.
    private void Start()
    {
        int tempWidth = Screen.width;
        int tempHeight = Screen.height;
        float tempRatio = (float)tempHeight / (float)tempWidth; // 높이/너비.
        if (tempRatio == 0.5625f) // 16:9.
        {
            verticalRect.SetActive(false);
            horizontalRect.SetActive(false);
            Camera.main.orthographicSize = 5.4f;
        }
        else if (tempRatio <= 0.5625f)
        {
            // Wider than 16:9: the side bars show and the view height is kept.
            verticalRect.SetActive(false);
            horizontalRect.SetActive(true);
            Camera.main.orthographicSize = 5.4f;
        }
        else
        {
            verticalRect.SetActive(true);
            horizontalRect.SetActive(false);
            // Taller than 16:9: the half-height scales with the ratio so the half-width stays 9.6,
            // e.g. 4:3 gives 0.75 × 9.6 = 7.2.
            Camera.main.orthographicSize = tempRatio * 9.6f; // tempRatio가 0.55일 경우 - 5.28f
        }
    }
    
}

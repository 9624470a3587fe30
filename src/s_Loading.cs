/*
 * Switches scenes through an intermediate Loading scene. The static ChangeScene fades the music,
 * clears flags, stores the target in newScene and loads Loading synchronously. In that scene the
 * instance picks a logo, and FinishFadeIn starts the asynchronous load of the stored scene.
 * Meanwhile Update shows a fading percentage.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

//script for loading new scene
public class s_Loading : MonoBehaviour
{
    /// <summary>
    /// Static, so the target survives the switch into the Loading scene. Game is the target if none
    /// was set.
    /// </summary>
    public static string newScene = "Game";
    public GameObject enLogo;
    public GameObject ruLogo;
    public GameObject deLogo;
    public TextMeshPro loadingTxt;
    public TextMeshPro progressTxt;

    private int alphaStage = 0;
    private float progressAlpha = 0.0f;

    private AsyncOperation loadStatus;

    //change scene without any fade
    public static void ChangeScene(string iNewScene)
    {
        s_MusicAndAmbience ma = s_MusicAndAmbience.instance;
        if (ma != null)
        {
            ma.FadeOut();
        }

        s_Common.ClearFlags();
		s_Common.isLoadingScreen = true;
        newScene = iNewScene;
        SceneManager.LoadScene("Loading");
    }

    // Use this for initialization
    void Start()
    {
        ChooseLogotipLanguage();

        progressAlpha = 0;
        loadingTxt.text = s_TextData.loading;

        alphaStage = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (loadStatus != null)
        {
            switch (alphaStage)
            {
                // Stage 1 is a pause: progressAlpha climbs 0.7 per second for about 1.43 s without
                // touching the text. It then resets to 0 for stage 2.
                case 1:
                    if (progressAlpha < 1.0f)
                    {
                        progressAlpha += Time.deltaTime * 0.7f;
                        if (progressAlpha > 1.0f)
                        {
                            progressAlpha = 0;
                            alphaStage = 2;
                        }
                    }
                    break;

                case 2:
                    // Stage 2 fades the text in over about 2 s.
                    if (progressAlpha < 1.0f)
                    {
                        progressAlpha += Time.deltaTime * 0.5f;
                        if (progressAlpha > 1.0f)
                        {
                            progressAlpha = 1;
                        }
                    }

                    // Adds 11 and clamps to 0..100. For example, progress 0.5 gives 61, and at
                    // full fade the alpha is (55 + 91.5) / 255, about 0.57. At 100 percent the
                    // alpha reaches about 0.80.
                    int percent = (int)(loadStatus.progress * 100 + 11);
                    if (percent < 0)
                    {
                        percent = 0;
                    }
                    if (percent > 100)
                    {
                        percent = 100;
                    }
                    Color c = progressTxt.color;
                    float alpha = (progressAlpha * (55 + percent * 1.5f)) / 255;
                    progressTxt.text = string.Format("{0}%", percent);
                    progressTxt.color = new Color(c.r, c.g, c.b, alpha);
                    progressTxt.ForceMeshUpdate();

                    break;
            }
        }
    }

    void ChooseLogotipLanguage()
    {
        // With no debug language, Russian systems get the Russian logo and other systems the
        // English one. A debug value of ru or de forces that logo; any other value shows English.
        if (s_Common.debugLanguage == string.Empty)
        {
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                enLogo.SetActive(false);
                ruLogo.SetActive(true);
            }
            else
            {
                enLogo.SetActive(true);
                ruLogo.SetActive(false);
            }    
        }
        else if (s_Common.debugLanguage == "ru")
        {
            enLogo.SetActive(false);
            ruLogo.SetActive(true);
            deLogo.SetActive(false);
        }
        else if (s_Common.debugLanguage == "de")
        {
            enLogo.SetActive(false);
            ruLogo.SetActive(false);
            deLogo.SetActive(true);
        }
        else
        {
            enLogo.SetActive(true);
            ruLogo.SetActive(false);
            deLogo.SetActive(false);
        }
    }

    //loading a new scene
    public void FinishFadeIn()
    {
        StartCoroutine(Load(newScene));
        // The flag is cleared as soon as loading starts, not when it ends.
        s_Common.isLoadingScreen = false;
    }

    //loading
    IEnumerator Load(string scene)
    {
        // Unity activates the new scene when the load completes, which replaces the Loading scene.
        loadStatus = SceneManager.LoadSceneAsync(scene);
        yield return loadStatus;
    }
}

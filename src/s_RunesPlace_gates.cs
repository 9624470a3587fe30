/*
 * Plays the open and close clips of the runes place gates. Its private handlers hide the gates,
 * turn on the effect object, or hide the whole place through the s_RunesPlace singleton.
 */
using UnityEngine;

public class s_RunesPlace_gates : MonoBehaviour
{

    public Animator anim;
    public GameObject fxObj;


    // Start is called before the first frame update
    void Start()
    {
        fxObj.SetActive(false);
    }

    public void Open()
    {
        gameObject.SetActive(true);
        anim.Play("runes_place_open");
    }

    public void Close()
    {
        // Activated first so the Animator can play even after the gates have hidden themselves.
        gameObject.SetActive(true);
        anim.Play("runes_place_close");
    }

    void OnFinishOpening()
    {
        gameObject.SetActive(false);
    }

    void StartFx()
    {
        fxObj.SetActive(true);
    }

    void OnFinishClosing()
    {
        s_RunesPlace.instance.placeObj.SetActive(false);
    }

}

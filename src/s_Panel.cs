/*
 * Handles the in-game panel buttons. Each handler looks up a singleton (pause menu, shuffle or
 * popup) and forwards the call, doing nothing when that singleton is absent.
 */
using UnityEngine;

public class s_Panel : MonoBehaviour
{
    public static s_Panel instance;
    public s_Button buttonPause;
    public s_Button buttonShuffle;
    public s_Button buttonTasks;

    // Use this for initialization
    void Start()
    {
		instance = this;
	}

	public void Pause()
    {
		//открыть окно IGM
		s_IGM currentIGM = s_IGM.instance;
		if (currentIGM != null)
			currentIGM.Open();
    }

    public void Shuffle()
    {
        s_Shuffle currentShuffle = s_Shuffle.instance;
        if (currentShuffle != null)
        {
            currentShuffle.DoShuffle();
        }
    }

    public void Tasks()
    {
        s_Popup currentPopup = s_Popup.instance;
        if (currentPopup != null)
        {
            currentPopup.Open();
        }
    }
}

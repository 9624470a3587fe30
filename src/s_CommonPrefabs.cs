/*
 * Holds shared prefab references behind a static instance that is set in Start, and finds a
 * default button by its template number.
 */
using UnityEngine;

public class s_CommonPrefabs : MonoBehaviour
{
	public static s_CommonPrefabs instance;

	public s_Button[] pButtonsDefault;
	public TMessages messages;
	public s_Tutorial pHintTutorial;
	public GameObject pLevelComplete;
	public GameObject pNewAward;

	private void Start()
    {
		instance = this;
	}

	/// <summary>
	/// Scans every entry, so the last non-null match wins; returns null when nothing matches.
	/// </summary>
	public s_Button GetTemplateButton(int iTemplate)
    {
		s_Button result = null;
		for(int i = 0, iCount = pButtonsDefault.Length; i < iCount; i++)
        {
			if(pButtonsDefault[i] != null && pButtonsDefault[i].Template == iTemplate)
            {
				result = pButtonsDefault[i];
            }
        }
		return result;
    }
}

/*
 * Holds a static reference to itself and fills a text object with the localized welcome message
 * formatted around a player's name, which other scripts pass in through SetName.
 */
using UnityEngine;
using TMPro;

public class s_MM_WelcomePanel : MonoBehaviour
{
	public static s_MM_WelcomePanel instance;

	public Rigidbody2D rb;
	public float speed = 0.35f;
	public float range = 0.2f;
	public GameObject txt_0;
	public GameObject txt_1;

	private float timeCounter;
	private Vector2 startPos;

	[HideInInspector]
	public bool doAnimate;

	void Start()
	{
		instance = this;
		startPos = rb.position;
	}

	void Update()
	{
	}

	public void SetName(string iName)
	{
		txt_0.GetComponent<TextMeshPro>().text = iName;
		string formatedMessage = string.Format(s_TextData.mm_welcomeMessage_0.text, iName);
		s_TextData.AssignText(txt_0, s_TextData.mm_welcomeMessage_0, formatedMessage);
	}
}

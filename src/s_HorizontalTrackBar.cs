/*
 * Implements a volume slider: the knob's local x inside dragRange maps linearly to a music or sfx
 * volume from 0 to 1. s_Options calls UpdateMouse only while the cursor is over the bar's
 * collider. A press claims the shared static draged_object, later calls move the knob, and the
 * Update of any bar releases it on mouse up.
 */
using UnityEngine;

public class s_HorizontalTrackBar : MonoBehaviour
{
	//максимальное смещение движка - это вся длина минус половина ширины движка
	public TRange dragRange = new TRange(-1.48f, 2.14f);
	private float dragLength;//длина, которую можно пройти движку

	//выбран ли один из движков
	public static int draged_object = -1;
    /// <summary>
    /// 0 selects music and 1 selects sfx. Other values leave both the knob and the volumes
    /// untouched.
    /// </summary>
    public int dragIndex = 0;
	public GameObject drag;
	public s_Options sOptions;

	private Transform trDrag;

	//Use this for initialization
    void Start()
    {
		Init();
    }

	public void Init()
	{
		trDrag = drag.transform;

		// Example with the default range: the length is 3.62, so a music value of 0.5 places the
		// knob at -1.48 + 1.81 = 0.33.
		dragLength = dragRange.Max - dragRange.Min;
		
		switch (dragIndex)
		{
			case 0: //music
			{
				float newX = dragRange.Min + s_SaveData.music * dragLength;
				trDrag.localPosition = new Vector3(newX, trDrag.localPosition.y, trDrag.localPosition.z);
				
				break;
			}
			case 1: //sfx
			{
				float newX = dragRange.Min + s_SaveData.sfx * dragLength;
				trDrag.localPosition = new Vector3(newX, trDrag.localPosition.y, trDrag.localPosition.z);

				break;
			}
		}

		// Reads the value back from the knob position and refreshes the audio volume.
		UpdateDrag();
	}

	public void UpdateMouse(Vector3 pos)
    {
        if (Input.GetMouseButtonDown((int)TMouseButtons.Left))
        {
            draged_object = dragIndex;
			trDrag.localScale = new Vector3(0.9f, 0.9f, 1.0f);

			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_button_click);
        }
        else if (draged_object == dragIndex)
        {
            UpdatePos(pos);
        }
    }

	void Update()
    {
		if(Input.GetMouseButtonUp((int)TMouseButtons.Left))
		{
			trDrag.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            draged_object = -1;
        }
    }

    /// <summary>
    /// Moves the knob to the cursor's world x, then clamps its local x to dragRange. UpdateDrag
    /// then inverts the mapping: x 0.33 gives (0.33 + 1.48) / 3.62 = 0.5.
    /// </summary>
    void UpdatePos(Vector3 pos)
    {
		trDrag.position = new Vector3(pos.x, trDrag.position.y, trDrag.position.z);

		Vector3 p = trDrag.localPosition;
		if(p.x < dragRange.Min)
		{
			trDrag.localPosition = new Vector3(dragRange.Min, trDrag.localPosition.y, trDrag.localPosition.z);
		}
		else if(p.x > dragRange.Max)
		{
			trDrag.localPosition = new Vector3(dragRange.Max, trDrag.localPosition.y, trDrag.localPosition.z);
		}

		UpdateDrag();
	}

	void UpdateDrag()
	{
		switch (dragIndex)
		{
			case 0: //music
			{
                s_SaveData.music = (trDrag.localPosition.x - dragRange.Min) / dragLength;
                s_Audio.instance.UpdateVolume();
				break;
			}
			case 1: //sfx
			{
				s_SaveData.sfx = (trDrag.localPosition.x - dragRange.Min) / dragLength;
				s_Audio.instance.UpdateVolume();

				break;
			}
		}
	}
}

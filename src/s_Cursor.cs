using UnityEngine;

public class s_Cursor : MonoBehaviour
{
	public static s_Cursor instance;

	public Transform tr;
	[SerializeField]
	private Texture2D yourCursor;

	private Vector2 mPos = new Vector2();

	private int cursorSizeX = 32;
	private int cursorSizeY = 32;

	// Start is called before the first frame update
	void Start()
	{
		instance = this;
		// If the custom cursor is off, the object deactivates itself here and Update never runs.
		SetVisible(s_SaveData.cursor);
	}

	public void UpdatePosition(Vector3 iPos)
	{
		tr.position = iPos;
	}

	public void SetVisible(bool value)
	{
		gameObject.SetActive(value);
	}

	// Update is called once per frame
	void Update()
	{	
		// The Vector2 cast drops the depth, so the cursor is placed at z = 0.
		mPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
		UpdatePosition(mPos);
	}

	private void OnGUI()
	{
	}
}

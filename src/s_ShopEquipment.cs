using UnityEngine;

/// <summary>
/// An equipment piece on the shop character. Its light flares when an upgrade impulse lands on it
/// and fades out.
/// </summary>
public class s_ShopEquipment : MonoBehaviour
{
	public Transform impulseTarget;

	public GameObject lightObj;
	public SpriteRenderer lightRend;

	private float lightLevel;

	public void ShowLight()
	{
		lightLevel = 1f;
		lightObj.SetActive(true);
	}

	public void HideLight()
	{
		lightLevel = 0f;
		lightObj.SetActive(false);
	}

	void Update()
	{
		if (lightObj.activeSelf)
		{
			// Fades out in one second.
			lightLevel -= Time.deltaTime;
			if (lightLevel <= 0f)
			{
				HideLight();
			}
			Color c = lightRend.color;
			lightRend.color = new Color(c.r, c.g, c.b, lightLevel);
		}
	}
}

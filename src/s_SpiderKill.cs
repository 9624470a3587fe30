using UnityEngine;

/// <summary>
/// Death animation of a spider: a copy of the spider shrinks and fades, holding the board's drops
/// until it is gone.
/// </summary>
public class s_SpiderKill : s_Object
{
	int animStage;
	float timeCounter;
	float speed = 2f;

	public void StartKillAnimation()
	{
		shadowObj.SetActive(false);

		// Balanced in Update when the animation ends.
		s_Level.instance.killedObjectsCount++;
		animStage = 1;
	}

	void Update()
	{
		switch (animStage)
		{
			case 1:

				timeCounter += Time.deltaTime * speed;

				if (timeCounter >= 1)
				{
					timeCounter = 1;
					animStage = 2;

					s_Level.instance.killedObjectsCount--;
					s_Level.instance.CheckForDropObjects();

					Destroy(gameObject);
				}

				// Over 0.5 s the spider shrinks to half its size and fades out.
				float tScale = 1 - timeCounter * 0.5f;
				transform.localScale = new Vector3(tScale, tScale, 1);
				sprRend.color = new Color(1, 1, 1, 1 - timeCounter);

			break;
		}
	}
}

using UnityEngine;

/// <summary>
/// Pooled copy that falls into a cell. The cell waits for it; on landing the cell takes its look
/// and bounces. When the last falling piece lands, new matches are killed (a cascade).
/// </summary>
public class s_DropObject : s_Object
{
	s_LevelObject target;
	float fallSpeed;
	float acceleration = 40f;

	/// <summary>
	/// Starts from where iObj stands.
	/// </summary>
	public override void AssignObject(s_Object iObj)
	{
		tr = transform;
		base.AssignObject(iObj);
		tr.position = iObj.transform.position;
	}

	public void StartDrop(s_LevelObject iTarget)
	{
		target = iTarget;
		target.waitForDropOrSwap = true;
		fallSpeed = 0f;
		gameObject.SetActive(true);
		s_Level.instance.dropedObjectsCount++;
	}

	void Update()
	{
		fallSpeed += Time.deltaTime * acceleration;
		float y = tr.localPosition.y - Time.deltaTime * fallSpeed;
		if (y > target.startLocalPos.y)
		{
			tr.localPosition = new Vector3(tr.localPosition.x, y, tr.localPosition.z);
			return;
		}

		// landed
		target.AssignObject(this);
		target.waitForDropOrSwap = false;
		target.gameObject.SetActive(true);
		target.ResetBounce();
		target.Bounce();
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_object_drop);
		gameObject.SetActive(false);

		s_Level level = s_Level.instance;
		level.dropedObjectsCount--;
		if (level.dropedObjectsCount <= 0)
		{
			s_Algorithms.instance.MatchObjects();
			level.CheckBottomSpiders();
			s_Tutorial.CheckForTutorialAction(TTutorialAction.DropObjects);
			// gaps left by kills that ended while pieces were falling
			level.CheckForDropObjects();
		}
	}
}

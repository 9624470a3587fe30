using UnityEngine;

/// <summary>
/// Pooled copy that animates one side of a swap. Both copies move at once; the one given a partner
/// ends the swap when they arrive: each cell takes the look that came to it, and a swap that made
/// no match goes back.
/// </summary>
public class s_SwapObject : s_Object
{
	s_LevelObject target;
	s_SwapObject partner;
	bool backSwap;
	Vector3 startPos;
	float timeCounter;
	float speed = 4f;

	/// <summary>
	/// Starts from where iObj stands.
	/// </summary>
	public override void AssignObject(s_Object iObj)
	{
		tr = transform;
		base.AssignObject(iObj);
		tr.position = iObj.transform.position;
	}

	public void StartSwap(s_LevelObject iTarget, bool iBackSwap)
	{
		StartSwap(iTarget, null, iBackSwap);
	}

	public void StartSwap(s_LevelObject iTarget, s_SwapObject iPartner, bool iBackSwap)
	{
		target = iTarget;
		partner = iPartner;
		backSwap = iBackSwap;
		startPos = tr.localPosition;
		timeCounter = 0f;
		target.waitForDropOrSwap = true;
		gameObject.SetActive(true);
		s_Level.instance.swapedObjectsCount++;
		if (partner != null)
		{
			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_swap);
		}
	}

	void Update()
	{
		timeCounter += Time.deltaTime * speed;
		if (timeCounter >= 1f)
		{
			timeCounter = 1f;
		}
		tr.localPosition = Vector3.Lerp(startPos, (Vector3)target.startLocalPos, timeCounter);
		if (timeCounter >= 1f && partner != null && partner.timeCounter >= 1f)
		{
			FinishSwap();
		}
	}

	void FinishSwap()
	{
		s_LevelObject other = partner.target;
		Arrive(this);
		Arrive(partner);
		if (!backSwap && !s_Algorithms.instance.MatchSwap(target, other))
		{
			s_Level.instance.SwapObjects(target, other, true);
		}
		// gaps left by kills that ended during the swap
		s_Level.instance.CheckForDropObjects();
	}

	static void Arrive(s_SwapObject iSwap)
	{
		s_LevelObject cell = iSwap.target;
		cell.AssignObject(iSwap);
		cell.waitForDropOrSwap = false;
		cell.gameObject.SetActive(true);
		cell.ResetBounce();
		iSwap.gameObject.SetActive(false);
		s_Level.instance.swapedObjectsCount--;
	}
}

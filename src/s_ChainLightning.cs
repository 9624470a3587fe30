/*
 * Draws one link of a chain lightning between two cells of the same colour and starts the next
 * link from its end. StartLightning picks a random matching cell in the nearest ring around the
 * start. It kills that cell's object at once, stretches and rotates the bolt between the two
 * cells, and plays effects. With no target it destroys itself. Update moves fxTr along the bolt,
 * then spawns the next link while the incremented index stays below count. It then plays the
 * fade-out, and KillEvent destroys the object.
 */
using UnityEngine;

using System.Collections.Generic;
using F = s_Func;

public class s_ChainLightning : MonoBehaviour {

    float speed;

	TPoint A;
	TPoint B;

    Vector2 vA;
    Vector2 vB;

	int color;

	public Transform tr;
	public Transform fxTr;

	int index;
    int soundIndex;

	int count;

	float timeCounter;

	public Animator anim;

    List<TPoint> prohibitionList;

    s_Level sLev = s_Level.instance;

    public float startSpeed = 1f;
    public float speedUp = 1f;

	bool isKilled;

	public void StartLightning(TPoint iPos, int iColor, int iIndex, int iSoundIndex, List<TPoint> iProhibitionList)
	{
        // Each link builds its own copy of the list before passing it on.
        prohibitionList = new List<TPoint>();

        int prohibitionListLength = iProhibitionList.Count;

        for(int i=0; i<prohibitionListLength; i++)
        {
            prohibitionList.Add(iProhibitionList[i]);
        }

		color = iColor;

		A = iPos;

		B = GetNearestObject(A, color);

		if(B.X != -1)
		{
            GameObject tgt = sLev.Level[B.X, B.Y].gameObject;
			
			tr = transform;

			count = s_Player.GetUpgradeValue(8);

			index = iIndex;
            // Example: with startSpeed 1 and speedUp 1, link index 2 travels at speed 3 and covers
            // the bolt in a third of a second.
            speed = startSpeed + (index * speedUp);

			timeCounter = 0;

            vA = sLev.Level[A.X, A.Y].tr.position;
            vB = sLev.Level[B.X, B.Y].tr.position;

			tr.position = vA;

			float lineDistance = Vector2.Distance(tr.position, tgt.transform.position);

			// Length is 0.45 scale units per world unit of distance. Width varies randomly between
			// 1 and 1.35.
			tr.localScale = new Vector2(Random.Range(1f, 1.35f), lineDistance * 0.45f);

		    Vector2 dir = tr.position - tgt.transform.position;
            dir.Normalize();

			// dir points from the target back to the start. Rotating by angle minus 90 lines the
			// sprite's local y axis up with it.
			float angle = (Mathf.Atan2(dir.y, dir.x) * 180f / Mathf.PI);

            tr.rotation = Quaternion.Euler(tr.rotation.eulerAngles.x, tr.rotation.eulerAngles.y, angle-90f);

            sLev.Level[B.X, B.Y].Kill(false, false);

            gameObject.SetActive(true);

            s_Game.instance.shake.DoShake(1f, 30f, 1.5f, 100f, 1.5f);
            s_Camera_Displacement.instance.CreateDisplacementFx(tr.position, "camera_displacement_chainLightning", TDisplacementKind.RandomRotation, 0);

            // Random.Range with ints excludes the upper bound, so soundIndex grows by 1 or 2. The
            // clip index modulo 3 therefore always differs from the previous link's.
            soundIndex = iSoundIndex + Random.Range(1, 3);

            int clipIndex = soundIndex % 3;
            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_lightning_target, s_Audio.instance.clips.clip_lightning_target[clipIndex]);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Scans square rings of radius 1 to 9 around iPos, one side per direction. It returns a random
	/// matching cell from the first ring that has any, or (-1, -1) when none of the nine rings
	/// does.
	/// </summary>
	TPoint GetNearestObject(TPoint iPos, int iColor)
	{
		TPoint result = new TPoint(0, 0);
		
		List<TPoint> objectsList = new List<TPoint>();
		
		result = F.Point(-1, -1);

		for(int i=1; i<10; i++)
		{
			bool found = false;

			for(int j=-i; j<=i; j++)
			{
				//Up
				if(checkCoord(iPos.X+j, iPos.Y-i))
				{
					found = true;
					objectsList.Add(F.Point(iPos.X+j, iPos.Y-i));
				}

				//Right
				if(checkCoord(iPos.X+i, iPos.Y+j))
				{
					found = true;
					objectsList.Add(F.Point(iPos.X+i, iPos.Y+j));
				}

				//Down
				if(checkCoord(iPos.X+j, iPos.Y+i))
				{
					found = true;
					objectsList.Add(F.Point(iPos.X+j, iPos.Y+i));
				}

				//Left
				if(checkCoord(iPos.X-i, iPos.Y+j))
				{
					found = true;
					objectsList.Add(F.Point(iPos.X-i, iPos.Y+j));
				}

			} // j

			if(found)
			{
				int rand = Random.Range(0, objectsList.Count);

				result = objectsList[rand];

				break;
			}

		} // i

		return result;
	}

	/// <summary>
	/// A cell qualifies when it is inside the level, available, matches the colour under
	/// CompareObject, and is not on the prohibition list.
	/// </summary>
	bool checkCoord(int iX, int iY)
	{
		bool result = false;

		if((iX >= 0) && (iX < sLev.width) && (iY >= 0) && (iY < sLev.height))
		{
            if (sLev.ObjectAvaliable(iX, iY))
            {
				s_LevelObject obj = sLev.Level[iX, iY];

                s_Algorithms sAlgo = s_Algorithms.instance;

				if(sAlgo.CompareObject(obj, color) && (!inProhibitionList(F.Point(iX, iY))))
				{
					result = true;
				}
			}
		}

		return result;
	}

    bool inProhibitionList(TPoint p)
    {
        bool result = false;

        int length = prohibitionList.Count;

        for(int i=0; i<length; i++)
        {
            if(p == prohibitionList[i])
            {
                result = true;
                break;
            }
        }

        return result;
    }

    void Update()
	{
		if(!isKilled)
		{
			// The arrival frame draws fxTr at vB after the clamp. The hand-off to the next link
			// happens on the following frame.
			if(timeCounter >= 1)
			{
					timeCounter = 0;
					index++;

				if(index < count)
				{
					s_Prefabs pref = s_Prefabs.instance;

					GameObject newObj = Instantiate(	pref.effects.pChainLightning, 
																	tr.position, 
																	Quaternion.identity);
		
					// The new link shares this link's parent and continues from B, carrying the
					// same colour, the next index and the current sound index.
					newObj.transform.parent = tr.parent;
					newObj.GetComponent<s_ChainLightning>().StartLightning(B, color, index, soundIndex, prohibitionList);
				}

				anim.Play("chainLightning_fadeout");
				
				// Setting isKilled stops further updates while the fade-out plays.
				isKilled = true;
			}
			else
			{
				timeCounter+=(Time.deltaTime*speed);
				
				if(timeCounter > 1)
				{
					timeCounter = 1;
				}

				fxTr.position = Vector2.Lerp(vA, vB, timeCounter);
			}
		}
    }

	void KillEvent()
	{
		Destroy(gameObject);
	}
}

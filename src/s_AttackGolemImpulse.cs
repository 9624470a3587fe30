/*
 * Sends an impulse from the bonus orb along a random Bezier curve to the ice golem's attack
 * target, hits the target, then waits and destroys itself. StartMoving picks a start within 0.5 of
 * the orb and a control point near (0, -3). Stage 1 follows the curve to the target. Kill spawns
 * an explosion parented to the target and calls GetAttacked. Stage 2 then sticks to the target for
 * 0.1 seconds, and stage 3 waits 2.5 seconds before Destroy.
 */
using UnityEngine;
using F = s_Func;

public class s_AttackGolemImpulse : MonoBehaviour
{
	Vector3 A;
	Vector3 B;

	Transform tr;
	Transform targetTr;

	float speed;

	s_BonusOrb sBO;
    s_Level sLev;

	float timeCounter;

	int animStage;

	public void StartMoving()
	{
        sLev = s_Level.instance;

		targetTr = s_IceGolem.instance.attackTarget;

		tr = transform;

		speed = s_Const.attackGolemImpulseSpeed;

		sBO = s_BonusOrb.instance;

		float randomX = Random.Range(-0.5f, 0.5f);
		float randomY = Random.Range(-0.5f, 0.5f);

		A = sBO.transform.position + new Vector3(randomX, randomY, 0);

		randomX = Random.Range(-0.5f, 0.5f);
		randomY = Random.Range(-1f, 1f);

		B = new Vector3(randomX, -3 + randomY, 0);

		timeCounter = 0;

		animStage = 1;
	}

	void Update()
	{
		switch(animStage)
		{
			case 1:

				timeCounter += (Time.deltaTime * speed);

				if(timeCounter >= 1)
				{
					// The curve ends on the target; Kill switches to stage 2 and resets the counter.
					tr.position = targetTr.position;
					Kill();
					break;
				}

				// The end point is read every frame, so the curve bends to follow a moving target.
				tr.position = F.AS_BezierCurve(A, B, targetTr.position, timeCounter);

			break;

			case 2:

				timeCounter -= Time.deltaTime;

				if(timeCounter <= 0)
				{
					animStage = 3;
					timeCounter = 2.5f;
				}

				tr.position = targetTr.position;

			break;

			case 3:

				timeCounter -= Time.deltaTime;

				if(timeCounter <= 0)
				{
					Destroy(gameObject);
				}

			break;
		}
	}

	void Kill()
	{
		GameObject expObj = Instantiate(s_Prefabs.instance.effects.pAttackGolemExplosion);
		// Parenting the explosion to the target makes it move with the target.
		expObj.transform.parent = targetTr;
		expObj.transform.position = new Vector3(targetTr.position.x, targetTr.position.y, 0);
		expObj.name = "expObj";

		expObj.GetComponent<s_Explosion>().Explode(-1, -1);

		s_IceGolem.instance.GetAttacked();

		animStage = 2;
		timeCounter = 0.1f;
	}
}

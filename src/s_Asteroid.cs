/*
 * Flies an asteroid diagonally onto a level cell after a delay, then explodes it there.
 * StartFlying sets the path and adds one to sLev.sphereBonusObjectsCount. Update waits out the
 * delay, then lerps from start to target. Kill stops the trail, spawns an explosion on the cell,
 * scores, plays a sound and removes the asteroid from the count. The asteroid's own object is
 * destroyed only in OnKillEvent.
 */
using UnityEngine;

public class s_Asteroid : MonoBehaviour
{
	Vector3 A;
	Vector3 B;
	float timeCounter;

	int pX;
	int pY;

	float speed = 2.5f;

	Transform tr;
	
	s_Level sLev = s_Level.instance;

	Animation anim;
	public ParticleSystem fx;

	float delay;

	int animStage;

	public void StartFlying(int iX, int iY, float iDelay)
	{
		tr = transform;

		anim = GetComponent<Animation>();

		pX = iX;
		pY = iY;
		B = sLev.Level[pX, pY].tr.position;
		// The start is two units left of and two units above the target cell, so the flight runs
		// down and to the right.
		A = B + new Vector3(-2, 2, 0);
		tr.position = A;
		timeCounter = 0;

		delay = iDelay;

		fx.gameObject.SetActive(false);

		animStage = 1;

        sLev.sphereBonusObjectsCount++;
	}

	void Update()
	{
		switch(animStage)
		{
			case 1:

				delay -= Time.deltaTime;

				if(delay <= 0)
				{
					animStage = 2;

					fx.gameObject.SetActive(true);
				}

			break;

			case 2:

				timeCounter += (Time.deltaTime * speed);

				if(timeCounter >= 1)
				{
					// The counter is clamped to 1, so the lerp below, which still runs this frame,
					// puts the asteroid exactly on B after Kill.
					timeCounter = 1;

					animStage = 3;
					Kill();
				}

				tr.position = Vector3.Lerp(A, B, timeCounter);

			break;

			case 3:

			break;
		}
	}

	void Kill()
	{
		fx.Stop(true);

		anim.Play("asteroid_0_kill");

		s_Camera_Displacement.instance.CreateDisplacementFx(B, "camera_displacement_0", TDisplacementKind.RandomRotation, 0);

		GameObject expObj = Instantiate(s_Prefabs.instance.effects.pAsteroidExplosion);
		expObj.transform.parent = s_Level.instance.transform;
		expObj.transform.position = new Vector3(B.x, B.y, 0);
		expObj.name = "expObj";

        // This balances the increment in StartFlying.
        sLev.sphereBonusObjectsCount--;

		expObj.GetComponent<s_Explosion>().Explode(pX, pY);

		s_Player.Score((int)TScore.asteroidKill);

        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_asteroid_exp);
	}

	void OnKillEvent()
	{
		Destroy(gameObject);
	}
}

/*
 * Moves a bonus impulse along a Bezier curve to a level cell, rerolls that cell's object when it
 * arrives, then grows and fades out. A displacement sprite follows the impulse. Its x is scaled
 * for screen aspect, and its alpha rises to dispLevel during the flight and falls to 0 afterwards.
 * StartMoving increments both the camera's displacementsCount and sLev.sphereBonusObjectsCount.
 * Finish decrements the second, and Kill decrements the first killTime seconds later. If the
 * target cell has no available object on arrival, ChangeTarget flies on to the nearest one.
 */
using UnityEngine;
using F = s_Func;

public class s_BonusImpulse : MonoBehaviour {

    int pX;
    int pY;

    public GameObject effectsObj;

	public Transform tr;

	public ParticleSystem fx;

    public SpriteRenderer dispSprRend;
    public Transform dispTr;

    Color dispStartCol;

    float disp;
    public float dispLevel = 0.5f;

    Vector3 startScale;
    Vector3 startDispScale;

	Vector3 A;
	Vector3 B;
    Vector3 C;

    s_Level sLev = s_Level.instance;

	float timeCounter;

	int animStage;

	float delay;

    float killTime = 2f;

    float disp_w;

    float speed;


	public void StartMoving(TPoint iTarget, Vector3 iA, Vector3 iB, Vector3 iC, float iDelay)
	{
        pX = iTarget.X;
        pY = iTarget.Y;

		delay = iDelay;

		A = iA;

		float offSetX = Random.Range(-2f, 2f);
		float offSetY = Random.Range(0, 2f);

		// The control point is offset by -2..2 in x and 0..2 in y, so each impulse arcs
		// differently.
		B = iB + new Vector3(offSetX, offSetY, 0);

        C = iC;

		tr = transform;

        startScale = tr.localScale;

        startDispScale = dispTr.localScale;

		timeCounter = 0;

        disp = 0;

        dispStartCol = dispSprRend.color;

        // The sprite starts fully transparent because disp is 0.
        dispSprRend.color = new Color(dispStartCol.r, dispStartCol.g, dispStartCol.b, disp);

        animStage = 1;

        effectsObj.SetActive(false);

        // Displacement x is scaled by the aspect ratio against 16:9, as in s_DisplacementObj; on a
        // 1920x1080 screen disp_w is 1, on 2400x1080 it is 0.45/0.5625 = 0.8.
        float ratio = (float)Screen.height / (float)Screen.width;
        disp_w = ratio / (9f/16f);

        // This matches the aspect-corrected x that stage 2 applies every frame.
        dispTr.position = new Vector3(tr.position.x * disp_w, tr.position.y);

        speed = s_Const.bonusImpulseSpeed;

        s_Camera_Displacement.instance.displacementsCount++;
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
                    effectsObj.SetActive(true);
					animStage = 2;
				}

			break;

			case 2:

				timeCounter += (Time.deltaTime * speed);

				if(timeCounter >= 1)
				{
					timeCounter = 1;

					animStage = 3;

                    // If ChangeTarget succeeds, it sets the counter back to 0 and the stage back
                    // to 2. The curve below is then evaluated at 0, which is the new A, so the
                    // impulse stays on the old end point for this frame.
                    FinishMove();
				}

				Vector3 newPos = F.AS_BezierCurve(A, B, C, timeCounter);

				tr.position =  newPos;

                dispTr.position = new Vector3(newPos.x * disp_w, newPos.y);
                dispTr.localScale = new Vector3(startDispScale.x * disp_w, startDispScale.y, startDispScale.z);

                // Alpha rises by one unit per second. With the default dispLevel of 0.5, the
                // sprite is fully shown after half a second of flight.
                if(disp < dispLevel)
                {
                    disp += Time.deltaTime;

                    if(disp >= dispLevel)
                    {
                        disp = dispLevel;
                    }

                    dispSprRend.color = new Color(dispStartCol.r, dispStartCol.g, dispStartCol.b, disp);
                }

			break;

			case 3:

				// Stage 3 lasts a single frame: it stops the particles and restarts the counter
				// for the fade.
				fx.Stop(true);

                timeCounter = 0;
                animStage = 4;

			break;

            case 4:

                timeCounter += Time.deltaTime;

                // Destroy takes effect at the end of the frame, so the scale and fade lines below
                // still run this frame.
                if(timeCounter >= killTime)
                {
                    Kill();
                }

                // Scale grows by one unit per second. With killTime 2, the impulse ends at
                // startScale plus 2 in x and y.
                tr.localScale = startScale + new Vector3(timeCounter, timeCounter, 0);

                if(disp > 0)
                {
                    disp -= Time.deltaTime;

                    if(disp <= 0)
                    {
                        disp = 0;
                    }

                    dispSprRend.color = new Color(dispStartCol.r, dispStartCol.g, dispStartCol.b, disp);
                }

            break;
		}
	}

    void FinishMove()
    {
        // An available cell is rerolled directly. Otherwise the impulse retargets, and only if no
        // other cell is found does Finish reroll the original cell anyway.
        if(sLev.ObjectAvaliable(pX, pY))
        {
            Finish();
        }
        else
        {
            if(!ChangeTarget())
            {
                Finish();
            }
        }
    }

    void Finish()
    {
        sLev.Level[pX, pY].RandomizeType(true, true);

        s_Camera_Displacement.instance.CreateDisplacementFx(tr.position, "camera_displacement_bonusExplosion", TDisplacementKind.RandomRotation, 0);

        s_Game.instance.shake.DoShake(1.2f, 22f, 1.2f, 100f, 1.2f);

        s_Player.Score((int)TScore.bonusImpulse);

        sLev.sphereBonusObjectsCount--;

        sLev.CheckForDropObjects();
    }

    bool ChangeTarget()
    {
        bool result = false;

        // An X of -1 means nothing was found. The target then stays unchanged and the method
        // returns false.
        TPoint changeP = sLev.GetNearestObject(F.Point(pX, pY));

        if(changeP.X != -1)
        {
            Vector3 newTarget = sLev.Level[changeP.X, changeP.Y].tr.position;

            pX = changeP.X;
            pY = changeP.Y;

            A = C;

            C = newTarget;

            // The new leg starts at the old end and puts its control point at the midpoint, so the
            // second flight is a straight line.
            B = (A + C) / 2f;

            timeCounter = 0;

            speed = s_Const.bonusImpulseSpeed;

            animStage = 2;

            result = true;
        }

        return result;
    }

	void Kill()
	{
        Destroy(gameObject);

        s_Camera_Displacement.instance.displacementsCount--;
	}
}

/*
 * Highlights a chosen level object with two sprites tinted by the object's kind, fading them in
 * while scaling from startScale to idleScale. AssignObject places the effect at the object plus
 * offSet and starts the show stage; passing null hides it instead. Update runs the show for
 * 1/showSpeed seconds, 0.5 with the default of 2, then goes idle.
 */
using UnityEngine;

public class s_ChosenObjectFx : MonoBehaviour
{
	public Color[] fx0colors;
    public Color[] fx1colors;

	public SpriteRenderer fx0Spr;
	public SpriteRenderer fx1Spr;

	public Transform fx0Tr;
	public Transform fx1Tr;

    public Transform tr;

    public Vector3 startScale;
    public Vector3 idleScale;

    public Vector3 offSet;

	int animStage;

    float timeCounter;
    public float showSpeed = 2f;

    Color startCol0;
    Color startCol1;

    Color col0;
    Color col1;

    public void AssignObject(s_LevelObject iObj)
    {
        if(iObj == null)
        {
            Hide();
        }
        else
        {
            // iObj.kind indexes both colour arrays, so each array needs an entry for every kind in
            // use.
            fx0Spr.color = fx0colors[iObj.kind];
            fx1Spr.color = fx1colors[iObj.kind];

            tr.position = iObj.tr.position+offSet;

            col0 = fx0Spr.color;
            col1 = fx1Spr.color;

            // The full colours become the lerp targets. The starts are the same colours at alpha
            // 0.
            startCol0 = new Color(col0.r, col0.g, col0.b, 0);
            startCol1 = new Color(col1.r, col1.g, col1.b, 0);

            fx0Spr.color = startCol0;
            fx1Spr.color = startCol1;

            timeCounter = 0;

            animStage = 1;

            gameObject.SetActive(true);
        }
    }

    void Hide()
    {
        timeCounter = 0;
        animStage = 0;

        fx0Spr.color = startCol0;
        fx1Spr.color = startCol1;

        gameObject.SetActive(false);
    }

    void Update ()
    {
		switch(animStage)
        {
			case 1:

                timeCounter += (Time.deltaTime * showSpeed);

                if(timeCounter >= 1)
                {
                    timeCounter = 1;

                    animStage = 2;
                }

                fx0Spr.color = Color.Lerp(startCol0, col0, timeCounter);
                fx1Spr.color = Color.Lerp(startCol1, col1, timeCounter);

                tr.localScale = Vector3.Lerp(startScale, idleScale, timeCounter);

			break;

            case 2:

                // Stage 2 only resets to idle; the final colours and scale stay as set.
                animStage = 0;

            break;
		}
	}
}

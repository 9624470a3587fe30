/*
 * Makes the light sprite of each child crystal pulse in alpha on its own sine phase.
 * InitializeCrystals, run from Start, caches each light, draws it one sorting order above its
 * crystal, keeps its colour and gives it a random phase within one period. Update advances each
 * phase by its speed. Whenever any crystal wraps, the speeds of all crystals are re-rolled between
 * 1.5 and 2.
 */
using UnityEngine;

public class s_CrystalsAnim : MonoBehaviour {

    SpriteRenderer[] lightRends;

    Transform tr;

    int count;

    float[] timeCounters;

	[HideInInspector] public bool doAnimate = true;

    float maxLight = 1;

    Color[] startColors;

    float[] speeds;

    float minSpeed = 1.5f;
    float maxSpeed = 2f;
    
    void InitializeCrystals()
    {
        tr = transform;

        count = transform.childCount;

        lightRends = new SpriteRenderer[count];
        timeCounters = new float[count];
        startColors = new Color[count];

        speeds = new float[count];

        for(int i=0; i<count; i++)
        {
            SpriteRenderer crystal = tr.GetChild(i).GetComponent<SpriteRenderer>();

            // Every child needs a child named "light" with a SpriteRenderer; Find returns null
            // otherwise and this line throws.
            lightRends[i] = tr.GetChild(i).transform.Find("light").GetComponent<SpriteRenderer>();

            lightRends[i].sortingOrder = crystal.sortingOrder + 1;

            startColors[i] = lightRends[i].color;

            lightRends[i].color = new Color(startColors[i].r, startColors[i].g, startColors[i].b, 0);

            timeCounters[i] = Random.Range(0, 6.28318f);
        }

        RandomizeSpeed(minSpeed, maxSpeed);
    }

    void Start ()
    {
        InitializeCrystals();
	}

	void Update ()
    {
        if(doAnimate)
        {
            for(int i=0; i<count; i++)
            {
                timeCounters[i] += Time.deltaTime * speeds[i];

                // The bound is 2π. At speed 2, one period takes about 3.1 seconds.
                if(timeCounters[i] >= 6.28318f)
                {
                    timeCounters[i] = 0;
                    RandomizeSpeed(minSpeed, maxSpeed);
                }

                // For phases past π the sine is negative, so for half of each cycle the alpha is
                // zero or below.
                float a = Mathf.Sin(timeCounters[i]);

                lightRends[i].color = new Color(startColors[i].r, startColors[i].g, startColors[i].b, a * maxLight);
            }
        }
    }

    void RandomizeSpeed(float min, float max)
    {
        for(int i=0; i<count; i++)
        {
            speeds[i] = Random.Range(min, max);
        }
    }
}

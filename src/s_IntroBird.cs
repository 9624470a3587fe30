/*
 * Flies a leader bird (one with no parentBird) from its position to targetTr along a curve, then
 * hides it, while follower birds bob and close in. Followers read the leader's public timeCounter
 * instead of keeping their own.
 */
using UnityEngine;
using F = s_Func;

public class s_IntroBird : MonoBehaviour
{

    public s_IntroBird parentBird = null;
    [HideInInspector]
    public Vector3 A;
    [HideInInspector]
    public Vector3 B;
    [HideInInspector]
    public Vector3 C;
    [HideInInspector]
    public float timeCounter = 0.0f;
    public Transform targetTr = null;
    private float waveCounter = 0.0f;
    private float speed = 0.125f;
    private int animStage = 0;
    private Transform tr;
    private Animator anim;
    private bool parent = true;

    private Vector3 startLocalPos = new Vector3(0, 0, 0);

    void GenerateNewTarget()
    {
        tr = transform;
        parent = parentBird == null;
        anim = GetComponent<Animator>();
        if (parent)
        {
            A = tr.position;
            C = targetTr.position;
            B = (A + C) / 2.0f;
        }
        startLocalPos = tr.localPosition;
        timeCounter = 0.0f;
        // A random phase keeps the birds' bobbing out of step with one another.
        waveCounter = Random.Range(0.0f, 100.0f);
        // With speed 0.125 this is 5 ± 0.5, so flapping pace varies per bird.
        anim.speed = speed * 40 + Random.Range(-0.5f, 0.5f);
        animStage = 1;
    }

    void Start()
    {
        GenerateNewTarget();
    }

    void Update()
    {
        switch (animStage)
        {
            case 1:
                if (parent)
                {
                    // At 0.125 per second the flight lasts 8 seconds; clamping at 1 makes it end
                    // exactly on C.
                    timeCounter += Time.deltaTime * speed;
                    if (timeCounter >= 1.0f)
                    {
                        timeCounter = 1.0f;
                        animStage = 2;
                    }
                    Vector3 move = F.AS_BezierCurve(A, B, C, timeCounter);

                    waveCounter += Time.deltaTime * speed;
                    float waveY = Mathf.Sin(waveCounter * 50) * 0.05f;
                    tr.position = move + new Vector3(0.0f, waveY, 0.0f);
                    // Scale falls from 0.6 at the start to 0.3 at the target.
                    float scale = 0.6f - 0.3f * timeCounter;
                    tr.localScale = new Vector3(scale, scale, 1.0f);
                    tr.rotation = Quaternion.Euler(0, 0, timeCounter * 25.0f);
                }
                else
                {
                    waveCounter += Time.deltaTime * speed;
                    float waveY = Mathf.Sin(waveCounter * 50) * 0.05f;
                    // Followers never leave stage 1; their local offset shrinks to 40% as the
                    // leader's counter goes from 0 to 1, e.g. (1, 0.5) ends at (0.4, 0.2).
                    tr.localPosition = Vector3.Lerp(startLocalPos, startLocalPos * 0.4f, parentBird.timeCounter) + new Vector3(0.0f, waveY, 0.0f);
                }
                break;
            case 2:
                if (parent)
                {
                    gameObject.SetActive(false);
                }
                animStage = 3;
                break;
        }
    }
}

/*
 * While progressFx is playing, moves progressTr around a circle of the given radius, sweeping only
 * the filled arc, and emits single particles at a rate scaled by progress. realProgress rises
 * toward progress at s_Const.bonusOrbRingFillSpeed per second and is clamped to it.
 */
using UnityEngine;

public class s_BonusOrb_ring : MonoBehaviour {

    public float progress;
    public float radius = 0.37f;
    public float speed = 20f;
    public float emmitInfrequent = 0.1f;

    float realProgress;
    public Transform progressTr;
    public ParticleSystem progressFx;

    public Rigidbody2D ringRigid;

    int direction = 1;

    float timeCounter;
    float maxEmission;
    float emissionDelay;

    public bool isActive;



    void Start() {
        maxEmission = progressFx.emissionRate;
    }

    public void UpdateFx(int iLevel) {
    }


    void Update() {
        if (progressFx.isPlaying) {
            if (realProgress <= progress) {
                realProgress += Time.deltaTime * s_Const.bonusOrbRingFillSpeed;
                if (realProgress >= progress)
                    realProgress = progress;
            }

            // A full turn is about 6.28 radians, so a realProgress of 0.5 limits the sweep to
            // about π; on reaching that angle the emitter jumps back to angle zero.
            float maxAngle = 6.28f * realProgress;


            float rndFactor = Random.Range(1f, 2f);
            timeCounter += Time.deltaTime * (speed * rndFactor * progress);
            if (timeCounter >= maxAngle)
                timeCounter = 0f;


            float x = Mathf.Cos(timeCounter) * radius;
            float y = Mathf.Sin(timeCounter) * radius;

            progressTr.localPosition = new Vector3(x, y, 0f);

            // The delay grows with progress, so progress 0 never emits; progress 1 with
            // emmitInfrequent 0.1 gives about ten particles per second.
            emissionDelay += Time.deltaTime * progress;

            if (emissionDelay >= emmitInfrequent) {
                progressFx.Emit(1);
                emissionDelay = 0f;
            }


        }


    }



}

/*
 * Rocks dummyRigid's rotation along a sine of elapsed time, between -3.5 and 3.5 degrees.
 */
using UnityEngine;

public class s_BonusOrb_fix : MonoBehaviour {


    public Rigidbody2D dummyRigid;




    float timeCounter;

    void Update() {
        timeCounter += Time.deltaTime;
        dummyRigid.rotation = Mathf.Sin(timeCounter) * 3.5f;
    }
}

/*
 * Keeps a fixed pool of displacement objects under the camera and hands out inactive ones on
 * request. Start registers the singleton and creates slotsCount inactive slots, so
 * CreateDisplacementFx can only be used after Start. A request takes the first inactive slot and
 * is dropped when every slot is active. displacementsCount is a counter raised and lowered by
 * other objects.
 */
using UnityEngine;

public class s_Camera_Displacement : MonoBehaviour {

    public GameObject pDisplacementObj;
    public static s_Camera_Displacement instance;
    
    public int slotsCount = 32;
    s_DisplacementObj[] dispSlots;

    public int displacementsCount;


    public void CreateDisplacementFx(Vector3 iPos, string iAnimName, TDisplacementKind iKind, int spriteIndex)
    {
        for(int i=0; i<slotsCount; i++)
        {
            // activeSelf marks a slot as busy. The slot becomes free again once its object
            // deactivates.
            if(!dispSlots[i].gameObject.activeSelf)
            {
                dispSlots[i].Activate(iPos, iAnimName, iKind, spriteIndex);

                break;
            }
        }
    }

    void Initialize()
    {
        dispSlots = new s_DisplacementObj[slotsCount];

        for(int i=0; i<slotsCount; i++)
        {
            GameObject obj = Instantiate(pDisplacementObj);

            dispSlots[i] = obj.GetComponent<s_DisplacementObj>();

            dispSlots[i].transform.parent = transform;

            dispSlots[i].name = "dispObj_"+i;
            
            dispSlots[i].gameObject.SetActive(false);
        }
    }

	void Start () {
        instance = this;

        Initialize();
	}
}

/*
 * Runs a level editor that also executes in edit mode: a click selects the palette entry nearest
 * the mouse, and AssignSelectedObject applies it to a level cell. After scene load, editorMode is
 * turned off when no object named "Editor" is found, and Start deactivates the component unless
 * editorMode is on. New fills every cell with the first palette entry's prefab. A prefab entry
 * assigns a whole object or only its type. A platform entry shows, hides or redefines the platform
 * at the cell.
 */
using UnityEngine;

[ExecuteInEditMode]

public class s_Editor : MonoBehaviour {

    public static s_Editor instance;

    public s_EditorObject selectedObject;

    public Transform chosenTr;

    public s_EditorObject[] editorObjects;

    public float nearestMinValue = 0.45f;

	void Start () {
        instance = this;

        if (!s_Common.editorMode)
        {
            gameObject.SetActive(false);
        }
	}

    [RuntimeInitializeOnLoadMethod]
    static void OnRuntimeMethodLoad()
    {
        // With no argument this attribute runs after the scene loads. GameObject.Find only sees
        // active objects.
        GameObject editorObj = GameObject.Find("Editor");

        if (editorObj == null)
        {
            s_Common.editorMode = false;
        }
    }
	
	void Update () {
        if(s_Common.editorMode)
        {
            UpdateInput();
        }
	}

    public void New()
    {
        s_Object starter = editorObjects[0].prefabLink;
        s_Level level = s_Level.instance;

        int width = level.width;
        int height = level.height;

        for(int i=0; i<height; i++)
        {
            for(int j=0; j<width; j++)
            {
                // Level is indexed [x, y], so the column j comes first.
                level.Level[j, i].AssignObject(starter);
            }
        }
    }

    void UpdateInput()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            // The mouse is converted through Camera.main, and the cast to Vector2 below ignores z.
            s_EditorObject finder = GetNearestEditorObjByMousePos(Camera.main.ScreenToWorldPoint(Input.mousePosition));

            if (finder != null)
            {
                selectedObject = finder;
                chosenTr.position = finder.transform.position;

                chosenTr.gameObject.SetActive(true);
            }
        }
    }

    public s_EditorObject GetNearestEditorObjByMousePos(Vector2 mousePos)
    {
        s_EditorObject result = null;
        // dist holds the smallest distance so far. A result is kept only when a new smallest
        // distance is also under nearestMinValue. Example with threshold 0.45: distances 0.6 then
        // 0.3 select the second entry, and a nearest distance of 0.5 selects nothing.
        float dist = 777;
        int length = editorObjects.Length;

        for(int i=0; i<length; i++)
        {
            float iDist = Vector2.Distance(mousePos, (Vector2)editorObjects[i].transform.position);

            if(iDist < dist)
            {
                dist = iDist;

                if(dist < nearestMinValue)
                {
                    result = editorObjects[i];
                }
            }
        }

        return result;
    }

    public void AssignSelectedObject(GameObject targetObj)
    {
        if(selectedObject != null)
        {
            s_LevelObject lObj = targetObj.GetComponent<s_LevelObject>();
            s_Object sObj = selectedObject.prefabLink;
            s_Platform platform = selectedObject.platformLink;

            if(lObj != null)
            {
                if((sObj != null) || (platform != null))
                {
                    if(!selectedObject.isPlatform)
                    {
                        if(sObj != null)
                        {
                            if(selectedObject.assignOnlyType)
                            {
                                // In type-only mode, rooted objects also take the entry's defence
                                // before their type changes.
                                if(sObj.type == TObjectType.RootedObject)
                                {
                                    lObj.defence = sObj.defence;
                                }

                                lObj.AssignType(sObj.type);
                            }
                            else
                            {
                                lObj.AssignObject(sObj);

                                // Walls get their type set again after the full assignment.
                                if(sObj.type == TObjectType.Wall)
                                {
                                    lObj.AssignType(sObj.type);
                                }
                            }
                        }
                    }
                    else
                    {
                        if(platform != null)
                        {
                            // The platform is looked up by the cell's grid position in
                            // s_Platforms.
                            int pX = lObj.pX;
                            int pY = lObj.pY;

                            s_Platforms sPlat = s_Platforms.instance;

                            if(sPlat != null)
                            {
                                s_Platform targetPlatform = sPlat.Platforms[pX, pY];

                                if(targetPlatform != null)
                                {
                                    // The platform is hidden only when it is already active with
                                    // the same defence. Otherwise it is shown, and either way it
                                    // takes the entry's defence. Example: an active platform with
                                    // defence 2 hides for an entry with 2 and keeps showing with
                                    // 3.
                                    targetPlatform.gameObject.SetActive((!targetPlatform.gameObject.activeSelf ||
                                                                        targetPlatform.defence != platform.defence));
                                    targetPlatform.AssignDefence(platform.defence);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

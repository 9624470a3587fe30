using UnityEngine;

public class s_VerticalTrackBar : MonoBehaviour
{
    public TRange dragRange = new TRange(-1.48f, 2.14f);
    float dragLength;



    public int dragIndex;

    /// <summary>
    /// A value of -1 means no bar is being dragged; otherwise it holds the dragIndex of the bar
    /// that owns the drag.
    /// </summary>
    public static int draged_object = -1;

    public GameObject drag;

    public s_ChoosePlayer sCP;

    Transform trDrag;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        trDrag = drag.transform;

        // The whole range maps to list positions 0..namesCount-lineCount; the default range gives a
        // length of 3.62.
        dragLength = dragRange.Max - dragRange.Min;

        switch(dragIndex)
        {
            case 0: 
                {
                    trDrag.localPosition = new Vector3(trDrag.localPosition.x, dragRange.Max, trDrag.localPosition.z);
                }; break;

            case 1: 
                {
                    trDrag.localPosition = new Vector3(trDrag.localPosition.x, dragRange.Max, trDrag.localPosition.z);
                }; break;
        }

        UpdateDrag();
    }

    public void UpdateMouse(Vector3 v)
    {
        // A press returns at once, so the handle only starts moving on a later call.
        if(Input.GetMouseButtonDown((int)TMouseButtons.Left))
        {
            draged_object = dragIndex;
            // Shrinks the handle while it is held; Update restores full scale on release.
            trDrag.localScale = new Vector3(0.9f, 0.9f, 1f);
            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_button_click);
            return;
        }

        if(draged_object == dragIndex)
        {
            UpdatePos(v);
        }
    }

    void Update()
    {
        // Every bar checks for release, so any bar's Update ends the current drag.
        if(Input.GetMouseButtonUp((int)TMouseButtons.Left))
        {
            trDrag.localScale = new Vector3(1f, 1f, 1f);
            draged_object = -1;
        }

        if(draged_object == -1)
        {
            float wheel = Input.GetAxis("Mouse ScrollWheel");

            // Wheel values beyond 0.1 in either direction scroll; positive values step toward the
            // top of the list.
            if(wheel > 0.1)
            {
                ScrollUp();
            }
            if(wheel < -0.1)
            {
                ScrollDown();
            }
        }

    }

    void UpdatePos(Vector3 pos)
    {
        // Follows the pointer in world space, then clamps in local space so the handle stays
        // within dragRange.
        trDrag.position = new Vector3(trDrag.position.x, pos.y, trDrag.position.z);

        Vector3 p = trDrag.localPosition;

        if(p.y < dragRange.Min)
        {
            trDrag.localPosition = new Vector3(trDrag.localPosition.x, dragRange.Min, trDrag.localPosition.z);
        }
        else if(p.y > dragRange.Max)
        {
            trDrag.localPosition = new Vector3(trDrag.localPosition.x, dragRange.Max, trDrag.localPosition.z);
        }

        UpdateDrag();
    }

    private void ScrollDown()
    {
        switch(dragIndex)
        {
            case 0: // scroll player logins
                {
                    if(s_ChoosePlayer.instance != null)
                    {
                        int namesCount = sCP.names.Count;
                        int lineCount = s_ChoosePlayer.instance.count;
                        if(namesCount > lineCount)
                        {
                            // Moves one line down from the current first line.
                            int index = sCP.GetMinLine();
                            index++;
                            // Highest first line is namesCount - lineCount, so the last page stays full.
                            if(index > namesCount - lineCount)
                            {
                                index = namesCount - lineCount;
                            }
                            sCP.UpdatePageLines(index);

                            // Maps the line back to the handle: line 0 puts the handle at Max,
                            // line namesCount-lineCount at Min. E.g. namesCount=10, lineCount=4, line 3 gives
                            // fraction 0.5 and y midway.
                            float fraction = (float)index / (float)(namesCount - lineCount);

                            float y = dragRange.Min + dragLength * (1f - fraction);
                            
                            trDrag.localPosition = new Vector3(trDrag.localPosition.x, y, trDrag.localPosition.z);
                        }
                    }
                    
                }; break;

            case 1: // scroll level pack
                {
                    
                }; break;
        }
    }

    private void ScrollUp()
    {
        switch(dragIndex)
        {
            case 0: // scroll player logins
                {
                    if(s_ChoosePlayer.instance != null)
                    {
                        int namesCount = sCP.names.Count;
                        int lineCount = s_ChoosePlayer.instance.count;
                        if(sCP.names.Count > lineCount)
                        {
                            int index = sCP.GetMinLine();
                            index--;
                            if(index < 0)
                            {
                                index = 0;
                            }
                            sCP.UpdatePageLines(index);

                            // Uses the same line-to-handle mapping as ScrollDown, so handle and
                            // list stay in step.
                            float fraction = (float)index / (float)(namesCount - lineCount);

                            float y = dragRange.Min + dragLength * (1f - fraction);
                            trDrag.localPosition = new Vector3(trDrag.localPosition.x, y, trDrag.localPosition.z);
                        }
                    }
                }; break;

            case 1: // scroll level pack
                {
                    
                }; break;
        }
    }

    void UpdateDrag()
    {
        switch(dragIndex)
        {
            case 0: // scroll player logins
                {
                    if(s_ChoosePlayer.instance != null)
                    {
                        int namesCount = sCP.names.Count;

                        int lineCount = s_ChoosePlayer.instance.count;

                        if(namesCount > lineCount)
                        {
                            float fraction = 1f - (trDrag.localPosition.y - dragRange.Min) / dragLength;
                            
                            // Rounded to the nearest whole line, then clamped to 0..namesCount-lineCount.
                            int index = Mathf.RoundToInt(fraction * (namesCount - lineCount));

                            if(index < 0)
                            {
                                index = 0;
                            }

                            if(index > namesCount - lineCount)
                            {
                                index = namesCount - lineCount;
                            }

                            sCP.UpdatePageLines(index);
                        }
                    }
                }; break;

            case 1: // scroll level pack
                {
                    
                }; break;
        }
    }
}

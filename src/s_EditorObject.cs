/*
 * Palette entry data read by s_Editor when it assigns to level cells.
 */
using UnityEngine;

public class s_EditorObject : MonoBehaviour
{
    public s_Object prefabLink;

    public s_Platform platformLink;

    public bool assignOnlyType;
    public bool isPlatform;
}

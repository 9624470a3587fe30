/*
 * Holds a single SpriteRenderer reference, dragLight, with no behaviour.
 */
using UnityEngine;

public class s_DragButton : MonoBehaviour
{
    public SpriteRenderer dragLight;
}

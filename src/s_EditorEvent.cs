/*
 * An empty component marked to execute in edit mode; it has no members.
 */
using UnityEngine;

[ExecuteInEditMode]

public class s_EditorEvent : MonoBehaviour {
}

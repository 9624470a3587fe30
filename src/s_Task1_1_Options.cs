using UnityEngine;

/// <summary>
/// Settings of bonus task 1, beside s_LevelOptions.
/// </summary>
public class s_Task1_1_Options : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// Prefabs of the level scene.
/// </summary>
public class s_Prefabs : MonoBehaviour
{
	public static s_Prefabs instance;

	public TEffectsPrefabs effects;

	public s_SwapObject pSwapObject;
	public s_DropObject pDropObject;
	public s_KilledObject pKillObject;
	public s_ChosenObjectFx pChosenObjFx;

	// by colour (kind)
	public s_FlyingSpecialRune[] pFlyingSpecialRune;
	public s_Object[] pRunes_idle;
	public s_Object[] pRooted1Objects;
	// wall art with 1, 2, 3 and 4 defence left, by colour
	public s_Object[] pWallObjects0, pWallObjects1, pWallObjects2, pWallObjects3;

	void Awake()
	{
		instance = this;
	}
}

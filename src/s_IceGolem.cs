using UnityEngine;

/// <summary>
/// The ice golem of bonus task 4.
/// </summary>
public class s_IceGolem : MonoBehaviour
{
	public static s_IceGolem instance;

	public Transform attackTarget;
	public Transform mouthAttackPointTr;

	public int animStage;
	public float delayCounter;

	// seconds the golem has been on the level
	public int timeForAward;

	void Awake()
	{
		instance = this;
	}

	public void Initialize()
	{
		throw new System.NotImplementedException();
	}

	public void SetStartPositionForTutorial()
	{
		throw new System.NotImplementedException();
	}

	public bool CanAttack()
	{
		throw new System.NotImplementedException();
	}

	public void GetAttacked()
	{
		throw new System.NotImplementedException();
	}
}

using UnityEngine;

/// <summary>
/// Base of the board pieces and their pooled copies (drop, swap, kill).
/// </summary>
public class s_Object : MonoBehaviour
{
	public Transform tr;

	// colour 0..5; 9 = random, filled at start
	public int kind;
	public TObjectType type;

	// column and row on the board (row 0 is the top)
	public int pX;
	public int pY;

	// hit points of walls and roots
	public int defence;

	public SpriteRenderer sprRend;
	public GameObject fx0;
	public GameObject shadowObj;
	public Vector2 startLocalPos;

	// Kill borrows a pooled s_KilledObject animation.
	public bool defaultKillAnimation;

	public void InitializeObject()
	{
		throw new System.NotImplementedException();
	}

	public virtual void AssignObject(s_Object iObj)
	{
		throw new System.NotImplementedException();
	}

	public void AssignType(TObjectType iType)
	{
		throw new System.NotImplementedException();
	}

	public void AssignKind(int iKind)
	{
		throw new System.NotImplementedException();
	}

	public void RandomizeType(bool iOnlyBonuses)
	{
		throw new System.NotImplementedException();
	}

	public void RandomizeType(bool iOnlyBonuses, bool iPurpleImpulse)
	{
		throw new System.NotImplementedException();
	}

	public void CalculateShadow(Vector2 iLightPos)
	{
		throw new System.NotImplementedException();
	}
}

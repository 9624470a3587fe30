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
	// the type's overlay (special glow, ice, roots), shown for every type but the plain rune
	public GameObject fx0;
	public GameObject shadowObj;
	public Vector2 startLocalPos;

	// Kill borrows a pooled s_KilledObject animation.
	public bool defaultKillAnimation;

	// the piece's art by type and colour: art[type * 6 + kind]
	public Sprite[] art;

	/// <summary>
	/// Called once a cell has its place on the board: the rest position is taken from where it
	/// stands.
	/// </summary>
	public void InitializeObject()
	{
		tr = transform;
		startLocalPos = tr.localPosition;
		if (sprRend == null)
		{
			sprRend = GetComponent<SpriteRenderer>();
		}
	}

	/// <summary>
	/// Takes on the look and kind of iObj (a piece or a prefab): type, colour, defence, art and
	/// overlay. The object is not moved.
	/// </summary>
	public virtual void AssignObject(s_Object iObj)
	{
		type = iObj.type;
		kind = iObj.kind;
		defence = iObj.defence;
		if (iObj.art != null && iObj.art.Length > 0)
		{
			art = iObj.art;
		}
		if (sprRend != null && iObj.sprRend != null)
		{
			sprRend.sprite = iObj.sprRend.sprite;
		}
		if (fx0 != null)
		{
			fx0.SetActive(iObj.fx0 != null && iObj.fx0.activeSelf);
		}
	}

	/// <summary>
	/// Changes the type and keeps the colour. The level's per-type counters are left to the
	/// callers.
	/// </summary>
	public void AssignType(TObjectType iType)
	{
		type = iType;
		UpdateArt();
	}

	public void AssignKind(int iKind)
	{
		kind = iKind;
		UpdateArt();
	}

	void UpdateArt()
	{
		int artIndex = (int)type * 6 + kind;
		// kind 9 (not yet filled) has no art
		if (sprRend != null && art != null && kind < 6 && artIndex < art.Length)
		{
			sprRend.sprite = art[artIndex];
		}
		if (fx0 != null)
		{
			fx0.SetActive(type != TObjectType.Rune);
		}
	}

	public void RandomizeType(bool iOnlyBonuses)
	{
		RandomizeType(iOnlyBonuses, false);
	}

	/// <summary>
	/// Rolls a type from the level's chances (a bonus rune only, with iPurpleImpulse any of the four
	/// with equal chance) and counts it in the level's per-type counters.
	/// </summary>
	public void RandomizeType(bool iOnlyBonuses, bool iPurpleImpulse)
	{
		s_Level level = s_Level.instance;
		AssignType(iPurpleImpulse ? level.GetRandomBonusTypeForPurpleImpulse() : level.GetRandomObjectType(iOnlyBonuses));
		switch (type)
		{
			case TObjectType.SpecialRune: level.specialRunesCount++; break;
			case TObjectType.Lava: level.lavaObjectsCount++; break;
			case TObjectType.Rock: level.rockObjectsCount++; break;
			case TObjectType.SpiderObject: level.spiderObjectsCount++; break;
		}
	}

	/// <summary>
	/// Moves the shadow away from the light, further the further the piece is from it, up to
	/// levObjectsShadowMaxDistance.
	/// </summary>
	public void CalculateShadow(Vector2 iLightPos)
	{
		if (shadowObj == null)
		{
			return;
		}
		Vector3 offset = (tr.position - (Vector3)iLightPos) * s_Const.levObjectsShadowOffsetSpeed;
		float len = Vector2.Distance(tr.position, iLightPos) * s_Const.levObjectsShadowOffsetSpeed;
		if (len > s_Const.levObjectsShadowMaxDistance)
		{
			offset = offset * (s_Const.levObjectsShadowMaxDistance / len);
		}
		shadowObj.transform.localPosition = new Vector3(offset.x, offset.y, 0f);
	}
}

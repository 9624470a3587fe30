/*
 * Drives one board object in a match game: bouncing, availability checks, random starting colour
 * and type, click selection and swapping, killing, freezing and dropping. It reads and writes
 * shared state on the s_Level singleton, namely the Level grid, the checkedObject selection and
 * per-type counters such as spiderObjectsCount and freezeObjectsCount, so every type change made
 * here has to keep those counters in step. Kill hides the object and then hands off by type to
 * private handlers that spawn an effect, play a sound, adjust a counter and add score. Wall,
 * rooted and frozen objects can survive a kill because their handlers reactivate them. Drop and
 * DropNew pass the object to a pooled s_DropObject slot, which animates it toward a target cell.
 */
using UnityEngine;
using F = s_Func;

public class s_LevelObject : s_Object
{
	/// <summary>
	/// When true, both Avaliable and ReadyForDrop return false for this object.
	/// </summary>
	[HideInInspector]
	public bool waitForDropOrSwap;
	/// <summary>
	/// Set by Kill once a killed slot takes over the animation; while it is set, the object counts
	/// as neither available nor active and visible.
	/// </summary>
	[HideInInspector]
	public bool isKillingNow;
	[HideInInspector]
	public bool isBounceNow;
	/// <summary>
	/// Angular speed of the bounce sine wave. Bounce starts it at 20, and Update lowers it while it
	/// is at least 1.
	/// </summary>
	[HideInInspector]
	public float bounceSpeed;
	/// <summary>
	/// Bounce phase in radians; one full cycle ends at 6.28, which is about 2π.
	/// </summary>
	[HideInInspector]
	public float bounceCounter;

	/// <summary>
	/// Runs the bounce. The phase advances by speed times frame time, and the object sits
	/// sin(phase) * 0.05 below startLocalPos. For example, phase 1.57 puts it 0.05 units down, and
	/// a negative sine lifts it above the start position.
	/// </summary>
	private void Update()
	{
		if (isBounceNow)
		{
			// Starting from 20 and losing 25 per second, the speed drops below 1 after about 0.76
			// s.
			if (bounceSpeed >= 1f)
			{
				bounceSpeed -= Time.deltaTime * 25f;
			}
			bounceCounter += Time.deltaTime * bounceSpeed;
			// When the cycle ends, the phase resets to 0, so the offset computed below is sin(0) =
			// 0 and the object lands exactly on startLocalPos.
			if (bounceCounter >= 6.28f)
			{
				bounceCounter = 0f;
				isBounceNow = false;
			}
			float bounceOffset = Mathf.Sin(bounceCounter) * 0.05f;
			tr.localPosition = startLocalPos + new Vector2(0f, 0f - bounceOffset);
			// The shadow is recalculated every bounce frame from s_Input_Game.instance.mPos.
			CalculateShadow(s_Input_Game.instance.mPos);
		}
	}

	/// <summary>
	/// Starts or restarts a bounce from phase 0; Update carries out the animation.
	/// </summary>
	public void Bounce()
	{
		bounceSpeed = 20f;
		bounceCounter = 0f;
		isBounceNow = true;
	}

	/// <summary>
	/// Stops a bounce immediately and snaps the object back to startLocalPos, instead of waiting
	/// for the cycle to finish in Update.
	/// </summary>
	public void ResetBounce()
	{
		tr.localPosition = startLocalPos;
		bounceCounter = 0f;
		isBounceNow = false;
	}

	/// <summary>
	/// True only for an existing, active object that is not waiting on a drop or swap and is not
	/// mid-kill. Blocked and frozen objects still count as available.
	/// </summary>
	public bool Avaliable()
	{
		bool available = false;
		if (base.gameObject != null && base.gameObject.activeSelf && !waitForDropOrSwap && !isKillingNow)
		{
			available = true;
		}
		return available;
	}

	/// <summary>
	/// Shuffling also leaves out rooted objects, walls and spiders.
	/// </summary>
	public bool AvaliableForShuffle()
	{
		return Avaliable() && !IsBlocked() && !(type == TObjectType.SpiderObject);
	}

	/// <summary>
	/// Chooses a starting colour through level.GetRandomColor, allowing colour i only if
	/// options.colors[i] is positive and SameColorsOnSide finds no clash in any of the directions
	/// F.dir[0] to F.dir[3]. This keeps the board from starting with ready-made lines. Non-rune
	/// objects keep their type and only receive the new kind, while runes also roll a new type.
	/// </summary>
	public void InitialRandomize()
	{
		s_Level level = s_Level.instance;
		s_LevelOptions options = s_LevelOptions.instance;
		int colorsCount = options.colors.Length;
		System.Collections.Generic.List<int> allowedColors = new System.Collections.Generic.List<int>();
		for (int i = 0; i < colorsCount; i++)
		{
			if (options.colors[i] > 0 && !SameColorsOnSide(i, 0) && !SameColorsOnSide(i, 1) && !SameColorsOnSide(i, 2) && !SameColorsOnSide(i, 3))
			{
				allowedColors.Add(i);
			}
		}
		kind = level.GetRandomColor(allowedColors);
		if (type != TObjectType.Rune)
		{
			AssignKind(kind);
			return;
		}
		RandomizeType(false);
		// Spiders are not allowed at or below the frog's row, so any spider rolled there is turned
		// back into a plain rune, and the count raised when it was rolled is lowered.
		if (type == TObjectType.SpiderObject && pY >= s_Frog.row)
		{
			level.spiderObjectsCount--;
			AssignType(TObjectType.Rune);
		}
	}

	/// <summary>
	/// Does the type half of InitialRandomize without picking a colour: it keeps the current kind,
	/// rolls a type only for runes, and applies the same spider row rule.
	/// </summary>
	public void InitialRandomizeType()
	{
		s_Level level = s_Level.instance;
		if (type != TObjectType.Rune)
		{
			AssignKind(kind);
			return;
		}
		RandomizeType(false);
		if (type == TObjectType.SpiderObject && pY >= s_Frog.row)
		{
			level.spiderObjectsCount--;
			AssignType(TObjectType.Rune);
		}
	}

	/// <summary>
	/// Checks three cells along direction dir: one step ahead, two steps ahead and one step behind.
	/// It returns true when at least two of them are available and hold colour iCol. For example,
	/// with F.dir[dir] = (1,0) and this object at (3,4), it checks (4,4), (5,4) and (2,4).
	/// </summary>
	private bool SameColorsOnSide(int iCol, int dir)
	{
		s_Level level = s_Level.instance;
		int iX = pX + F.dir[dir].X;
		int iY = pY + F.dir[dir].Y;
		int iX2 = pX + F.dir[dir].X * 2;
		int iY2 = pY + F.dir[dir].Y * 2;
		int iX3 = pX + F.dir[dir].X * -1;
		int iY3 = pY + F.dir[dir].Y * -1;
		int sameCount = 0;
		if (level.ObjectAvaliableAndKind(iX, iY, iCol))
		{
			sameCount++;
		}
		if (level.ObjectAvaliableAndKind(iX2, iY2, iCol))
		{
			sameCount++;
		}
		if (level.ObjectAvaliableAndKind(iX3, iY3, iCol))
		{
			sameCount++;
		}
		return sameCount >= 2;
	}

	/// <summary>
	/// Handles input over this object using a two-step selection stored in level.checkedObject.
	/// With nothing selected, a Fire1 press selects this object. If the selection is one F.dir step
	/// away, the swap is made and the selection is cleared. Otherwise a Fire1 press moves the
	/// selection here. Blocked and frozen objects ignore input, and the tutorial can veto each
	/// action.
	/// </summary>
	public void OnOver()
	{
		s_Level level = s_Level.instance;
		s_LevelEffects effects = s_LevelEffects.instance;
		s_Input_Game gameInput = s_Input_Game.instance;
		if (!IsBlocked() && type != TObjectType.FreezedObject)
		{
			// A value of -1 in either coordinate means nothing is selected.
			if (level.checkedObject.X == -1 || level.checkedObject.Y == -1)
			{
				if (Input.GetButtonDown("Fire1") && s_Tutorial.CheckForTutorialAction(TTutorialAction.ObjectClick, this))
				{
					level.checkedObject.X = pX;
					level.checkedObject.Y = pY;
					effects.chosenObjFx.AssignObject(this);
					s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_object_click);
				}
			}
			else if (CheckSideClick())
			{
				// The swap is triggered by gameInput.buttonPressed rather than a new Fire1 press.
				// The flag is cleared below so one press cannot swap twice.
				if (gameInput.buttonPressed)
				{
					s_LevelObject checkedObj = level.Level[level.checkedObject.X, level.checkedObject.Y];
					s_LevelObject clickedObj = level.Level[pX, pY];
					if (s_Tutorial.CheckForTutorialAction(TTutorialAction.ObjectClick, this))
					{
						// The selection is cleared even if the stored object is no longer active,
						// so a stale selection is discarded without swapping.
						if (checkedObj.ActiveAndVisible())
						{
							level.SwapObjects(checkedObj, clickedObj, false);
						}
						level.checkedObject.X = -1;
						level.checkedObject.Y = -1;
						gameInput.buttonPressed = false;
						effects.chosenObjFx.AssignObject(null);
					}
				}
			}
			else if (Input.GetButtonDown("Fire1") && s_Tutorial.CheckForTutorialAction(TTutorialAction.ObjectClick, this))
			{
				level.checkedObject.X = pX;
				level.checkedObject.Y = pY;
				effects.chosenObjFx.AssignObject(this);
				s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_object_click);
			}
		}
	}

	/// <summary>
	/// Rooted objects and walls cannot be selected, swapped or shuffled.
	/// </summary>
	public bool IsBlocked()
	{
		return type == TObjectType.RootedObject || type == TObjectType.Wall;
	}

	/// <summary>
	/// These four bonus runes are the only non-rune types that Freeze converts, and only during the
	/// golem freezing tutorial step.
	/// </summary>
	public bool IsBonus()
	{
		return type == TObjectType.BurningRune || type == TObjectType.ElectricRune || type == TObjectType.HolyRune || type == TObjectType.TimeRune;
	}

	/// <summary>
	/// True when the selected cell is exactly one F.dir step from this object. For example, a
	/// selection at (2,3) with this object at (2,4) gives an offset of (0,-1), which matches only
	/// if F.dir contains that vector.
	/// </summary>
	private bool CheckSideClick()
	{
		s_Level level = s_Level.instance;
		int dx = level.checkedObject.X - pX;
		int dy = level.checkedObject.Y - pY;
		for (int i = 0; i < F.dir.Length; i++)
		{
			if (dx == F.dir[i].X && dy == F.dir[i].Y)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Unlike Avaliable, a pending drop or swap does not make this false.
	/// </summary>
	public bool ActiveAndVisible()
	{
		bool result = true;
		if (!base.gameObject.activeSelf || isKillingNow)
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// True for a hidden, idle cell: inactive, not waiting on a drop or swap, and not in a kill
	/// animation.
	/// </summary>
	public bool ReadyForDrop()
	{
		return !ActiveAndVisible() && !waitForDropOrSwap && !isKillingNow;
	}

	/// <summary>
	/// Inactive objects are skipped, so killing the same object twice in one pass changes nothing.
	/// A match kill first damages neighbouring walls, platforms are attacked under task kind 3, and
	/// spiders get their own effect. The object is then hidden and either animated through a free
	/// killed slot or, for an instant kill, the level checks for drops straight away. A per-type
	/// handler runs last. If no killed slot is free, the object simply disappears and isKillingNow
	/// stays false.
	/// </summary>
	public void Kill(bool instantKill, bool killFromMatch)
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		if (killFromMatch)
		{
			KillWallsAround();
		}
		CheckPlatform();
		if (type == TObjectType.SpiderObject)
		{
			KillSpiderObject();
		}
		base.gameObject.SetActive(false);
		if (!instantKill)
		{
			if (defaultKillAnimation)
			{
				s_KilledObject freeKilledSlot = s_Level.instance.GetFreeKilledSlot();
				if (freeKilledSlot != null)
				{
					// Keeps Avaliable and ReadyForDrop false while the slot animates the object.
					isKillingNow = true;
					freeKilledSlot.StartKillAnimation(this);
				}
			}
		}
		else
		{
			s_Level.instance.CheckForDropObjects();
		}
		if (type == TObjectType.Rune)
		{
			s_Player.Score((int)TScore.killRune);
		}
		else if (type == TObjectType.SpecialRune)
		{
			KillSpecialRune();
		}
		else if (type == TObjectType.Lava)
		{
			KillLavaObject();
		}
		else if (type == TObjectType.Rock)
		{
			KillRockObject();
		}
		else if (type == TObjectType.Wall)
		{
			DestroyWallObject();
		}
		else if (type == TObjectType.RootedObject)
		{
			KillRootedObject();
		}
		else if (type == TObjectType.FreezedObject)
		{
			KillFreezedObject();
		}
	}

	/// <summary>
	/// Turns an available plain rune into a frozen object and raises freezeObjectsCount. Bonus
	/// runes are frozen only when CompareTutorialAction(GolemFreezing) is true, and every other
	/// type is left unchanged. The animation and sound play only if fx0 has an Animation component.
	/// </summary>
	public void Freeze()
	{
		if (!Avaliable())
		{
			return;
		}
		if (type == TObjectType.Rune)
		{
			AssignType(TObjectType.FreezedObject);
			s_Level.instance.freezeObjectsCount++;
			UnityEngine.Animation anim = fx0.GetComponent<UnityEngine.Animation>();
			if (null != anim)
			{
				anim.Play("freezed_0_freeze");
				s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_freezedObject_freeze);
			}
		}
		else
		{
			if (!s_Tutorial.CompareTutorialAction(TTutorialAction.GolemFreezing) || (type != TObjectType.BurningRune && type != TObjectType.HolyRune && type != TObjectType.ElectricRune && type != TObjectType.TimeRune))
			{
				return;
			}
			AssignType(TObjectType.FreezedObject);
			s_Level.instance.freezeObjectsCount++;
			UnityEngine.Animation anim = fx0.GetComponent<UnityEngine.Animation>();
			if (null != anim)
			{
				anim.Play("freezed_0_freeze");
				s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_freezedObject_freeze);
			}
		}
	}

	/// <summary>
	/// Spawns the flying prefab for this kind at the rune's position, starts it from this object,
	/// and lowers specialRunesCount.
	/// </summary>
	private void KillSpecialRune()
	{
		GameObject flyingObj = Object.Instantiate(s_Prefabs.instance.pFlyingSpecialRune[kind].gameObject, tr.position, Quaternion.identity);
		flyingObj.name = "flyingSpecialRune";
		flyingObj.GetComponent<s_FlyingSpecialRune>().StartFlying(this);
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_matchRune);
		s_Level.instance.specialRunesCount--;
	}

	/// <summary>
	/// Spawns the explosion as a child of the level at the object's x and y with z set to 0, lowers
	/// lavaObjectsCount and scores a lava attack.
	/// </summary>
	private void KillLavaObject()
	{
		GameObject expObj = Object.Instantiate(s_Prefabs.instance.effects.pLavaObjectExplosion);
		expObj.transform.parent = s_Level.instance.transform;
		expObj.transform.position = new Vector3(tr.position.x, tr.position.y, 0f);
		expObj.name = "lavaExpObj";
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_lavaObject_destroy);
		s_Level.instance.lavaObjectsCount--;
		s_Player.Score((int)TScore.lavaAttack);
	}

	/// <summary>
	/// Follows the same pattern as KillLavaObject with the rock explosion, rockObjectsCount and
	/// rock score, and plays the lava destroy sound.
	/// </summary>
	private void KillRockObject()
	{
		GameObject expObj = Object.Instantiate(s_Prefabs.instance.effects.pRockObjectExplosion);
		expObj.transform.parent = s_Level.instance.transform;
		expObj.transform.position = new Vector3(tr.position.x, tr.position.y, 0f);
		expObj.name = "rocksExpObj";
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_lavaObject_destroy);
		s_Level.instance.rockObjectsCount--;
		s_Player.Score((int)TScore.rockAttack);
	}

	/// <summary>
	/// Each hit removes one point of defence and switches to the wall prefab set for what remains;
	/// for example, defence 3 becomes 2 and uses pWallObjects1[kind]. The explosion is chosen by
	/// the reduced defence, so defence must be at least 1 on entry. At 0 the wall stays hidden.
	/// </summary>
	private void DestroyWallObject()
	{
		defence--;
		GameObject expObj = Object.Instantiate(s_Prefabs.instance.effects.pWallObjectExplosions[defence]);
		expObj.transform.parent = s_Level.instance.transform;
		expObj.transform.position = new Vector3(tr.position.x, tr.position.y, 0f);
		expObj.name = "wallExpObj";
		if (defence <= 0)
		{
			base.gameObject.SetActive(false);
		}
		else if (defence == 1)
		{
			base.gameObject.SetActive(true);
			AssignObject(s_Prefabs.instance.pWallObjects0[kind]);
		}
		else if (defence == 2)
		{
			base.gameObject.SetActive(true);
			AssignObject(s_Prefabs.instance.pWallObjects1[kind]);
		}
		else if (defence == 3)
		{
			base.gameObject.SetActive(true);
			AssignObject(s_Prefabs.instance.pWallObjects2[kind]);
		}
		else if (defence == 4)
		{
			base.gameObject.SetActive(true);
			AssignObject(s_Prefabs.instance.pWallObjects3[kind]);
		}
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_lavaObject_destroy);
		s_Player.Score((int)TScore.wallAttack);
	}

	/// <summary>
	/// Every available wall one F.dir step away loses one point of defence, so a match wears down
	/// the walls beside it even though the walls cannot be matched themselves.
	/// </summary>
	private void KillWallsAround()
	{
		s_Level level = s_Level.instance;
		for (int i = 0; i < F.dir.Length; i++)
		{
			int x = pX + F.dir[i].X;
			int y = pY + F.dir[i].Y;
			if (level.ObjectAvaliable(x, y) && level.Level[x, y].type == TObjectType.Wall)
			{
				level.Level[x, y].DestroyWallObject();
			}
		}
	}

	/// <summary>
	/// Removes one root layer. At defence 0 the object becomes a plain rune, and at 1 it shows the
	/// single-root prefab. The explosion is assigned this object so it can animate from its
	/// appearance.
	/// </summary>
	private void KillRootedObject()
	{
		defence--;
		GameObject expObj = Object.Instantiate(s_Prefabs.instance.effects.pRootsObjectExplosion);
		expObj.transform.parent = s_Level.instance.transform;
		expObj.transform.position = new Vector3(tr.position.x, tr.position.y, 0f);
		expObj.name = "rootsExpObj";
		expObj.GetComponent<s_Object>().AssignObject(this);
		expObj.GetComponent<s_RootsExplosion>().StartKillAnimation();
		// Kill has just hidden the object, but rooted objects stay on the board.
		base.gameObject.SetActive(true);
		if (defence <= 0)
		{
			AssignType(TObjectType.Rune);
		}
		else if (defence == 1)
		{
			AssignObject(s_Prefabs.instance.pRooted1Objects[kind]);
		}
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_rootedObject_destroy);
		s_Player.Score((int)TScore.rootAttack);
	}

	/// <summary>
	/// A hit thaws the object: it is reactivated as a plain rune and freezeObjectsCount goes down.
	/// </summary>
	private void KillFreezedObject()
	{
		GameObject expObj = Object.Instantiate(s_Prefabs.instance.effects.pFreezeObjectExplosion);
		expObj.transform.parent = s_Level.instance.transform;
		expObj.transform.position = new Vector3(tr.position.x, tr.position.y, 0f);
		expObj.name = "freezeExpObj";
		base.gameObject.SetActive(true);
		AssignType(TObjectType.Rune);
		s_Level.instance.freezeObjectsCount--;
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_freezedObject_destroy);
		s_Player.Score((int)TScore.freezedAttack);
	}

	/// <summary>
	/// Spawns a kill effect assigned this spider's appearance, lowers spiderObjectsCount and adds
	/// score. Kill calls this before hiding the object, and its later type chain has no spider
	/// branch.
	/// </summary>
	private void KillSpiderObject()
	{
		GameObject killObj = Object.Instantiate(s_Prefabs.instance.effects.pSpiderObjectKill);
		killObj.transform.parent = s_Level.instance.transform;
		killObj.transform.position = new Vector3(tr.position.x, tr.position.y, 0f);
		killObj.name = "spiderKillObj";
		killObj.GetComponent<s_Object>().AssignObject(this);
		killObj.GetComponent<s_SpiderKill>().StartKillAnimation();
		s_Level.instance.spiderObjectsCount--;
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_spider_kill);
		s_Player.Score((int)TScore.spiderKill);
	}

	/// <summary>
	/// Under task kind 3, each killed object attacks the platform at its cell, provided the
	/// platform manager exists.
	/// </summary>
	private void CheckPlatform()
	{
		if (s_LevelOptions.instance.task1kind == 3 && s_Platforms.instance != null)
		{
			s_Platforms.instance.AttackPlatform(pX, pY);
		}
	}

	public void Move()
	{
	}

	/// <summary>
	/// Moves this object value cells along F.dir[iDir] through a pooled drop slot. For example,
	/// from (2,1) with F.dir[iDir] = (0,1) and value 3, it targets (2,4). The slot takes this
	/// object and drops onto the target cell's object, and this cell is hidden. Nothing happens if
	/// value is not positive, no slot is free, or the target is off the board.
	/// </summary>
	public void Drop(int value, int iDir)
	{
		if (value <= 0)
		{
			return;
		}
		s_Level level = s_Level.instance;
		s_DropObject freeDropedSlot = level.GetFreeDropedSlot();
		if (freeDropedSlot == null)
		{
			return;
		}
		int targetX = pX + F.dir[iDir].X * value;
		int targetY = pY + F.dir[iDir].Y * value;
		if (targetX >= 0 && targetX < level.width && targetY >= 0 && targetY < level.height)
		{
			freeDropedSlot.AssignObject(this);
			freeDropedSlot.StartDrop(level.Level[targetX, targetY]);
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Refills this cell with a new rune. The slot first takes this object, then gets an idle rune
	/// of a random colour and a rolled type, and drops onto this cell. During the tutorial, a
	/// scripted colour for this cell replaces the random one, with -1 meaning none.
	/// </summary>
	public void DropNew(int iDir)
	{
		s_Level level = s_Level.instance;
		s_DropObject freeDropedSlot = level.GetFreeDropedSlot();
		if (freeDropedSlot == null)
		{
			return;
		}
		freeDropedSlot.AssignObject(this);
		int randomColor = level.GetRandomColor(null);
		freeDropedSlot.AssignObject(s_Prefabs.instance.pRunes_idle[randomColor]);
		freeDropedSlot.RandomizeType(false);
		if (s_Common.isTutorialNow)
		{
			int dropColor = s_Tutorial.GetDropColor(pX, pY);
			if (dropColor != -1)
			{
				freeDropedSlot.AssignObject(s_Prefabs.instance.pRunes_idle[dropColor]);
			}
		}
		// The new rune starts 10 local units above the cell so it falls in from above.
		freeDropedSlot.tr.localPosition = tr.localPosition + new Vector3(0f, 10f, 0f);
		freeDropedSlot.StartDrop(this);
	}
}

using TMPro;
using UnityEngine;

/// <summary>
/// The ice golem of bonus task 4. It comes in from the right after the level's start delay and
/// stands by the board: every comingInterval it attacks, freezingRepeatCount times freezingInterval
/// apart, freezing runes from its mouth. While it stands the orb's bonuses hit it; task_1 hits beat
/// it, and it leaves.
/// Stages: 0 held (before Initialize, or beaten), 10 waiting to come, 11 coming in,
/// 1 standing, 12 leaving.
/// </summary>
public class s_IceGolem : MonoBehaviour
{
	public static s_IceGolem instance;

	public Transform attackTarget;
	public Transform mouthAttackPointTr;

	// hits / hits to beat it
	public TextMeshPro txt;

	public int animStage;
	public float delayCounter;

	// seconds the golem has been on the level
	public int timeForAward;

	Transform tr;

	// where it stands, and where it waits off the screen
	Vector3 inPos;
	Vector3 outPos;

	// coming in and leaving take 2 s each
	float moveSpeed = 0.5f;

	int hits;
	int freezesLeft;

	TIceGolemOptions options;

	void Awake()
	{
		instance = this;
	}

	public void Initialize()
	{
		tr = transform;
		options = s_LevelOptions.instance.iceGolemOptions;

		inPos = tr.position;
		outPos = inPos + new Vector3(10f, 0, 0);
		tr.position = outPos;

		hits = 0;
		timeForAward = 0;
		txt.text = hits + "/" + s_LevelOptions.instance.task1value;

		delayCounter = options.startDelay;
		animStage = 10;
	}

	public void SetStartPositionForTutorial()
	{
		tr.position = outPos;

		// It waits off the board until the tutorial lets it attack, then comes (GolemComig).
		delayCounter = options.startDelay;
		animStage = 10;
	}

	public bool CanAttack()
	{
		return animStage == 1;
	}

	public void GetAttacked()
	{
		hits++;
		txt.text = hits + "/" + s_LevelOptions.instance.task1value;

		s_Player.Score((int)TScore.golemAttack);

		// Several attacks may be in flight; only the hit that reaches the count beats it.
		if (hits == s_LevelOptions.instance.task1value)
		{
			s_Player.task1Completed = true;

			// Award 6: the quickest win, lower is better.
			if (timeForAward < s_Player.saveData.iceGolemKillTime)
			{
				s_Player.saveData.iceGolemKillTime = timeForAward;
				s_Awards.CheckForNewAwards(null);
			}

			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_iceGolem_defeat);

			animStage = 12;
			delayCounter = 0;
		}

		s_Tutorial.CheckForTutorialAction(TTutorialAction.GolemGetAttacked);
	}

	void Update()
	{
		switch (animStage)
		{
			case 10:

				if (!s_Common.isStartGameAnimNow && s_Tutorial.CanGolemAttack())
				{
					delayCounter -= Time.deltaTime;
				}

				if (delayCounter <= 0)
				{
					animStage = 11;
					delayCounter = 0;

					s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_iceGolem_move);
					s_Tutorial.CheckForTutorialAction(TTutorialAction.GolemComig);
				}

			break;

			case 11:

				if (Move(outPos, inPos))
				{
					freezesLeft = options.freezingRepeatCount;
					delayCounter = Random.Range(options.freezingInterval.A, options.freezingInterval.B);
					animStage = 1;
				}

			break;

			case 1:

				if (!s_Common.isFinishingLevel && s_Tutorial.CanGolemAttack())
				{
					delayCounter -= Time.deltaTime;
				}

				if (delayCounter <= 0)
				{
					Freeze();

					freezesLeft--;
					if (freezesLeft > 0)
					{
						delayCounter = Random.Range(options.freezingInterval.A, options.freezingInterval.B);
					}
					else
					{
						freezesLeft = options.freezingRepeatCount;
						delayCounter = Random.Range(options.comingInterval.A, options.comingInterval.B);
					}
				}

			break;

			case 12:

				if (Move(inPos, outPos))
				{
					animStage = 0;
				}

			break;
		}
	}

	// Coming in or leaving; true on arrival.
	bool Move(Vector3 iFrom, Vector3 iTo)
	{
		delayCounter += Time.deltaTime * moveSpeed;
		tr.position = Vector3.Lerp(iFrom, iTo, delayCounter);

		return delayCounter >= 1;
	}

	void Freeze()
	{
		s_Level level = s_Level.instance;

		if (level.freezeObjectsCount >= options.maxFreezedObjectsOnLevel)
		{
			return;
		}

		// The first target is a plain rune in the column nearest the golem; the impulse hops left
		// from there. A tutorial may name the targets.
		TPoint target = level.GetRandomPoint(true, -1, level.width - 1, false, 0);
		TPoint tutTarget = s_Tutorial.GetNextGolemTarget();
		if (tutTarget.X != -1 && tutTarget.Y != -1)
		{
			target = tutTarget;
		}

		if (target != null)
		{
			GameObject impulseObj = Instantiate(s_Prefabs.instance.effects.pFreezeImpulse);
			impulseObj.transform.parent = level.transform;
			impulseObj.transform.position = mouthAttackPointTr.position;
			impulseObj.name = "freezeImpulseObj";

			impulseObj.GetComponent<s_FreezeImpulse>().StartMoving(target, options.maxFreezingAtOnce);

			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_iceGolem_startFreezeing);
		}
	}
}

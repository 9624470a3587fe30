using TMPro;
using UnityEngine;

/// <summary>
/// The frog that eats spiders (bonus task 0): s_Level.CheckBottomSpiders hands it a spider that has
/// reached its row; each one eaten counts toward the task.
/// </summary>
public class s_Frog : MonoBehaviour
{
	public static s_Frog instance;

	// The row the frog reaches, the bottom row of the 8x8 board; no spider is made at or below it.
	public static int row = 7;

	public Animation anim;

	// spiders eaten / spiders to feed
	public TextMeshPro txt;

	int spidersFed;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		txt.text = spidersFed + "/" + s_LevelOptions.instance.task1value;
	}

	public void PickSpider(int iX)
	{
		s_Level.instance.Level[iX, row].Kill(false, false);

		s_Player.Score((int)TScore.frogFeed);
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_spider_feed);

		spidersFed++;
		txt.text = spidersFed + "/" + s_LevelOptions.instance.task1value;

		if (spidersFed >= s_LevelOptions.instance.task1value)
		{
			s_Player.task1Completed = true;
		}

		// Award 5 counts the spiders fed in one level.
		if (spidersFed > s_Player.saveData.maxSpidersKilled)
		{
			s_Player.saveData.maxSpidersKilled = spidersFed;
			s_Awards.CheckForNewAwards(null);
		}

		s_Tutorial.CheckForTutorialAction(TTutorialAction.FrogFeed);
	}
}

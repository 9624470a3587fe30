using System.Linq;
using Xunit;
using L = LevelTests;

/// <summary>The end of a level: the results and the progress they save, the results buttons, awards, the end of a difficulty and the cheats.</summary>
public class ResultsTests
{
	static string[] Screens(string output) => output.Split("scene ").Skip(1).ToArray();

	/// <summary>A new profile, loaded by --level and the menu, without tutorials; the caller edits and saves it.</summary>
	static SaveData Profile()
	{
		s_SaveData.CreateNewProfile("Ann");
		s_Player.saveData.tutorial = false;
		s_Player.saveData.difficultyWasChosen = true;
		return s_Player.saveData;
	}

	static SaveData Saved() => s_SaveData.LoadProfileData(s_SaveData.lastProfile);

	[Fact]
	public void Results_ScoreCountsUp_RunesAdd_TheGoalReachedLightsWithMedalAndCoin_Saved_MapShowsIt_BestKept()
	{
		using (var home = new TempHome())
		{
			var d = Profile().data[0];
			// the 6 and 9 runes goals were reached in earlier plays, 3 runes are left
			(d.task0[0, 0], d.task0[0, 1], d.task0[0, 2], d.levels[0]) = (false, true, true, 1);
			s_SaveData.SaveCurrentProfile();
			int score;
			string opened = "", done;
			using (var s = new L.Session(home, "--level", "0", "--seed", "3"))
			{
				// play for special runes until the time is out, then until the results open
				string screen = s.Screen("wait 4");
				while (L.Time(screen) != "0:00")
				{
					var b = L.Board(screen);
					var moves = L.Moves(b, true);
					screen = s.Screen(moves.Count == 0 ? "wait 1" : L.Click(moves.OrderByDescending(m => L.Specials(b, m)).First()) + "\nwait 1.5");
				}
				for (int i = 0; i < 50 && !(opened = s.Screen("wait 0.2")).Contains("panel Results/ResultsPanel"); i++) { }
				score = L.Score(opened);
				done = s.Screen("wait 5");
				Assert.Matches("(scene|requested) Shop", s.Screen("click Continue\nwait 4"));
			}
			Assert.True(score > 0);
			Assert.True(int.Parse(L.Value(opened, "text Results/ResultsPanel/panel_0/score: ")) < score, opened);
			Assert.DoesNotContain("runesCaption", opened);
			int runes = int.Parse(L.Value(done, "text Results/ResultsPanel/panel_0/runes: "));
			Assert.True(runes >= 3, done);
			int total = score + 125 * runes;
			Assert.Contains("text Results/ResultsPanel/panel_0/score: " + total + "\n", done);
			Assert.Contains("earned: stage_0, stage_1, stage_2, medal\n", done);
			Assert.Contains("best/score: Score <color=#D6FF89FF><b>" + total + "\n", done);
			Assert.Contains("button Results/ResultsPanel/Replay: Replay\n", done);
			var saved = Saved().data[0];
			Assert.Equal((2, 1, total, runes, true), (saved.levels[0], saved.coins, saved.bestScore[0], saved.bestRunes[0], saved.task0[0, 0]));

			var s2 = Screens(Game.Run(home, "wait 8\nclick Play\nwait 3\nscreen\nclick Play\nwait 1\nclick Yes\nwait 3\nscreen\n"));
			Assert.Contains("text Shop/coins: 1\n", s2[0]);
			Assert.Contains("map: co", s2[1]);
			Assert.Contains("player at level 2\n", s2[1]);

			// a worse play keeps the best and pays no second coin
			string again = Game.Run(home, "wait 72\nscreen\n", "--level", "0");
			Assert.Contains("best/score: Score <color=#D6FF89FF><b>" + total + "\n", again);
			Assert.Contains("best/runes: Runes <color=#D6FF89FF><b>" + runes + "\n", again);
			saved = Saved().data[0];
			Assert.Equal((2, 1, total), (saved.levels[0], saved.coins, saved.bestScore[0]));
		}
	}
}

/*
 * Builds on LevelTests' board readers, aliased as L, to play levels to their end and check the
 * results panel. Afterwards it loads the saved profile with Saved to confirm what the program
 * wrote. Profile creates the current profile and returns its data for the test to edit. Each test
 * then calls s_SaveData.SaveCurrentProfile before the program starts, since edits reach the
 * program only through the saved file. PlayUntilResults makes matching moves that favour special
 * runes until the clock reads 0:00, then polls for the results panel. Runs with Game.Run and a
 * long wait replay a level with no moves at all.
 */
using System.Linq;
using Xunit;
using L = LevelTests;

/// <summary>The end of a level: the results and the progress they save, the results buttons, awards, the end of a difficulty and the cheats.</summary>
public class ResultsTests
{

	/// <summary>A new profile, loaded by --level and the menu, without tutorials; the caller edits and saves it.</summary>
	static SaveData Profile()
	{
		s_SaveData.CreateNewProfile("Ann");
		s_Player.saveData.tutorial = false;
		// Marking the difficulty as chosen lets the menu's Play go on without the difficulty
		// panel.
		s_Player.saveData.difficultyWasChosen = true;
		return s_Player.saveData;
	}

	/// <summary>
	/// Loads the file at lastProfile, which is the profile Profile created last.
	/// </summary>
	static SaveData Saved() => s_SaveData.LoadProfileData(s_SaveData.lastProfile);

	/// <summary>The special runes a move's match takes.</summary>
	static int Specials(string[][] b, (int x0, int y0, int x1, int y1) m) => L.Matched(L.Swapped(b, m)).Count(c => L.Swapped(b, m)[c.y][c.x][1] == 's');

	/// <summary>Plays for special runes until the time is out, then waits for the results; returns the first screen with them.</summary>
	static string PlayUntilResults(L.Session s)
	{
		string screen = s.Screen("wait 4");
		// The loop ends only when the clock shows 0:00. When no matching move exists, it waits a
		// second and reads the board again.
		while (L.Time(screen) != "0:00")
		{
			var b = L.Board(screen);
			var moves = L.Moves(b, true);
			screen = s.Screen(moves.Count == 0 ? "wait 1" : L.Click(moves.OrderByDescending(m => Specials(b, m)).First()) + "\nwait 1.5");
		}
		// Polls up to fifty times at 0.2 seconds each, ten seconds in all. It returns the last
		// screen even if the panel never showed.
		for (int i = 0; i < 50 && !screen.Contains("panel Results/ResultsPanel"); i++) screen = s.Screen("wait 0.2");
		return screen;
	}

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
			string opened, done;
			using (var s = new L.Session(home))
			{
				// opened is the first screen that has the panel. The score shown there is still
				// counting up, so it is below the game's score.
				score = L.Score(opened = PlayUntilResults(s));
				done = s.Screen("wait 5");
				Assert.Matches("(scene|requested) Shop", s.Screen("click Continue\nwait 4"));
			}
			Assert.True(score > 0);
			Assert.True(int.Parse(L.Value(opened, "text Results/ResultsPanel/panel_0/score: ")) < score, opened);
			Assert.DoesNotContain("runesCaption", opened);
			// The runes counter appears only on the later screen. That is why opened had no runes
			// caption.
			int runes = int.Parse(L.Value(done, "text Results/ResultsPanel/panel_0/runes: "));
			Assert.True(runes >= 3, done);
			// The final shown score is the game score plus 125 per rune. For example, 3000 points
			// and 4 runes give 3500.
			int total = score + 125 * runes;
			Assert.Contains("text Results/ResultsPanel/panel_0/score: " + total + "\n", done);
			// With the 3-rune goal now reached, all three stages light, and the medal is earned as
			// well.
			Assert.Contains("earned: stage_0, stage_1, stage_2, medal\n", done);
			Assert.Contains("best/score: Score <color=#D6FF89FF><b>" + total + "\n", done);
			Assert.Contains("button Results/ResultsPanel/Replay: Replay\n", done);
			var saved = Saved().data[0];
			// levels[0] = 2 marks the level done. Coins hold the single coin for the medal, the
			// best score and runes are kept, and the first goal counts as reached.
			Assert.Equal((2, 1, total, runes, true), (saved.levels[0], saved.coins, saved.bestScore[0], saved.bestRunes[0], saved.task0[0, 0]));

			// The menu's Play opens the shop, which shows the coin. The shop's Play and Yes then
			// open the map at level 2.
			var s2 = Game.Screens(Game.Run(home, "wait 8\nclick Play\nwait 3\nscreen\nclick Play\nwait 1\nclick Yes\nwait 3\nscreen\n"));
			Assert.Contains("text Shop/coins: 1\n", s2[0]);
			Assert.Contains("map: co", s2[1]);
			Assert.Contains("player at level 2\n", s2[1]);

			// a worse play keeps the best and pays no second coin
			string again = Game.Run(home, "wait 72\nscreen\n", "--level", "0");
			// This second play of the level makes no moves, so it cannot beat the saved best, and
			// the results still show the earlier best score and runes.
			Assert.Contains("best/score: Score <color=#D6FF89FF><b>" + total + "\n", again);
			Assert.Contains("best/runes: Runes <color=#D6FF89FF><b>" + runes + "\n", again);
			saved = Saved().data[0];
			// The level stays done, and the coin count is still 1, so no second coin was paid.
			Assert.Equal((2, 1, total), (saved.levels[0], saved.coins, saved.bestScore[0]));
		}
	}

	[Fact]
	public void BonusLevel_HasOneRuneGoal_SoMoreRunesStillCompleteIt_ItsTaskReachedInPlayShowsDoneWithItsCoin()
	{
		using (var home = new TempHome())
		{
			Profile();
			s_SaveData.SaveCurrentProfile();
			string done;
			// The session opens level index 15 instead of the default 0.
			using (var s = new L.Session(home, 15))
			{
				PlayUntilResults(s);
				done = s.Screen("wait 5");
			}
			// 5 runes and, on location 1, 5 of the 12 hidden segments found
			Assert.True(int.Parse(L.Value(done, "text Results/ResultsPanel/panel_1/runes: ")) >= 10, done);
			Assert.True(int.Parse(L.Value(done, "text Game/Task1_1/txt: ").Split('/')[0]) >= 5, done);
			Assert.Contains("text Results/ResultsPanel/panel_1/task1Caption: Bonus task done\n", done);
			Assert.Contains("earned: stage_0, medal, task1Stage, medal_1\n", done);
			var saved = Saved().data[0];
			// Level 15 is stored as 3 with its task done. There are two coins: one for the medal
			// and one for the task's medal_1.
			Assert.Equal((3, true, 2), (saved.levels[15], saved.task1[15], saved.coins));
		}
	}

	[Fact]
	public void ResultsButtons_FailedOffersContinueToPlayAgainAndExitToShop_CompletedOffersContinueToShopAndReplay()
	{
		using (var home = new TempHome())
		{
			var d = Profile().data[0];
			(d.levels[0], d.levels[1]) = (2, 1);
			// The first level is done and the second only open, so the results show the buttons
			// for a level not yet completed.
			s_SaveData.SaveCurrentProfile();
			// the results buttons: `shown` is there and `hidden` not; `again` plays the level again and after its results `leave` goes to the shop
			void Ends(string shown, string hidden, string again, string leave)
			{
				const string Buttons = "button Results/ResultsPanel/";
				// The first wait passes the level's minute so the results show. again then replays
				// level 1, and after another minute leave goes to the shop. s[0], s[1] and s[2]
				// follow in that order.
				var s = Game.Screens(Game.Run(home, $"wait 72\nscreen\nclick {again}\nwait 4\nscreen\nwait 72\nclick {leave}\nwait 4\nscreen\n", "--level", "1"));
				Assert.Contains(Buttons + "Continue: Continue\n", s[0]);
				Assert.Contains(Buttons + shown + ": " + shown + "\n", s[0]);
				Assert.DoesNotContain(Buttons + hidden, s[0]);
				Assert.StartsWith("Location_0\n", s[1]);
				Assert.Contains("LevelButton: 2\n", s[1]);
				Assert.DoesNotContain("ResultsPanel", s[1]);
				Assert.StartsWith("Shop\n", s[2]);
			}
			// With level two open, Continue replays it and Exit leads to the shop.
			Ends("Exit", "Replay", "Continue", "Exit");

			d.levels[1] = 2;
			for (int i = 0; i < 3; i++) d.task0[1, i] = true;
			s_SaveData.SaveCurrentProfile();
			// With the level marked done and its three goals reached, Replay replays it and
			// Continue leads to the shop.
			Ends("Replay", "Exit", "Replay", "Continue");
		}
	}

	[Fact]
	public void AwardsEarnedInPlay_PopUpOneAfterAnother_OverTheNextScene_KeptInTheProfile_ShownInTheAwardsPanel()
	{
		using (var home = new TempHome())
		{
			Profile();
			s_SaveData.SaveCurrentProfile();
			using (var s = new L.Session(home))
			{
				// nine shuffles, then seven idle seconds earn the turtle; the tenth shuffle's award waits for it
				Assert.Contains("panel NewAward\ntext NewAward/name: Turtle\ntext NewAward/description: Wait 7 seconds without making a move.\ntext NewAward/value: 7\n",
					s.Screen("wait 4\n" + string.Concat(Enumerable.Repeat("click Shuffle\nwait 1.2\n", 9)) + "wait 7"));
				Assert.Contains("NewAward/name: Turtle\n", s.Screen("click Shuffle\nwait 1"));
				string screen = "";
				for (int i = 0; i < 20 && !(screen = s.Screen("wait 0.2")).Contains("NewAward/name: Shuffler\n"); i++) { }
				Assert.Contains("NewAward/name: Shuffler\n", screen);
				screen = s.Screen("click Pause\nwait 0.5\nclick Exit\nwait 0.5\nclick Yes\nwait 1.5");
				Assert.StartsWith("scene MainMenu\n", screen);
				Assert.Contains("NewAward/name: Shuffler\n", screen);
				Assert.DoesNotContain("NewAward", s.Screen("wait 3"));
			}
			var saved = Saved();
			Assert.Equal((3, 3, 10), (saved.awards[8], saved.awards[7], saved.levelShufflesCount));

			string awards = Game.Run(home, "wait 8\nclick Achievements\nwait 1\nscreen\n");
			Assert.Contains("award 7: medal 3 of 3, progress 100%\n", awards);
			Assert.Contains("award 8: medal 3 of 3, progress 100%\n", awards);
		}
	}

	[Fact]
	public void LastLevelOfHard_ExitLeadsToTheMenuAndCreditsWithTheFinalMessages_HardMarkedCompleted_HardcoreOpens()
	{
		using (var home = new TempHome())
		{
			var p = Profile();
			p.difficulty = 1;
			p.completedDifficulties[0] = true;
			// Every level of difficulty index 1 except the last is done (2), and the last one is
			// open (1). Index 0 is already marked completed.
			for (int i = 0; i < 60; i++) p.data[1].levels[i] = i < 59 ? 2 : 1;
			s_SaveData.SaveCurrentProfile();
			// CompleteCheat in the pause menu ends the level at once. The following Continue
			// clicks pass through the results, the final messages and the credits.
			var s = Game.Screens(Game.Run(home, "wait 4\nclick Pause\nwait 0.5\nclick CompleteCheat\nwait 6\nscreen\nclick Continue\nwait 5\nscreen\n"
				+ "click Continue\nwait 1\nscreen\nclick Continue\nwait 3\nscreen\nclick Close\nwait 2\nclick Play\nwait 2\nscreen\n", "--level", "59", "--cheats"));
			Assert.Contains("earned: stage_0, medal\n", s[0]);
			// Replay is printed as disabled on this last level.
			Assert.Contains("button Results/ResultsPanel/Replay: Replay (disabled)\n", s[0]);
			Assert.StartsWith("MainMenu\n", s[1]);
			Assert.Contains("panel Credits\n", s[1]);
			Assert.Contains("text Message/txt: Congratulations! You have finished the game.\n", s[1]);
			Assert.Contains("text Message/txt: Hardcore is now unlocked. Try it if you dare!\n", s[2]);
			Assert.DoesNotContain("Message", s[3]);
			Assert.Contains("text Credits/scroll/title: Programming\n", s[3]);
			Assert.Contains("panel NewGame\n", s[4]);
			Assert.Contains("button NewGame/Hardcore: Hardcore\n", s[4]);
			var saved = Saved();
			// Index 1 is now completed too. difficultyWasChosen was reset, so Play asks for a
			// difficulty again, as s[4] shows.
			Assert.Equal(new[] { true, true, false }, saved.completedDifficulties);
			Assert.False(saved.difficultyWasChosen);
			// The tutorial flag set off by Profile is kept through the end of the difficulty.
			Assert.False(saved.tutorial);
		}
	}

	[Fact]
	public void CheatButtonsOnlyWithCheats_OpenTheResultsAtOnce_ReachTheNextGoal_OrCompleteAllWithTheBonusTask()
	{
		using (var home = new TempHome())
		{
			var d = Profile().data[0];
			d.levels[0] = 2;
			s_SaveData.SaveCurrentProfile();
			// Without --cheats, the pause menu shows no cheat buttons.
			Assert.DoesNotContain("Cheat", Game.Run(home, "wait 4\nclick Pause\nwait 0.5\nscreen\n", "--level", "1"));

			var s = Game.Screens(Game.Run(home, "wait 4\nclick Pause\nwait 0.5\nscreen\nclick ResultsCheat\nwait 0.5\nscreen\nwait 5\nclick Continue\nwait 5\n"
				+ "click Pause\nwait 0.5\nclick CompleteCheat\nwait 6\nscreen\n", "--level", "1", "--cheats"));
			foreach (var b in new[] { "ResultsCheat", "CompleteCheat", "CompleteGoldCheat" })
				Assert.Contains("button IGM/PauseMenu/cheats/" + b + ": " + b + "\n", s[0]);
			Assert.Contains("panel Results/ResultsPanel\n", s[1]);
			// ResultsCheat opens the results while the clock still shows fifty-some seconds.
			Assert.Contains("timeTxt: 0:5", s[1]);
			// After Continue replays the level, CompleteCheat reaches only the next goal: 3 runes
			// and stage_0.
			Assert.Contains("text Results/ResultsPanel/panel_0/runes: 3\n", s[2]);
			Assert.Contains("earned: stage_0\n", s[2]);
			Assert.Contains("button Results/ResultsPanel/Exit: Exit\n", s[2]);

			// On level index 3, CompleteGoldCheat completes every goal together with the bonus
			// task.
			s = Game.Screens(Game.Run(home, "wait 4\nclick Pause\nwait 0.5\nclick CompleteGoldCheat\nwait 6\nscreen\n", "--level", "3", "--cheats"));
			Assert.Contains("text Results/ResultsPanel/panel_1/task1Caption: Bonus task done\n", s[0]);
			Assert.Contains("earned: stage_0, medal, task1Stage, medal_1\n", s[0]);
			var saved = Saved().data[0];
			// Level 1's first goal is reached and its second is not. Level 3 is stored as 3 with
			// its bonus task done, and there are two coins in all.
			Assert.Equal((true, false, 3, true, 2), (saved.task0[1, 0], saved.task0[1, 1], saved.levels[3], saved.task1[3], saved.coins));
		}
	}
}

/*
 * Reads the printed board as a grid of two-letter cells, a colour letter and then a type letter,
 * and works out real moves from it. Matched finds runs of three, Swapped copies a board with two
 * cells exchanged, and Moves tries every neighbouring swap against Matched. Session keeps one
 * program running across calls, so a test can read the board, choose a move and click it. Game.Run
 * is used where the commands are known in advance. Home saves the profile before any start,
 * because the launched program reads it from disk.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Xunit;

/// <summary>
/// Playing a level opened with --level: `screen` prints the board (a row a line, a cell as colour
/// and type letters), which the tests read to pick real moves.
/// </summary>
public class LevelTests
{
	/// <summary>A running game: each call types commands and returns what they printed.</summary>
	internal sealed class Session : IDisposable
	{
		/// <summary>
		/// The running program. Its input stays open until Dispose, so later Screen calls keep
		/// typing into the same game.
		/// </summary>
		readonly Process p;

		public Session(TempHome home, int level = 0) { p = Game.Start(home, "--level", level.ToString()); }

		public string Screen(string commands)
		{
			// The program does not know mark, so the error line it prints ends this call's output.
			// Without it, ReadLine would block waiting for output that never comes.
			p.StandardInput.Write(commands + "\nscreen\nmark\n");
			p.StandardInput.Flush();
			var sb = new StringBuilder();
			// Reading stops at that error line or at the end of output, and the error line itself
			// is left out.
			for (string l; (l = p.StandardOutput.ReadLine()) != null && l != "? unknown command: mark";) sb.AppendLine(l);
			return sb.ToString();
		}

		public void Dispose()
		{
			// Closing input ends the command stream. The program then gets up to 60 seconds to
			// exit before the process is disposed.
			p.StandardInput.Close();
			p.WaitForExit(60000);
			p.Dispose();
		}
	}

	/// <summary>
	/// Each row line is cut after its first colon, trimmed and split on spaces, so b[y][x] is
	/// column x of row y. For example, "row 0: Yw Rs" gives b[0] = {"Yw", "Rs"}.
	/// </summary>
	internal static string[][] Board(string screen) =>
		screen.Split('\n').Where(l => l.StartsWith("row ")).Select(l => l.Substring(l.IndexOf(':') + 1).Trim().Split(' ')).ToArray();

	/// <summary>
	/// Keeps only the row lines, so two screens can be compared by their boards alone.
	/// </summary>
	internal static string Rows(string screen) => string.Join("\n", screen.Split('\n').Where(l => l.StartsWith("row ")));

	/// <summary>The cells in lines of three or more of one colour (lava, rock and walls never match).</summary>
	internal static HashSet<(int x, int y)> Matched(string[][] b)
	{
		// For each cell and for both directions, right and down, n counts how far a run of the
		// start cell's colour reaches. The board is taken as 8 by 8.
		var res = new HashSet<(int, int)>();
		for (int y = 0; y < 8; y++)
			for (int x = 0; x < 8; x++)
				foreach (var (dx, dy) in new[] { (1, 0), (0, 1) })
				{
					// A cell ends the run if its type letter is '-', 'l', 'k' or 'w' or if its
					// colour differs. The start cell is checked too, so a start cell of one of
					// those types gives n = 0.
					int n = 0;
					while (x + dx * n < 8 && y + dy * n < 8 && "-lkw".IndexOf(b[y + dy * n][x + dx * n][1]) < 0 && b[y + dy * n][x + dx * n][0] == b[y][x][0]) n++;
					// Only runs of three or more are added. For example, one colour at x = 2, 3
					// and 4 adds those three cells. The tails of the same run that start at x = 3
					// and x = 4 are shorter than three and add nothing.
					for (int i = 0; n >= 3 && i < n; i++) res.Add((x + dx * i, y + dy * i));
				}
		return res;
	}

	internal static string[][] Swapped(string[][] b, (int x0, int y0, int x1, int y1) m)
	{
		// Each row is cloned, so the board passed in stays unchanged. The tuple assignment then
		// exchanges the two cells in the copy.
		var c = b.Select(r => (string[])r.Clone()).ToArray();
		(c[m.y0][m.x0], c[m.y1][m.x1]) = (c[m.y1][m.x1], c[m.y0][m.x0]);
		return c;
	}

	/// <summary>Swaps of two movable neighbours (not walls, roots or ice) of different colours that make a match (or, with false, make none).</summary>
	internal static List<(int x0, int y0, int x1, int y1)> Moves(string[][] b, bool matching)
	{
		var res = new List<(int, int, int, int)>();
		// Each cell is paired only with its right and lower neighbours, so every adjacent pair is
		// tried once. Both cells need a type letter outside '-', 'w', 'r' and 'f', and their
		// colours must differ. The swap is kept when "makes a match" equals the matching flag.
		for (int y = 0; y < 8; y++)
			for (int x = 0; x < 8; x++)
				foreach (var m in new[] { (x, y, x + 1, y), (x, y, x, y + 1) })
					if (m.Item3 < 8 && m.Item4 < 8 && "-wrf".IndexOf(b[y][x][1]) < 0 && "-wrf".IndexOf(b[m.Item4][m.Item3][1]) < 0 && b[y][x][0] != b[m.Item4][m.Item3][0]
						&& Matched(Swapped(b, m)).Count > 0 == matching)
						res.Add(m);
		return res;
	}

	/// <summary>
	/// The first click selects a cell and the second one clicks its neighbour. For example,
	/// (2,3,3,3) gives "click cell_2_3" followed by "click cell_3_3".
	/// </summary>
	internal static string Click((int x0, int y0, int x1, int y1) m) => $"click cell_{m.x0}_{m.y0}\nclick cell_{m.x1}_{m.y1}";

	/// <summary>
	/// Trims every line and returns the text after the first line that starts with label. Returns
	/// null when no line does, which makes Score's parse throw.
	/// </summary>
	internal static string Value(string screen, string label) =>
		screen.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(label))?.Substring(label.Length);

	internal static int Score(string screen) => int.Parse(Value(screen, "text Game/Score/scoreTxt: "));

	internal static string Time(string screen) => Value(screen, "text Gui/Watches/timeTxt: ");

	/// <summary>
	/// Checks that the board has settled. No cell prints as "--" (a piece in motion), no match is
	/// left over, and at least one matching move exists.
	/// </summary>
	static void AssertStill(string screen)
	{
		var b = Board(screen);
		Assert.DoesNotContain("--", Rows(screen));
		Assert.Empty(Matched(b));
		Assert.NotEmpty(Moves(b, true));
	}

	/// <summary>A new home with a profile (the one --level loads) whose tutorials are off.</summary>
	static TempHome Home()
	{
		var home = new TempHome();
		// The tutorial flag is turned off on the current profile and saved before any program
		// starts, so the level opens without tutorials.
		s_SaveData.CreateNewProfile("Ann");
		s_Player.saveData.tutorial = false;
		s_SaveData.SaveCurrentProfile();
		return home;
	}

	[Fact]
	public void StartsWithItsAnimation_ThenTimeRunsAndInputOpens_OnABoardWithoutMatchesButWithAMove()
	{
		using (var home = Home())
		{
			// After splitting on the scene name, screens[1] is taken one second in, before input
			// opens, and screens[2] four seconds in. The clock still shows the full 1:00 until it
			// starts running.
			string[] screens = Game.Run(home, "wait 1\nclick cell_2_3\nscreen\nwait 3\nclick cell_2_3\nscreen\n", "--level", "0").Split("scene Location_0");
			Assert.Equal("1:00", Time(screens[1]));
			Assert.DoesNotContain("selected", screens[1]);
			Assert.NotEqual("1:00", Time(screens[2]));
			Assert.Contains("selected 2,3", screens[2]);
			AssertStill(screens[2]);
		}
	}

	[Fact]
	public void SwapThatMatches_KillsTheLine_RefillsTheBoard_ScoresAndCollectsSpecialRunes()
	{
		using (var home = Home())
		using (var s = new Session(home))
		{
			var b = Board(s.Screen("wait 4"));
			var moves = Moves(b, true);
			// a move whose line holds a special rune, if the board has one
			var m = moves.OrderByDescending(x => Matched(Swapped(b, x)).Count(c => Swapped(b, x)[c.y][c.x][1] == 's')).First();
			var killed = Matched(Swapped(b, m));
			int specials = killed.Count(c => Swapped(b, m)[c.y][c.x][1] == 's');

			string after = s.Screen(Click(m) + "\nwait 4");
			AssertStill(after);
			// Each killed cell is worth at least 25 and each special rune another 475. Chains
			// after the refill can add more, hence >=. For example, three cells with one rune need
			// at least 75 + 475 = 550.
			Assert.True(Score(after) >= 25 * killed.Count + 475 * specials, after);
			Assert.True(int.Parse(Value(after, "text Gui/RunesPlace/runes: ")) >= specials);
		}
	}

	[Fact]
	public void ChainedMatchesRaiseTheComboUntilItsTextShows()
	{
		using (var home = Home())
		using (var s = new Session(home))
		{
			string screen = s.Screen("wait 4");
			// At most 16 moves are made, and the loop stops as soon as a screen shows the combo
			// text.
			for (int i = 0; i < 16 && !screen.Contains("Combo x"); i++)
			{
				// moves low on the board leave the most pieces to fall
				var m = Moves(Board(screen), true).OrderByDescending(x => x.y1).First();
				// The 2.5 second wait lets the falling pieces settle before the next board is
				// read.
				screen = s.Screen(Click(m) + "\nwait 2.5");
			}
			Assert.Contains("text ComboText/combo/txt: Combo x", screen);
		}
	}

	[Fact]
	public void SwapThatMatchesNothing_GoesBack()
	{
		using (var home = Home())
		using (var s = new Session(home))
		{
			string before = s.Screen("wait 4");
			var m = Moves(Board(before), false).First();
			// After 0.1 seconds both cells are still in motion, so they print as "--".
			var moving = Board(s.Screen(Click(m) + "\nwait 0.1"));
			Assert.Equal("--", moving[m.y0][m.x0]);
			Assert.Equal("--", moving[m.y1][m.x1]);
			string after = s.Screen("wait 1");
			// One second later both pieces are back. The rows match those from before the swap and
			// no score was made.
			Assert.Equal(Rows(before), Rows(after));
			Assert.Equal(0, Score(after));
		}
	}

	[Fact]
	public void AfterThreeIdleSecondsTheHintShowsAMove_ASwapHidesIt()
	{
		using (var home = Home())
		using (var s = new Session(home))
		{
			string screen = s.Screen("wait 7");
			// The text after "hint " is split on spaces and commas into four numbers, read in a
			// move tuple's order.
			int[] h = Value(screen, "hint ").Split(' ', ',').Select(int.Parse).ToArray();
			var m = (h[0], h[1], h[2], h[3]);
			Assert.Contains(m, Moves(Board(screen), true));
			// Any line that still contains "hint" after the swap fails this check.
			Assert.DoesNotContain("hint", s.Screen(Click(m) + "\nwait 2"));
		}
	}

	[Fact]
	public void ShuffleButton_GivesTheMovablePiecesNewColours()
	{
		using (var home = Home())
		using (var s = new Session(home))
		{
			string before = s.Screen("wait 4");
			string after = s.Screen("click Shuffle\nwait 2");
			// The shuffle must change at least one cell, and it must still leave a settled board
			// with a move.
			Assert.NotEqual(Rows(before), Rows(after));
			AssertStill(after);
		}
	}

	[Fact]
	public void TasksAndTheLevelNumberOpenTheGoals_WhichStopTheTimeUntilClosed()
	{
		using (var home = Home())
		using (var s = new Session(home))
		{
			string open = s.Screen("wait 4\nclick Tasks\nwait 0.5");
			Assert.Contains("panel Popup/PopupWindow", open);
			Assert.Contains("text Popup/PopupWindow/panel_0/stage_2/txt: 9", open);
			// An equal time across two seconds shows the clock is stopped while the goals are
			// open.
			Assert.Equal(Time(open), Time(s.Screen("wait 2")));
			string closed = s.Screen("click Close\nwait 2");
			Assert.DoesNotContain("PopupWindow", closed);
			Assert.NotEqual(Time(open), Time(closed));
			// The level number button opens the same goals, and the Cancel key closes them.
			Assert.Contains("panel Popup/PopupWindow", s.Screen("click LevelButton\nwait 0.5"));
			Assert.DoesNotContain("PopupWindow", s.Screen("key Cancel\nwait 0.5"));
		}
	}

	[Fact]
	public void PauseMenu_StopsTime_ContinueResumes_ReplayRestarts_ExitGoesToTheShop()
	{
		using (var home = Home())
		{
			// The progress is set and saved before the Session starts, because the program reads
			// the profile when it launches.
			s_Player.saveData.data[0].levels[0] = 2;
			s_SaveData.SaveCurrentProfile();
			using (var s = new Session(home))
			{
				string paused = s.Screen("wait 4\nkey Cancel\nwait 0.5");
				Assert.Contains("panel IGM/PauseMenu", paused);
				Assert.Equal(Time(paused), Time(s.Screen("wait 2")));
				string resumed = s.Screen("click Continue\nwait 2");
				Assert.DoesNotContain("PauseMenu", resumed);
				Assert.NotEqual(Time(paused), Time(resumed));

				Assert.Contains("panel Message", s.Screen("wait 2\nclick Pause\nwait 0.5\nclick Replay\nwait 1"));
				string replayed = s.Screen("click Yes\nwait 4");
				Assert.Contains("scene Location_0", replayed);
				// Both times are in the same m:ss form, so comparing them as strings orders them.
				// The restarted level shows more time left than the resumed one, for example
				// "0:58" against "0:50".
				Assert.True(string.CompareOrdinal(Time(replayed), Time(resumed)) > 0, Time(replayed) + " after " + Time(resumed));

				Assert.Contains("panel Message", s.Screen("click Pause\nwait 0.5\nclick Exit\nwait 1"));
				// The shop may be printed either as loaded or only as requested.
				Assert.Matches("(scene|requested) Shop", s.Screen("click Yes\nwait 4"));
			}
		}
	}

	[Fact]
	public void WhenTheTimeRunsOut_LevelCompleteShows_ThenTheResultsOpenAndItHides()
	{
		using (var home = Home())
		{
			// The first screen comes after 65 seconds, past the one-minute clock. The second comes
			// five seconds later, once the results have replaced the message.
			string[] screens = Game.Run(home, "wait 65\nscreen\nwait 5\nscreen\n", "--level", "0").Split("scene Location_0");
			Assert.Contains("text LevelComplete(Clone)/txt: Level complete!", screens[1]);
			Assert.Contains("panel Results/ResultsPanel", screens[2]);
			Assert.DoesNotContain("Level complete!", screens[2]);
		}
	}
}

using System;
using System.Linq;
using Xunit;
using static LevelTests;

/// <summary>
/// Bonus runes, the bonus orb's bonuses, obstacles and the bonus tasks, played on levels opened
/// with --level by a profile whose upgrades were bought first; the moves are read from the board.
/// </summary>
public class BonusTests
{
	const string Colours = "RBYGVC";

	/// <summary>The profile --level loads, with these upgrades bought (index, level).</summary>
	static void Buy(params (int upgrade, int level)[] upgrades)
	{
		s_SaveData.CreateNewProfile("Ann");
		foreach (var (u, l) in upgrades) s_Player.saveData.data[0].upgrades[u] = l;
		s_SaveData.SaveCurrentProfile();
	}

	/// <summary>The cells a move kills, as they are after the swap (colour and type letters).</summary>
	static string[] Killed(string[][] b, (int x0, int y0, int x1, int y1) m) =>
		Matched(Swapped(b, m)).Select(c => Swapped(b, m)[c.y][c.x]).ToArray();

	/// <summary>
	/// Plays the best-ranked matching move until the best one ranks at least 100 (at most 30
	/// moves); returns the still screen before that move, and the move.
	/// </summary>
	static (string screen, (int x0, int y0, int x1, int y1) move) Find(Session s, Func<string[][], (int x0, int y0, int x1, int y1), int> rank)
	{
		string screen = s.Screen("wait 4");
		for (int i = 0; i < 30; i++)
		{
			var b = Board(screen);
			var m = Moves(b, true).OrderByDescending(x => rank(b, x)).First();
			if (rank(b, m) >= 100) return (screen, m);
			screen = s.Screen(Click(m) + "\nwait 3");
		}
		throw new Xunit.Sdk.XunitException("no wanted move in 30:\n" + screen);
	}

	/// <summary>
	/// Plays the best-ranked move, or shuffles when none ranks above 0, until a screen (taken every
	/// half second) shows done; at most 40 times.
	/// </summary>
	static string PlayUntil(Session s, Func<string[][], (int x0, int y0, int x1, int y1), int> rank, Func<string, bool> done)
	{
		string screen = s.Screen("wait 4");
		for (int i = 0; i < 40; i++)
		{
			var b = Board(screen);
			var m = Moves(b, true).OrderByDescending(x => rank(b, x)).First();
			screen = s.Screen(rank(b, m) > 0 ? Click(m) : "click Shuffle");
			for (int t = 0; t < 6; t++)
				if (done(screen = s.Screen("wait 0.5"))) return screen;
		}
		throw new Xunit.Sdk.XunitException("not done in 40 moves:\n" + screen);
	}

	static int Empty(string screen) => Board(screen).Sum(r => r.Count(c => c == "--"));

	static int Seconds(string screen) => Time(screen).Split(':').Select(int.Parse).Aggregate((m, sec) => m * 60 + sec);

	static int Runes(string screen) => int.Parse(Value(screen, "text Gui/RunesPlace/runes: "));

	/// <summary>
	/// With the upgrade of a bonus rune bought, plays until a move kills a rune of that type (made by
	/// lines of four if none drops), makes it, and returns the still screen before, the move and the
	/// screen the wait after it.
	/// </summary>
	static (string before, (int x0, int y0, int x1, int y1) move, string after) BonusRuneMove(int upgrade, char type, string wait)
	{
		using (var home = new TempHome())
		{
			Buy((upgrade, 1));
			using (var s = new Session(home))
			{
				var (screen, m) = Find(s, (b, x) => Killed(b, x).Count(c => c[1] == type) * 100 + Killed(b, x).Length);
				return (screen, m, s.Screen(Click(m) + "\nwait " + wait));
			}
		}
	}

	[Fact]
	public void BurningRune_ExplodesTheCellsAroundIt()
	{
		var (before, m, after) = BonusRuneMove(2, 'b', "1");
		// the line (one of its cells may become a new bonus rune) and the 5 cells of upgrade 2
		Assert.True(Empty(after) >= Killed(Board(before), m).Length - 1 + 5);
	}

	[Fact]
	public void HolyRune_KillsLinesOfFourInTheFourDirections()
	{
		var (before, m, after) = BonusRuneMove(9, 'h', "1");
		var swapped = Swapped(Board(before), m);
		var holy = Matched(swapped).First(c => swapped[c.y][c.x][1] == 'h');
		var board = Board(after);
		for (int d = -3; d <= 3; d++)
		{
			if (holy.x + d >= 0 && holy.x + d < 8) Assert.Equal("--", board[holy.y][holy.x + d]);
			if (holy.y + d >= 0 && holy.y + d < 8) Assert.Equal("--", board[holy.y + d][holy.x]);
		}
	}

	[Fact]
	public void ElectricRune_ChainsToRunesOfItsColour()
	{
		// the line, then 7 arcs, each faster than the last: all are done 3.3 s after the swap
		var (before, m, after) = BonusRuneMove(8, 'e', "3.3");
		char colour = Killed(Board(before), m).First(c => c[1] == 'e')[0];
		int Count(string screen) => Board(screen).Sum(r => r.Count(c => c[0] == colour));
		Assert.True(Count(after) <= Count(before) - Killed(Board(before), m).Length - 2, Rows(after));
	}

	[Fact]
	public void TimeRune_SendsSecondsToTheWatch()
	{
		// upgrade 11 adds 3 s, 1.4 s after the swap
		var (before, _, after) = BonusRuneMove(11, 't', "1.6");
		Assert.True(Seconds(after) > Seconds(before));
	}

	[Theory]
	[InlineData(0, 0, "asteroids")]
	[InlineData(1, 1, "runeHunters")]
	[InlineData(2, 4, "scoreImpulses 3")]
	[InlineData(3, 6, "timeImpulses 1")]
	[InlineData(4, 13, "bonusImpulses")]
	[InlineData(5, 5, "paintDrops")]
	public void BonusOrb_ThreeMatchesOfABoughtColourFireItsBonus(int colour, int upgrade, string flying)
	{
		using (var home = new TempHome())
		{
			Buy((upgrade, 1));
			using (var s = new Session(home))
			{
				string fired = PlayUntil(s, (b, x) => Killed(b, x).Count(c => c[0] == Colours[colour]), x => Value(x, "flying").Contains(flying));
				string done = s.Screen("wait 3");
				if (colour == 1) Assert.True(Runes(done) > Runes(fired));
				if (colour == 2) Assert.True(Score(done) >= Score(fired) + 3 * 750);
				if (colour == 3) Assert.True(Seconds(done) > Seconds(fired));
			}
		}
	}
}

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

	/// <summary>The profile --level loads, with the tutorials off and these upgrades bought (index, level).</summary>
	static void Buy(params (int upgrade, int level)[] upgrades)
	{
		s_SaveData.CreateNewProfile("Ann");
		s_Player.saveData.tutorial = false;
		foreach (var (u, l) in upgrades) s_Player.saveData.data[0].upgrades[u] = l;
		s_SaveData.SaveCurrentProfile();
	}

	static TempHome Home()
	{
		var home = new TempHome();
		Buy();
		return home;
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
	/// half second) shows done; at most 40 times. Returns the still screen before that move, and
	/// the screen that showed done.
	/// </summary>
	static (string before, string done) PlayUntil(Session s, Func<string[][], (int x0, int y0, int x1, int y1), int> rank, Func<string, bool> done, string start = "wait 4")
	{
		string screen = s.Screen(start);
		for (int i = 0; i < 40; i++)
		{
			string before = screen;
			var b = Board(before);
			var m = Moves(b, true).OrderByDescending(x => rank(b, x)).First();
			screen = s.Screen(rank(b, m) > 0 ? Click(m) : "click Shuffle");
			for (int t = 0; t < 6; t++)
				if (done(screen = s.Screen("wait 0.5"))) return (before, screen);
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
		using (var home = Home())
		{
			Buy((upgrade, 1));
			using (var s = new Session(home))
			{
				var (screen, m) = Find(s, (b, x) => Killed(b, x).Count(c => c[1] == type) * 100 + Killed(b, x).Length);
				string after = s.Screen(Click(m) + "\nwait " + wait);
				// the three bonus runes whose upgrades are at zero are switched off: none drops, lines of four make none
				Assert.Equal(0, Count(screen + after, "bhet".Replace(type.ToString(), "")));
				return (screen, m, after);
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

	/// <summary>A line of four through a swapped special rune turns its nearest plain rune into the bonus rune, which lives though the match holds it.</summary>
	[Fact]
	public void LineOfFourThroughASpecialRune_ItsNearestRuneBecomesTheBonusRune()
	{
		using (var home = Home())
		{
			Buy((2, 1), (7, 4));
			var s = Game.Screens(Game.Run(home, "wait 4\nscreen\nclick cell_4_3\nclick cell_5_3\nwait 0.6\nscreen\n", "--level", "0", "--seed", "35"));
			// after the swap, B Bs B B down column 4 and R R R beside them in column 5
			Assert.Equal("Bs", Board(s[0])[3][5]);
			Assert.Equal("Rb", Board(s[1])[4][5]);
		}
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
		using (var home = Home())
		{
			Buy((upgrade, 1));
			using (var s = new Session(home))
			{
				string fired = PlayUntil(s, (b, x) => Killed(b, x).Count(c => c[0] == Colours[colour]), x => Value(x, "flying").Contains(flying)).done;
				string done = s.Screen("wait 3");
				if (colour == 1) Assert.True(Runes(done) > Runes(fired));
				if (colour == 2) Assert.True(Score(done) >= Score(fired) + 3 * 750);
				if (colour == 3) Assert.True(Seconds(done) > Seconds(fired));
			}
		}
	}

	static int Count(string screen, string types) => Board(screen).Sum(r => r.Count(c => types.IndexOf(c[1]) >= 0));

	[Fact]
	public void AsteroidsAimedByUpgrade12_DestroyLavaAndRock_WhichMatchesNeverKill()
	{
		using (var home = Home())
		{
			Buy((0, 1), (12, 2));
			using (var s = new Session(home, 4))
			{
				// red matches until the asteroids fly while lava or rock is on the board
				var (before, fired) = PlayUntil(s, (b, x) => Killed(b, x).Count(c => c[0] == 'R'),
					x => Value(x, "flying").Contains("asteroids") && Count(x, "lk") > 0);
				int obstacles = Count(before, "lk");
				Assert.Contains(Enumerable.Range(0, 6), t => Count(s.Screen("wait 0.25"), "lk") <= obstacles - Math.Min(2, obstacles));
			}
		}
	}

	[Theory]
	[InlineData(1, 'w')]
	[InlineData(2, 'r')]
	[InlineData(3, 'f')]
	public void Obstacles_WallsLoseDefenceToMatchesBeside_RootsToMatchesThrough_IceBreaks(int level, char type)
	{
		using (var home = Home())
		using (var s = new Session(home, level))
		{
			// walls, roots or ice stand on the four bottom corners, walls and roots with defence 2
			Func<string[][], (int x0, int y0, int x1, int y1), int> rank = (b, m) =>
			{
				var sw = Swapped(b, m);
				return Matched(sw).Count(c => type != 'w' ? sw[c.y][c.x][1] == type
					: new[] { (0, 1), (1, 0), (0, -1), (-1, 0) }.Any(d => c.y + d.Item2 == 7 && c.x + d.Item1 >= 0 && c.x + d.Item1 < 8 && sw[7][c.x + d.Item1][1] == 'w'));
			};
			if (type == 'f')
			{
				PlayUntil(s, rank, x => Count(x, "f") < 4);
				return;
			}
			PlayUntil(s, rank, x => Value(x, "defence").Contains(":1"));
			// the second hit breaks a wall (its cell fills again) or turns the roots into a plain rune
			string broken = PlayUntil(s, rank, x => Value(x, "defence").Split(' ', StringSplitOptions.RemoveEmptyEntries).Length < 4, "wait 2").done;
			Assert.True(Count(broken, "" + type) < 4, Rows(broken));
		}
	}

	[Fact]
	public void UpgradesAtLevelStart_MoreSpecialRunesAndMoreSeconds()
	{
		using (var home = Home())
		{
			string plain = Game.Run(home, "wait 1\nscreen\n", "--level", "0");
			Buy((7, 1), (10, 1));
			string upgraded = Game.Run(home, "wait 1\nscreen\n", "--level", "0");
			Assert.Equal(("1:00", 4), (Time(plain), Count(plain, "s")));
			Assert.Equal(("1:05", 5), (Time(upgraded), Count(upgraded, "s")));
		}
	}

	[Fact]
	public void Frog_EatsTheSpidersThatReachItsRow_CountsThemAndKeepsTheMostInTheProfile()
	{
		using (var home = Home())
		{
			Buy();
			using (var s = new Session(home, 3))
			{
				// kill runes under spiders so that they drop to the bottom row, but not the spiders
				PlayUntil(s, (b, m) =>
				{
					var sw = Swapped(b, m);
					return Matched(sw).Sum(c => sw[c.y][c.x][1] == 'p' ? -10 : Enumerable.Range(0, c.y).Count(y => sw[y][c.x][1] == 'p'));
				}, x => Value(x, "text Game/Task1_0/txt: ") != "0/5");
				s.Screen("wait 70");
			}
			Assert.True(s_SaveData.LoadProfileData(s_SaveData.lastProfile).maxSpidersKilled >= 1);
		}
	}

	[Fact]
	public void Segments_FoundUnderKilledRunes_FlyToTheirPlace()
	{
		using (var home = Home())
		using (var s = new Session(home, 15))
		{
			Assert.Equal("0/5", Value(s.Screen("wait 1"), "text Game/Task1_1/txt: "));
			PlayUntil(s, (b, m) => Killed(b, m).Length, x => Value(x, "text Game/Task1_1/txt: ") == "1/5");
			Assert.Equal(" segments 1", Value(s.Screen("wait 1"), "flying"));
		}
	}

	[Fact]
	public void ScoreTask_ProgressFollowsTheScore()
	{
		using (var home = Home())
		using (var s = new Session(home, 27))
		{
			PlayUntil(s, (b, m) => Killed(b, m).Length, x => Score(x) > 0);
			// once the board is still and the score panel has counted up
			string screen = s.Screen("wait 3");
			for (string last = ""; Score(screen) + "" != last; screen = s.Screen("wait 1")) last = Score(screen) + "";
			Assert.Equal(Score(screen) + "/5000", Value(screen, "text Game/Task1_2/txt: "));
		}
	}

	[Fact]
	public void Platforms_MatchesOnThemWearThemDown_BrokenOnesCount()
	{
		using (var home = Home())
		using (var s = new Session(home, 39))
		{
			// "platforms 1,1:2 6,1:2 ...": the cells that hold one, and their defence
			string[] Platforms(string x) => Value(x, "platforms").Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string screen = s.Screen("wait 1");
			Assert.Equal(12, Platforms(screen).Count(p => p.EndsWith(":2")));
			var on = Platforms(screen).Select(p => p.Split(',', ':').Select(int.Parse).ToArray()).Select(p => (p[0], p[1])).ToHashSet();
			Func<string[][], (int x0, int y0, int x1, int y1), int> rank = (b, m) => Matched(Swapped(b, m)).Count(on.Contains);
			PlayUntil(s, rank, x => Value(x, "platforms").Contains(":1"));
			string broken = PlayUntil(s, rank, x => Value(x, "text Game/LevelsList/Level_3/Platforms/txt: ") == "1/5", "wait 2").done;
			Assert.Equal(11, Platforms(broken).Length);
		}
	}

	[Fact]
	public void IceGolem_ComesAndFreezesRunes_OrbBonusesHitIt()
	{
		using (var home = Home())
		{
			Buy((0, 1), (1, 1), (4, 1), (5, 1), (6, 1), (13, 1));
			using (var s = new Session(home, 51))
			{
				Assert.Contains("golem away", s.Screen("wait 1"));
				// it comes in after the start, then freezes a hop of runes from the right (ice stands on the
				// four bottom corners already)
				string frozen = s.Screen("wait 13");
				Assert.Contains("golem standing", frozen);
				Assert.True(Count(frozen, "f") > 4, Rows(frozen));
				// red matches fire the asteroids; a bonus that fires while it stands hits it, and one hit
				// (task_1 on Normal) beats it: it leaves
				PlayUntil(s, (b, m) => Killed(b, m).Count(c => c[0] == 'R'), x => Value(x, "text Game/Task1_4/txt: ") == "1/1", "wait 0");
				Assert.Contains("golem away", s.Screen("wait 3"));
			}
		}
	}
}

using System.Linq;
using Xunit;

/// <summary>The tutorials, from the start command with the profile's tutorial option on (a new profile's default).</summary>
public class TutorialTests
{

	const string ShopFirst = "text TutorialsList/ShopFirst/Stage_";

	/// <summary>
	/// After level 1 with the asteroid sphere owned (refunded for the guide): a click moves on, only
	/// the asteroid plus is let through, the purchase and a click on Play move on; the map opening
	/// behind the coins-left message shows the last stage, where only level 2 is let through.
	/// </summary>
	[Fact]
	public void ShopFirst_PreparedShop_StagesWaitForTheirActions()
	{
		using (var home = new TempHome())
		{
			s_SaveData.CreateNewProfile("Ann");
			s_Player.saveData.difficultyWasChosen = true;
			s_Player.saveData.data[0].levels[0] = 2;
			s_Player.saveData.data[0].upgrades[0] = 1;
			s_Player.saveData.data[0].coins = 2;
			s_SaveData.SaveCurrentProfile();
			var s = Game.Screens(Game.Run(home, "wait 8\nclick Play\nwait 3\nscreen\nclick Play\nwait 1\nclick Upgrade_2/plus\nwait 1\nscreen\n"
				+ "click Upgrade_0/plus\nwait 1\nscreen\nclick Play\nwait 1\nclick Yes\nwait 2\nscreen\nclick Level_0\nwait 1\nscreen\nclick Level_1\nwait 1\nscreen\n"));
			Assert.Contains("text Shop/coins: 3\n", s[0]);
			Assert.Contains("upgrade 0: o...\n", s[0]);
			Assert.Contains(ShopFirst + "0/panel/txt: Welcome to the shop! Coins buy upgrades here.\n", s[0]);
			Assert.Contains(ShopFirst + "1/panel/txt: Click the plus to buy your first upgrade.\n", s[1]);
			Assert.Contains("arrows: Shop/Upgrade_0/plus\n", s[1]);
			Assert.Contains("text Shop/coins: 3\n", s[1]);
			Assert.Contains("upgrade 2: o...\n", s[1]);
			Assert.Contains(ShopFirst + "3/panel/txt: Your hero wears it now. Click Play to open the map.\n", s[2]);
			Assert.Contains("upgrade 0: #... worn\n", s[2]);
			Assert.Contains(ShopFirst + "5/panel/txt: Click level 2 to choose it.\n", s[3]);
			Assert.StartsWith("Shop\npanel Map\n", s[4]);
			Assert.Contains(ShopFirst + "5/", s[4]);
			Assert.DoesNotContain("LevelPanel", s[4]);
			Assert.Contains("text Map/LevelPanel/title: Forest: level 2 of 60\n", s[5]);
			Assert.DoesNotContain("Tutorials", s[5]);
		}
	}

	const string Level0 = "text Game/LevelsList/Level_0/Level_0/Stage_";

	static string Line(string screen, string start) => screen.Split('\n').FirstOrDefault(l => l.StartsWith(start));


	/// <summary>
	/// Level 1 of a new profile: the tutorial opens after the start animation with the time held; a
	/// click moves on; other cells and the Shuffle button are blocked; the laid-out move, the drop
	/// with its forced colours (cyan, green, cyan in row 0), clicks, Tasks, a click in the goals and
	/// Close lead through the stages to the end, and the time runs again.
	/// </summary>
	[Fact]
	public void Level0_StagesWaitForTheirActions_ForcedDropColours_TimeHeld()
	{
		using (var home = new TempHome())
		{
			var s = Game.Screens(Game.Run(home, "wait 3\nscreen\nclick cell_0_0\nwait 1\nclick Shuffle\nwait 1\nclick cell_0_0\nwait 2\nscreen\n"
				+ "click cell_4_3\nwait 1\nclick cell_4_4\nwait 0.2\nscreen\nwait 3\nscreen\nclick cell_0_0\nwait 1\nclick cell_0_0\nwait 1\nclick cell_0_0\nwait 1\n"
				+ "click Tasks\nwait 1\nclick Close\nwait 1\nscreen\nclick cell_0_0\nwait 1\nclick Close\nwait 2\nscreen\n", "--level", "0"));
			Assert.Contains(Level0 + "0/panel/txt: Welcome! Match three runes of one colour to clear them.\n", s[0]);
			Assert.Contains(Level0 + "1/panel/txt: Click this rune.\n", s[1]);
			Assert.Contains("arrows: Game/LevelsList/Level_0/cell_4_3\n", s[1]);
			Assert.DoesNotContain("selected", s[1]);
			Assert.Equal(LevelTests.Rows(s[0]), LevelTests.Rows(s[1]));
			Assert.Equal("text Gui/Watches/timeTxt: 1:00", Line(s[1], "text Gui/Watches"));
			Assert.Contains(Level0 + "3/panel/txt: Well done! New runes fall from above.\n", s[2]);
			Assert.Contains(Level0 + "4/", s[3]);
			Assert.Equal("C. G. C.", Line(s[3], "row 0: ").Substring(13, 8));
			Assert.Contains(Level0 + "8/panel/txt: These are your goals for this level.\n", s[4]);
			Assert.Contains("panel Popup/PopupWindow\n", s[4]);
			Assert.DoesNotContain("Stage_", s[5]);
			Assert.DoesNotContain("PopupWindow", s[5]);
			Assert.NotEqual("text Gui/Watches/timeTxt: 1:00", Line(s[5], "text Gui/Watches"));

			// external texts replace the built-in tutorial steps
			System.IO.Directory.CreateDirectory(home.Path + "/game/Localization");
			System.IO.File.WriteAllText(home.Path + "/game/Localization/text.xml", "<?xml version=\"1.0\"?>\n<Texts><Tutorial tut_level_0_0=\"Hello.\"/></Texts>");
			Assert.Contains(Level0 + "0/panel/txt: Hello.\n", Game.Run(home, "wait 3\nscreen\n", "--level", "0", "--external-texts", "--data", home.Path + "/game/Data"));
		}
	}

	/// <summary>
	/// Level 13 (location 1's first, a bonus level for it): the laid-out first move clears runes over
	/// hidden segments; the stage after the move waits until they are found, the next shows them
	/// flying, and a click ends it.
	/// </summary>
	[Fact]
	public void Level12_FirstMoveFindsSegments_StageWaitsForThemFlying()
	{
		using (var home = new TempHome())
		{
			var s = Game.Screens(Game.Run(home, "wait 3\nclick cell_0_0\nwait 1\nscreen\nclick cell_4_3\nwait 1\nclick cell_4_4\nwait 0.1\nscreen\n"
				+ "wait 1\nscreen\nclick cell_0_0\nwait 1\nscreen\n", "--level", "12"));
			const string Level12 = "text Game/LevelsList/Level_0/Level_12/Stage_";
			Assert.Contains("arrows: Game/LevelsList/Level_0/cell_4_3\n", s[0]);
			Assert.Contains(Level12 + "3/", s[1]);
			Assert.Contains("text Game/Task1_1/txt: 0/5\n", s[1]);
			Assert.Contains(Level12 + "4/panel/txt: Found segments fly to their place. Find enough of them to finish the task.\n", s[2]);
			Assert.Contains("text Game/Task1_1/txt: 2/5\n", s[2]);
			Assert.Contains("flying segments 2\n", s[2]);
			Assert.DoesNotContain("Stage_", s[3]);
		}
	}

	/// <summary>The tutorial box of the pause menu's options ends the running tutorial, and the choice is kept.</summary>
	[Fact]
	public void TutorialOffInOptions_EndsTheRunningTutorial()
	{
		using (var home = new TempHome())
		{
			var s = Game.Screens(Game.Run(home, "wait 3\nkey Esc\nwait 1\nclick Options\nwait 1\nclick TutorialBox\nwait 0.5\nscreen\nclick Apply\nwait 1\nclick Continue\nwait 1\nclick cell_0_0\nwait 0.5\nscreen\n", "--level", "0"));
			Assert.Contains("checkbox TutorialBox: off", s[0]);
			Assert.DoesNotContain("Stage_", s[0]);
			Assert.Contains("selected 0,0", s[1]);
			Assert.DoesNotContain("Stage_", Game.Run(home, "wait 3\nscreen\n", "--level", "0"));
		}
	}

	/// <summary>
	/// Level 10 (one move on its board): the golem waits until the tutorial brings it in, then
	/// freezes the two runes of that move, its forced targets; the tutorial ends with the freeze,
	/// and as no move is left the hint tutorial opens: Shuffle mixes the board, two clicks end it.
	/// </summary>
	[Fact]
	public void Level9_GolemComesAndFreezesTheLastMove_HintTutorialFollows()
	{
		using (var home = new TempHome())
		{
			var s = Game.Screens(Game.Run(home, "wait 3\nscreen\nclick cell_0_0\nwait 1\nclick cell_0_0\nwait 4\nscreen\nclick cell_0_0\nwait 10\nscreen\n"
				+ "click Shuffle\nwait 2\nscreen\nclick cell_0_0\nwait 1\nclick cell_0_0\nwait 1\nscreen\n", "--level", "9"));
			Assert.Contains("Level_9/Stage_0/panel/txt: The golem is back.\n", s[0]);
			Assert.Contains("golem away\n", s[0]);
			Assert.Contains("Level_9/Stage_3/", s[1]);
			Assert.Contains("golem standing\n", s[1]);
			Assert.Equal("row 2: Y. G. B.", Line(s[1], "row 2: ").Substring(0, 15));
			Assert.Contains("text Hint_Tutorial(Clone)/Stage_0/panel/txt: No moves left! Click Shuffle to mix the runes.\n", s[2]);
			Assert.DoesNotContain("Level_9/Stage_", s[2]);
			Assert.Equal("row 2: Yf Gf B.", Line(s[2], "row 2: ").Substring(0, 15));
			Assert.Contains("Hint_Tutorial(Clone)/Stage_1/", s[3]);
			Assert.NotEqual(LevelTests.Rows(s[2]), LevelTests.Rows(s[3]));
			Assert.DoesNotContain("Stage_", s[4]);
		}
	}
}

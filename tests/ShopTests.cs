/*
 * Each test writes a profile with Profile, runs the game in a fresh temporary home from a script
 * of waits, clicks, hovers, keys and "screen" commands, and checks the screens it dumped. s[i] is
 * the dump of the i-th "screen" command. The first test runs the game a second time in the same
 * home to see that its purchases outlived the first run. The last test also reads the saved
 * profile back and checks the stored upgrade tier.
 */
using System.Linq;
using Xunit;

/// <summary>The Shop scene's jobs (shop and world map), from the main menu's Play with a completed level.</summary>
public class ShopTests
{

	/// <summary>A profile, loaded by the menu, with the difficulty chosen, the tutorials off, the first levels completed and the given coins.</summary>
	static void Profile(int completed, int coins)
	{
		s_SaveData.CreateNewProfile("Ann");
		s_Player.saveData.difficultyWasChosen = true;
		s_Player.saveData.tutorial = false;
		// Entries 0 to completed - 1 of data[0].levels are set to 2, so Profile(20, 0) sets levels
		// 0 through 19; completed must not exceed the array's length.
		for (int i = 0; i < completed; i++) s_Player.saveData.data[0].levels[i] = 2;
		s_Player.saveData.data[0].coins = coins;
		// The edits above are written with the current profile before the game is run from the
		// same home.
		s_SaveData.SaveCurrentProfile();
	}

	[Fact]
	public void BuySell_SavedForNextStart_MapOpens_LevelPanel_Play()
	{
		using (var home = new TempHome())
		{
			Profile(1, 3);
			// Seven screen commands give s[0] to s[6]: the shop with Upgrade_0 hovered; after
			// buying upgrades 0 and 4, with 4's minus hovered; after selling 4; the map, after No
			// and then Yes to the prompt from Play, with Level_13 hovered; Level_3's panel;
			// Level_13's panel; the level started from it.
			var s = Game.Screens(Game.Run(home, "wait 8\nclick Play\nwait 3\nhover Upgrade_0\nscreen\nclick Upgrade_0/plus\nclick Upgrade_4/plus\n"
				+ "hover Upgrade_4/minus\nscreen\nclick Upgrade_4/minus\nwait 1\nscreen\nclick Play\nwait 1\nclick No\nwait 0.5\nclick Play\nwait 1\nclick Yes\nwait 2\nhover Level_13\nwait 0.5\nscreen\n"
				+ "click Level_3\nwait 1\nscreen\nclick Back\nwait 0.5\nclick Level_13\nwait 1\nscreen\nclick Play\nwait 3\nscreen\n"));
			Assert.StartsWith("Shop", s[0]);
			Assert.Contains("text Shop/coins: 3\n", s[0]);
			Assert.Contains("text Shop/description: Asteroids: 5 asteroids strike the board. / Price: 1 coin\n", s[0]);
			Assert.Contains("upgrade 0: o...\n", s[0]);
			Assert.Contains("upgrade 4: .... unavailable\n", s[0]);
			// Coins trace as 3, then 1 after the two buys, then 2 after upgrade 4 is sold back for
			// 1 coin.
			Assert.Contains("text Shop/coins: 1\n", s[1]);
			Assert.Contains("text Shop/description: Sell for 1 coin.\n", s[1]);
			Assert.Contains("button Shop/Upgrade_0/minus: - (disabled)\n", s[1]);
			Assert.Contains("text Shop/coins: 2\n", s[2]);
			Assert.Contains("upgrade 0: #... worn\n", s[2]);
			Assert.Contains("upgrade 4: o...\n", s[2]);
			Assert.Contains("preview: c----------- ------------", s[2]);
			Assert.Contains("map: cooooooooooo oooooooo---- ------------", s[3]);
			Assert.Contains("text Map/LevelLabel/txt: 14\n", s[3]);
			Assert.Contains("text Map/LevelPanel/bonus/task_1: Feed 5 spiders to the frog\n", s[4]);
			Assert.Contains("text Map/LevelPanel/title: Swamp: level 14 of 60\n", s[5]);
			Assert.Contains("text Map/LevelPanel/runes/stage_2/txt: 15\n", s[5]);
			Assert.StartsWith("Location_1\n", s[6]);
			Assert.Contains("LevelButton: 14\n", s[6]);

			// A second run in the same home still shows 2 coins and upgrade 0 worn, so the buy and
			// the sale were saved, and Esc in the shop returns to the main menu.
			s = Game.Screens(Game.Run(home, "wait 8\nclick Play\nwait 3\nscreen\nkey Esc\nwait 3\nscreen\n"));
			Assert.Contains("text Shop/coins: 2\n", s[0]);
			Assert.Contains("upgrade 0: #... worn\n", s[0]);
			Assert.StartsWith("MainMenu", s[1]);
		}
	}

	[Fact]
	public void NoCoins_MapAtOnce_NextPackOpens_BlockedLevelStays_EscClosesPanelThenMap()
	{
		using (var home = new TempHome())
		{
			Profile(20, 0);
			// With 0 coins, Play in the shop opens the map with no message. Of the two Escs after
			// Level_25 is clicked, the first leaves the map panel up with the level panel closed,
			// and the second brings back the shop panel.
			var s = Game.Screens(Game.Run(home, "wait 8\nclick Play\nwait 3\nscreen\nclick Play\nwait 2\nscreen\nclick Level_40\nwait 1\nscreen\n"
				+ "click Level_25\nwait 1\nkey Esc\nwait 0.5\nscreen\nkey Esc\nwait 0.5\nscreen\n"));
			Assert.Contains("upgrade 0: oo..\n", s[0]);
			Assert.DoesNotContain("Message", s[1]);
			Assert.Contains("map: cccscccscccs sccscccsoooo oooooooooooo oooo-------- ------------\n", s[1]);
			Assert.Contains("player at level 21\n", s[1]);
			Assert.DoesNotContain("LevelPanel", s[2]);
			Assert.StartsWith("Shop\npanel Map\n", s[3]);
			Assert.DoesNotContain("LevelPanel", s[3]);
			Assert.StartsWith("Shop\npanel Shop\n", s[4]);
		}
	}

	[Fact]
	public void LastTier_BoughtAndSaved()
	{
		using (var home = new TempHome())
		{
			Profile(37, 6);
			// Six coins pay for the four clicks on Upgrade_0's plus, which take it from tier 0 to
			// tier 4.
			var s = Game.Screens(Game.Run(home, "wait 8\nclick Play\nwait 3\nclick Upgrade_0/plus\nclick Upgrade_0/plus\nclick Upgrade_0/plus\nclick Upgrade_0/plus\nwait 2\nscreen\n"));
			Assert.Contains("upgrade 0: #### worn\n", s[0]);
			// The saved profile is read back from disk to check that tier 4 was stored, not only
			// shown.
			Assert.Equal(4, s_SaveData.LoadProfileData(s_SaveData.lastProfile).data[0].upgrades[0]);
		}
	}
}

using System.Linq;
using Xunit;

/// <summary>The tutorials, from the start command with the profile's tutorial option on (a new profile's default).</summary>
public class TutorialTests
{
	static string[] Screens(string output) => output.Split("scene ").Skip(1).ToArray();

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
			var s = Screens(Game.Run(home, "wait 8\nclick Play\nwait 3\nscreen\nclick Play\nwait 1\nclick Upgrade_2/plus\nwait 1\nscreen\n"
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
}

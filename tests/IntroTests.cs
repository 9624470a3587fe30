/*
 * Drives the intro the way a player does: Play and Normal on the menu lead into it. A screen is
 * taken after each click so that every dialog can be checked on its own. A second run then skips
 * the intro and lands straight on the first level's location.
 */
using Xunit;

/// <summary>The intro story, reached from the menu's new game as a player does.</summary>
public class IntroTests
{
	const string Dialog0 = "Background/Dialog_0/txt: A young hero", Dialog1 = "Background/Dialog_1/txt: The golem froze", Dialog2 = "Shop/Dialog_2/txt: At the old shop";

	[Fact]
	public void ClicksOffButtonsShowTheDialogsInTurn_EndOrSkipAsksForTheFirstLevel()
	{
		using (var home = new TempHome())
		{
			s_SaveData.CreateNewProfile("Ann");
			// Splitting on "scene " leaves whatever came before the first screen at index 0, so
			// the four screens sit at indexes 1 to 4. Each wait gives the next dialog time to
			// appear before its screen is printed.
			string[] s = Game.Run(home, "wait 8\nclick Play\nwait 1\nclick Normal\nwait 2\nclick Background\nwait 3\nscreen\n"
				+ "click clickToContinue\nwait 4\nscreen\nclick clickToContinue\nwait 3.5\nscreen\nclick clickToContinue\nwait 5\nscreen\n").Split("scene ");
			Assert.Equal(5, s.Length);
			Assert.StartsWith("Intro\n", s[1]);
			Assert.Contains(Dialog0, s[1]);
			Assert.DoesNotContain(Dialog1, s[1]);
			Assert.Contains("Background/ContinueClick/clickToContinue: Click to continue", s[1]);
			Assert.Contains(Dialog1, s[2]);
			Assert.DoesNotContain(Dialog0, s[2]);
			Assert.Contains(Dialog2, s[3]);
			Assert.DoesNotContain("panel Intro/Background", s[3]);
			Assert.Contains("Shop/ContinueClick/clickToContinue: Click to continue", s[3]);
			Assert.StartsWith("Location_0\n", s[4]);
			Assert.Contains("LevelButton: 1\n", s[4]);

			string skipped = Game.Run(home, "wait 8\nclick Play\nwait 3\nclick Skip\nwait 3\nscreen\n");
			Assert.Contains("scene Location_0\n", skipped);
		}
	}
}

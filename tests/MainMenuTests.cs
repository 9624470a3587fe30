/*
 * Each test prepares a home with TempHome and, where needed, profiles saved through s_SaveData
 * before the program starts. It then types a command script and either splits the output into
 * screens with Game.Screens or reads it raw. The waits let scene changes and panels finish before
 * a screen is printed. Profile files are checked afterwards through the Saves folder and
 * File.Exists to see what the program kept or removed. Several tests start the program more than
 * once in the same home, so state written by one run is what the next run reads.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The start and the main menu's jobs, driven through the start program as a player does.</summary>
public class MainMenuTests
{
	/// <summary>
	/// Six backspaces, one for each letter of the default name Player shown in the entry box.
	/// </summary>
	const string Erase = "key Backspace\nkey Backspace\nkey Backspace\nkey Backspace\nkey Backspace\nkey Backspace\n";

	/// <summary>The name on list line i of a screen.</summary>
	static string Line(string screen, int i) => Regex.Match(screen, "ChoosePlayer/name_" + i + ": (.*)").Groups[1].Value;

	/// <summary>
	/// The folder whose file count tells how many profiles the program keeps. Each profile is
	/// expected to be one file there.
	/// </summary>
	static string Saves => s_SaveData.GetCrossPlatformAppDataPath() + "/Saves";

	[Fact]
	public void FreshStart_LogoClickSkips_SecondStartQuits_MenuWithEnterName()
	{
		using (var home = new TempHome())
		{
			// The Logos folder sits in home/game, next to the Data folder passed with --data.
			Directory.CreateDirectory(home.Path + "/game/Logos");
			File.WriteAllBytes(home.Path + "/game/Logos/logo_0.png", new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 1, 0, 0, 0, 1 });
			// The first program is kept running, so a second start made meanwhile can be checked
			// against it.
			using (var first = Game.Start(home, "--data", home.Path + "/game/Data"))
			{
				first.StandardInput.Write("wait 0.5\nscreen\n");
				first.StandardInput.Flush();
				// Reading this line waits until the first program has printed, so it is up before
				// the second one starts.
				Assert.Equal("scene Splash", first.StandardOutput.ReadLine());
				// While the first program runs, the second start prints only quit.
				Assert.Equal("quit", Game.Run(home, "wait 20\nscreen\n").Trim());
				// Three clicks on Logo move through the logos, and twenty seconds later the menu
				// shows.
				first.StandardInput.Write("click Logo\nclick Logo\nclick Logo\nscreen\nwait 20\nscreen\n");
				first.StandardInput.Close();
				// The first scene line was already read above, so it is put back before the output
				// is split into screens.
				var s = Game.Screens("scene Splash\n" + first.StandardOutput.ReadToEnd());
				Assert.Contains("panel SplashScreen/Logo", s[0]);
				Assert.Contains("panel SplashScreen/StudioLogo", s[1]);
				foreach (var label in new[] { "Play", "Achievements", "Options", "Credits", "Exit" })
					Assert.Contains("button MainMenu/button" + label + ": " + label + "\n", s[2]);
				// With no profile, the player list and the name entry open together, with Player
				// as the default name.
				Assert.Matches("panel ChoosePlayer(.|\n)*panel EnterName(.|\n)*txtEdit: Player", s[2]);
			}
		}
	}

	[Fact]
	public void LastProfileGreeted_DamagedOneGivesBadProfileAndIsLeftOut_ThenNotFound()
	{
		using (var home = new TempHome())
		{
			s_SaveData.CreateNewProfile("Ann");
			s_SaveData.CreateNewProfile("Bob");
			// lastProfile is used as a file path: it is overwritten and checked for below, and the
			// program greets its profile on start.
			string bob = s_SaveData.lastProfile;
			string s = Game.Run(home, "wait 8\nscreen\n");
			Assert.Contains("txt_0: Welcome, Bob!", s);
			Assert.DoesNotContain("panel ChoosePlayer", s);

			// Text that is not a profile makes the next start report the file as damaged and
			// delete it.
			File.WriteAllText(bob, "damaged");
			s = Game.Run(home, "wait 8\nscreen\n");
			Assert.Contains("Message/txt: The player file is damaged and was removed.", s);
			Assert.Equal("Ann", Line(s, 0));
			// Line returns an empty string when no list line has that index, because a failed
			// match gives an empty group.
			Assert.Equal("", Line(s, 1));
			Assert.False(File.Exists(bob));

			// The third start still looks for the removed last profile and reports it missing.
			Assert.Contains("Message/txt: The player file was not found.", Game.Run(home, "wait 8\nscreen\n"));
		}
	}

	[Fact]
	public void CreateProfile_NoProfilesEmptyTakenSixteenth_ListScrolls()
	{
		using (var home = new TempHome())
		{
			// The script runs in order. Cancel and Esc on the empty start give the first message,
			// and Continue closes it. Create with the name erased gives the empty-name message.
			// Typing a name and pressing Return creates the profile. A second Create with the same
			// name gives the taken-name message.
			var s = Game.Screens(Game.Run(home, "wait 8\nclick Cancel\nwait 0.5\nkey Esc\nwait 1\nscreen\nclick Continue\nwait 0.5\nclick Create\nwait 1\n"
				+ Erase + "key Return\nwait 1\nscreen\nclick Continue\nwait 0.5\ntype Ann\nkey Return\nwait 1\nscreen\n"
				+ "click WelcomePanel\nwait 1\nclick Create\nwait 1\n" + Erase + "type Ann\nclick OK\nwait 1\nscreen\n"));
			Assert.Contains("Message/txt: Create a player first.", s[0]);
			Assert.Contains("Message/txt: Please enter a name.", s[1]);
			Assert.Contains("txt_0: Welcome, Ann!", s[2]);
			Assert.DoesNotContain("panel ChoosePlayer", s[2]);
			Assert.Contains("Message/txt: A player with this name already exists.", s[3]);
			// The refused duplicate left a single profile file.
			Assert.Single(Directory.GetFiles(Saves));

			// Fourteen more profiles make fifteen. The list then fills rows 0 to 10, and the next
			// Create is refused.
			for (int i = 1; i < 15; i++) s_SaveData.CreateNewProfile("P" + i);
			s = Game.Screens(Game.Run(home, "wait 8\nclick WelcomePanel\nwait 1\nscreen\nwheel -1\nscreen\n"
				+ "drag ChoosePlayer/Trackbar/handle 0 -400\nscreen\nclick Create\nwait 1\nscreen\n"));
			// Eleven rows are shown: row 10 holds a name and row 11 holds none.
			Assert.Equal("", Line(s[0], 11));
			Assert.NotEqual("", Line(s[0], 10));
			// One wheel step down scrolls the list by one name, so the second row moves to the
			// top.
			Assert.Equal(Line(s[0], 1), Line(s[1], 0));
			// Dragging the trackbar handle by -400 scrolls four names, so row 4 moves to the top.
			Assert.Equal(Line(s[0], 4), Line(s[2], 0));
			Assert.Contains("Message/txt: No more players can be created. Delete one first.", s[3]);
			Assert.DoesNotContain("panel EnterName", s[3]);
		}
	}

	[Fact]
	public void ChooseByButtonOrSecondClick_DeleteAsksFirst()
	{
		using (var home = new TempHome())
		{
			s_SaveData.CreateNewProfile("Ann");
			s_SaveData.CreateNewProfile("Bob");
			var s = Game.Screens(Game.Run(home, "wait 8\nclick WelcomePanel\nwait 1\nscreen\nclick name_0\nclick Choose\nwait 1\nscreen\n"
				+ "click WelcomePanel\nwait 1\nclick name_1\nclick name_1\nwait 1\nscreen\n"
				+ "click WelcomePanel\nwait 1\nclick name_0\nclick Delete\nwait 1\nclick No\nwait 0.5\nscreen\nclick Delete\nwait 1\nclick Yes\nwait 0.5\nscreen\n"));
			// The list order is not fixed, so both names are read from the screen and only the
			// pair is checked.
			string first = Line(s[0], 0), second = Line(s[0], 1);
			Assert.Equal(new[] { "Ann", "Bob" }, new[] { first, second }.OrderBy(n => n));
			Assert.Contains("Welcome, " + first + "!", s[1]);
			Assert.Contains("Welcome, " + second + "!", s[2]);
			// After No, the second name is still on row 1.
			Assert.Equal(second, Line(s[3], 1));
			// After Yes, the first name is gone, the second moves up and a single file is left.
			Assert.Equal(second, Line(s[4], 0));
			Assert.Equal("", Line(s[4], 1));
			Assert.Single(Directory.GetFiles(Saves));
		}
	}

	[Fact]
	public void NewGame_DifficultyChosenOnce_IntroOrShop()
	{
		using (var home = new TempHome())
		{
			s_SaveData.CreateNewProfile("Ann");
			// The progress is stored under data index 1 before the start, and choosing Hard then
			// leads to the shop. The new profile made below has no progress and goes to the intro
			// instead.
			s_Player.saveData.data[1].levels[0] = 2;
			s_SaveData.SaveCurrentProfile();
			string output = Game.Run(home, "wait 8\nclick Play\nwait 1\nscreen\nclick Hard\nwait 3\nscreen\n");
			// Without the cheat, the Hardcore choice is printed as disabled.
			Assert.Contains("button NewGame/Hardcore: Hardcore (disabled)", Game.Screens(output)[0]);
			Assert.Matches("(scene|requested) Shop\n", output);
			// Once a difficulty was chosen, Play skips the difficulty panel on later starts.
			string again = Game.Run(home, "wait 8\nclick Play\nwait 0.5\nscreen\nwait 3\nscreen\n");
			Assert.DoesNotContain("panel NewGame", Game.Screens(again)[0]);
			Assert.Matches("(scene|requested) Shop\n", again);

			s_SaveData.CreateNewProfile("Bob");
			// The newly created profile becomes the last profile, so this start greets it and
			// plays its intro.
			Assert.Matches("(scene|requested) Intro\n", Game.Run(home, "wait 8\nclick Play\nwait 1\nclick Normal\nwait 3\nscreen\n"));
		}
	}

	[Fact]
	public void Options_SetWhileMoving_SavedOnApply_ShownAfterRestart()
	{
		using (var home = new TempHome())
		{
			s_SaveData.CreateNewProfile("Ann");
			// The knob is dragged by -100 and five boxes are clicked before Apply. The first
			// screen shows the values while they are being set.
			var s = Game.Screens(Game.Run(home, "wait 8\nclick Options\nwait 1\ndrag Options/Music/knob -100 0\nclick TutorialBox\nclick FullscreenBox\n"
				+ "click CursorBox\nclick HardBox\nclick HardcoreBox\nscreen\nclick Apply\nwait 1\nscreen\n"));
			// Each line is the screen's print of one setting. The sliders pair their value with a
			// mixer level in dB, for example 0.62 with -4.1 dB after the drag.
			string[] set = { "slider Music: 0.62 (mixer musicVolume -4.1 dB)", "slider Sfx: 0.90 (mixer sfxVolume -0.9 dB)", "checkbox TutorialBox: off",
				"checkbox FullscreenBox: off (window)", "checkbox CursorBox: on (game cursor)", "checkbox NormalBox: off", "checkbox HardBox: on",
				"checkbox HardcoreBox: off (disabled)" };
			foreach (var line in set) Assert.Contains(line + "\n", s[0]);
			Assert.DoesNotContain("panel Options", s[1]);

			// A second start shows the same lines, so Apply saved them. Esc then closes the panel.
			s = Game.Screens(Game.Run(home, "wait 8\nclick Options\nwait 1\nscreen\nkey Esc\nwait 1\nscreen\n"));
			foreach (var line in set) Assert.Contains(line + "\n", s[0]);
			Assert.DoesNotContain("panel Options", s[1]);
		}
	}

	[Fact]
	public void Credits_ScrollUp_CloseGoesBack()
	{
		using (var home = new TempHome())
		{
			s_SaveData.CreateNewProfile("Ann");
			// Three seconds in, the first titles are shown. Nine seconds later the list has
			// scrolled to its end. Close returns to the main menu.
			var s = Game.Screens(Game.Run(home, "wait 8\nclick Credits\nwait 3\nscreen\nwait 9\nscreen\nclick Close\nwait 1\nscreen\n"));
			Assert.Contains("title: Programming", s[0]);
			Assert.DoesNotContain("Thank you for playing!", s[0]);
			Assert.DoesNotContain("MainMenu/", s[0]);
			Assert.Contains("name: Thank you for playing!", s[1]);
			Assert.DoesNotContain("Programming", s[1]);
			Assert.Contains("button MainMenu/buttonPlay: Play", s[2]);
			Assert.DoesNotContain("Credits/", s[2]);
		}
	}

	[Fact]
	public void Awards_MedalsAndProgressFromProfile()
	{
		using (var home = new TempHome())
		{
			s_SaveData.CreateNewProfile("Ann");
			// These values are saved on the profile before the start, and the lines below show
			// each award computed from them. For example, a max combo of 20 shows as 20/25 and
			// 80%.
			s_Player.saveData.maxCombo = 20;
			s_Player.saveData.bestLevelScore = 60000;
			for (int i = 0; i < 60; i++) s_Player.saveData.data[2].levels[i] = 2;
			s_SaveData.SaveCurrentProfile();
			var s = Game.Screens(Game.Run(home, "wait 8\nclick Achievements\nwait 1\nscreen\nkey Esc\nwait 1\nscreen\n"));
			foreach (var line in new[] { "award 2: medal 3 of 3, progress 100%", "award_2/value: 100%", "award 3: medal 2 of 3, progress 80%",
				"award_3/value: 20/25", "award 10: medal 1 of 3, progress 13%", "award 1: medal 0 of 3, progress 0%" })
				Assert.Contains(line + "\n", s[0]);
			Assert.DoesNotContain("MainMenu/", s[0]);
			Assert.DoesNotContain("Awards", s[1]);
			Assert.Contains("button MainMenu/buttonPlay: Play", s[1]);
		}
	}

	[Fact]
	public void Quit_AsksFirst_NoKeepsMenu_YesEnds()
	{
		using (var home = new TempHome())
		{
			s_SaveData.CreateNewProfile("Ann");
			// No closes the question. Esc then asks again, and Yes ends the program, so no third
			// screen is printed and quit is the last line.
			string output = Game.Run(home, "wait 8\nclick Exit\nwait 1\nscreen\nclick No\nwait 0.5\nscreen\nkey Esc\nwait 1\nclick Yes\nwait 1\nscreen\n");
			var s = Game.Screens(output);
			Assert.Contains("Message/txt: Exit the game?", s[0]);
			Assert.DoesNotContain("Message", s[1]);
			Assert.DoesNotContain("buttonCheat_hardcore", s[1]);
			// Only the two screens taken before Yes are printed.
			Assert.Equal(2, s.Length);
			Assert.EndsWith("quit\n", output);
		}
	}

	[Fact]
	public void GamePlayCycles_CheatOpensHardcore()
	{
		using (var home = new TempHome())
		{
			s_SaveData.CreateNewProfile("Ann");
			// A click matches a button by its label, and each click moves the label on. The order
			// traced here is Three_of_five_instance, Two_of_three, Three_of_five, and back to
			// Three_of_five_instance.
			var s = Game.Screens(Game.Run(home, "wait 8\nclick GamePlay: Three_of_five_instance\nscreen\nclick GamePlay: Two_of_three\nclick GamePlay: Three_of_five\nscreen\n"
				+ "click Cheat: open hardcore\nclick Play\nwait 1\nscreen\n", "--cheats"));
			Assert.Contains("buttonChooseGamePlay: GamePlay: Two_of_three\n", s[0]);
			Assert.Contains("buttonChooseGamePlay: GamePlay: Three_of_five_instance\n", s[1]);
			// Once used, the cheat button is printed as disabled, and Hardcore is then available
			// in the new game panel.
			Assert.Contains("buttonCheat_hardcore: Cheat: open hardcore (disabled)", s[2]);
			Assert.Contains("button NewGame/Hardcore: Hardcore\n", s[2]);
		}
	}

	[Fact]
	public void ShaderNotSupported_MessageInMenu()
	{
		using (var home = new TempHome())
		{
			s_SaveData.CreateNewProfile("Ann");
			// The flag makes the menu open with a message, and Continue closes it.
			var s = Game.Screens(Game.Run(home, "wait 8\nscreen\nclick Continue\nwait 0.5\nscreen\n", "--shader-not-supported"));
			Assert.Contains("Message/txt: Your graphics card does not support some effects.", s[0]);
			Assert.DoesNotContain("Message", s[1]);
		}
	}
}

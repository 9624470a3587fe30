using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for the game scripts. It registers the scenes (built in code
/// by Scenes), starts the boot scene, then reads typed commands, one a line, from standard input or
/// from a file named as its argument, turns them into mouse and keys, runs the frames and prints
/// the screen as text.
/// </summary>
public static class Program
{
	public const float Step = 1f / 30f;

	static readonly string[] Usage =
	{
		"options: --cheats --language XX --system-language NAME --low-quality --all-symbols --external-sound",
		"         --external-texts --last-player --many-instances --shader-not-supported --data DIR --seed N",
		"         --level N (0..59: start in that level with the last profile, or a new one)",
		"         --editor N (0..59: that level's board in the level editor) [commands file]",
		"commands: click NAME | hover NAME | key Cancel|Return | type TEXT | drag NAME DX DY | wheel N",
		"          wait SECONDS | screen | quit",
	};

	public static int Main(string[] args)
	{
		TextReader input = Console.In;
		int level = -1;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--cheats": s_Common.cheats = true; break;
				case "--language": s_Common.debugLanguage = args[++i]; break;
				case "--system-language": EngineHost.Language = Enum.Parse<SystemLanguage>(args[++i]); break;
				case "--low-quality": s_Common.lowQuality = true; break;
				case "--all-symbols": s_Common.allRangeInputSymbols = true; break;
				case "--external-sound": s_Common.loadSoundDataFromExternalFiles = true; break;
				case "--external-texts": s_Common.loadLocalizationFromExternalFile = true; break;
				case "--last-player": s_Common.forceLoadLastPlayer = true; break;
				case "--many-instances": s_Common.forceOneInstance = false; break;
				case "--shader-not-supported": Scenes.ShaderNotSupported = true; break;
				case "--data": EngineHost.DataPath = Path.GetFullPath(args[++i]); break;
				case "--seed": EngineHost.Seed(int.Parse(args[++i])); break;
				case "--level": level = Math.Clamp(int.Parse(args[++i]), 0, 59); break;
				case "--editor": level = Math.Clamp(int.Parse(args[++i]), 0, 59); Scenes.LevelEditor = true; break;
				case "--help": foreach (var l in Usage) Console.WriteLine(l); return 0;
				default: input = new StreamReader(args[i]); break;
			}
		}
		Register();
		if (level >= 0) s_LevelsList.loadLevel = level % 12;
		EngineHost.Start(level < 0 ? "Boot" : "Location_" + level / 12, typeof(s_Common).Assembly);
		if (level >= 0) LoadProfile();
		string line;
		while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			try { Run(line); }
			catch (ArgumentException e) { Console.WriteLine("? " + e.Message); }
		}
		if (EngineHost.QuitRequested) Console.WriteLine("quit");
		return 0;
	}

	/// <summary>The scenes the scripts load by name.</summary>
	static void Register()
	{
		EngineHost.RegisterScene("Boot", Build(Scenes.Boot));
		EngineHost.RegisterScene("ChangeResolution", Build(Scenes.ChangeResolution));
		EngineHost.RegisterScene("Splash", Build(Scenes.Splash));
		EngineHost.RegisterScene("Loading", Build(Scenes.Loading));
		EngineHost.RegisterScene("MainMenu", Build(Scenes.MainMenu));
		EngineHost.RegisterScene("Intro", Build(Scenes.Intro));
		EngineHost.RegisterScene("Shop", Build(Scenes.Shop));
		for (int i = 0; i < 5; i++)
		{
			int location = i;
			EngineHost.RegisterScene("Location_" + location, Build(() => Scenes.Location(location)));
		}
	}

	/// <summary>For --level: the last profile, else a new one (the level starts with the next frame).</summary>
	static void LoadProfile()
	{
		SaveData data = File.Exists(s_SaveData.lastProfile) ? s_SaveData.LoadProfileData(s_SaveData.lastProfile) : null;
		if (data != null) s_Player.saveData = data;
		else s_SaveData.CreateNewProfile(s_TextData.player);
	}

	static Action Build(Action scene) => () => { Scenes.Extras.Clear(); scene(); };

	/// <summary>Runs frames for the given seconds (at least one frame), stopping when the game quits.</summary>
	public static void Wait(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / Step));
		for (int i = 0; i < frames && !EngineHost.QuitRequested; i++) EngineHost.Frame(Step);
	}

	public static void Run(string line)
	{
		string[] w = line.Split(' ', 2);
		string arg = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0])
		{
			case "click":
				EngineHost.SetMouse(EngineHost.ScreenPoint(Find(arg)));
				EngineHost.PressFire1();
				Wait(Step);
				EngineHost.ReleaseFire1();
				Wait(Step);
				break;
			case "hover":
				EngineHost.SetMouse(EngineHost.ScreenPoint(Find(arg)));
				Wait(Step);
				break;
			case "key":
				if (arg == "Cancel" || arg == "Esc" || arg == "Escape") EngineHost.PressCancel();
				else if (arg == "Return" || arg == "Enter") EngineHost.PressReturn();
				else if (arg == "Backspace") EngineHost.Type("\b");
				else throw new ArgumentException("no such key: " + arg);
				Wait(Step);
				break;
			case "type":
				EngineHost.Type(arg);
				Wait(Step);
				break;
			case "drag":
				Drag(arg);
				break;
			case "wheel":
				EngineHost.Wheel(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				Wait(Step);
				break;
			case "wait":
				Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "screen":
				Console.Write(ScreenText());
				break;
			case "quit":
				EngineHost.QuitRequested = true;
				break;
			default:
				throw new ArgumentException("unknown command: " + line);
		}
	}

	/// <summary>Presses on NAME, moves the mouse by DX, DY screen pixels over a few frames, releases.</summary>
	static void Drag(string arg)
	{
		string[] a = arg.Split(' ');
		if (a.Length < 3) throw new ArgumentException("drag NAME DX DY");
		var ci = System.Globalization.CultureInfo.InvariantCulture;
		float dx = float.Parse(a[a.Length - 2], ci), dy = float.Parse(a[a.Length - 1], ci);
		Vector2 p = EngineHost.ScreenPoint(Find(string.Join(" ", a, 0, a.Length - 2)));
		EngineHost.SetMouse(p);
		EngineHost.PressFire1();
		Wait(Step);
		for (int i = 1; i <= 5; i++)
		{
			EngineHost.SetMouse(new Vector2(p.x + dx * i / 5, p.y + dy * i / 5));
			Wait(Step);
		}
		EngineHost.ReleaseFire1();
		Wait(Step);
	}

	/// <summary>
	/// The active object named NAME (or ending in the path Parent/Child), else a button whose label
	/// is NAME; the newest one when several match.
	/// </summary>
	public static GameObject Find(string name)
	{
		var active = EngineHost.SceneObjects().Where(g => g.activeInHierarchy).ToList();
		var found = active.LastOrDefault(g => PathOf(g) == name || PathOf(g).EndsWith("/" + name))
			?? active.LastOrDefault(g => g.GetComponent<s_Button>() != null && g.GetComponent<s_Button>().txt != null && g.GetComponent<s_Button>().txt.text == name);
		if (found == null) throw new ArgumentException("nothing active named " + name);
		return found;
	}

	public static string PathOf(GameObject go)
	{
		string p = go.name;
		for (var t = go.transform.parent; t != null; t = t.parent) p = t.gameObject.name + "/" + p;
		return p;
	}

	/// <summary>What a player would see: the scene, its open panels, texts and buttons, and the scene's extra lines.</summary>
	public static string ScreenText()
	{
		var sb = new StringBuilder();
		sb.Append("scene ").AppendLine(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		if (EngineHost.RequestedScene != UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
			sb.Append("requested ").AppendLine(EngineHost.RequestedScene);
		foreach (var go in EngineHost.SceneObjects())
		{
			if (!go.activeInHierarchy) continue;
			if (Scenes.Panels.Contains(go.name)) sb.Append("panel ").AppendLine(PathOf(go));
			var b = go.GetComponent<s_Button>();
			if (b != null && !b.invisible)
				sb.Append("button ").Append(PathOf(go)).Append(": ").Append(b.txt != null ? Flat(b.txt.text) : "").AppendLine(b.Disabled ? " (disabled)" : "");
			var t = go.GetComponent<TextMeshPro>();
			if (t != null && !string.IsNullOrEmpty(t.text) && t.color.a > 0.01f && go.transform.parent?.GetComponent<s_Button>() == null)
				sb.Append("text ").Append(PathOf(go)).Append(": ").AppendLine(Flat(t.text));
		}
		foreach (var (owner, line) in Scenes.Extras)
			if (owner != null && owner.activeInHierarchy) sb.AppendLine(line());
		return sb.ToString();
	}

	static string Flat(string s) => s.Replace("\r", "").Replace("\n", " / ");
}

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>Runs the start program (host/) as a player does: typed commands in, the printed screens out.</summary>
public static class Game
{
	public static readonly string HostDll = Path.Combine(AppContext.BaseDirectory.Replace(
		Path.DirectorySeparatorChar + "tests" + Path.DirectorySeparatorChar, Path.DirectorySeparatorChar + "host" + Path.DirectorySeparatorChar), "host.dll");

	/// <summary>Starts the program with its profiles in home, types the commands, and returns what it printed once it ends.</summary>
	public static string Run(TempHome home, string commands, params string[] options)
	{
		using (var p = Start(home, options))
		{
			p.StandardInput.Write(commands.Replace("\r", ""));
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			if (!p.WaitForExit(120000)) p.Kill(true);
			return output;
		}
	}

	/// <summary>The screens a run printed, each starting with its scene's name.</summary>
	public static string[] Screens(string output) => output.Split("scene ").Skip(1).ToArray();

	public static Process Start(TempHome home, params string[] options)
	{
		var psi = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = false };
		psi.ArgumentList.Add(HostDll);
		foreach (var o in options) psi.ArgumentList.Add(o);
		psi.Environment["XDG_CONFIG_HOME"] = home.Path;
		return Process.Start(psi);
	}
}

/*
 * Points XDG_CONFIG_HOME at a new temporary folder for each test and restores the earlier value on
 * Dispose; because the variable is process-wide, tests do not run in parallel.
 */
using System;
using System.IO;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Points XDG_CONFIG_HOME (profiles, PlayerPrefs, the instance lock) at a new temporary folder.</summary>
public sealed class TempHome : IDisposable
{
	public readonly string Path = Directory.CreateTempSubdirectory("game-test-").FullName;
	readonly string old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

	public TempHome() { Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path); }

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", old);
		// An IOException while deleting the folder is ignored, so Dispose still finishes.
		try { Directory.Delete(Path, true); } catch (IOException) { }
	}
}

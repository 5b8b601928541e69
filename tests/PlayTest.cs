using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: a fresh save folder and engine per test, commands in, screen text out.
/// </summary>
public abstract class PlayTest : IDisposable
{
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "scramble-tests", Guid.NewGuid().ToString("N"));
	protected string Screen;

	protected PlayTest()
	{
		Restart();
	}

	/// <summary>A new run of the game on the same saves, as a new process would start it.</summary>
	protected void Restart()
	{
		typeof(SharedAppData).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Game.Start(DataPath);
		Screen = Host.Describe();
	}

	protected string Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Screen = Game.Execute(command);
		}
		return Screen;
	}

	/// <summary>Plays the commands and returns what the game logged meanwhile.</summary>
	protected string Logged(params string[] commands)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Do(commands);
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>Home -> shelf -> book -> page -> puzzle, by item index.</summary>
	protected string OpenPuzzle(int book, int page, int puzzle)
	{
		return Do("tap HomePlayButton", "tap BookItem" + book, "tap PageItem" + page, "tap PuzzleItem" + puzzle);
	}

	/// <summary>Solves a row of a three-letter puzzle (PIE, CAT, BUS): slot 2 to 0, then slot 2 to 1.</summary>
	protected string SolveRow(int row)
	{
		return Do("drag " + row + " 2 0", "drag " + row + " 2 1");
	}

	protected static SharedAppData App { get { return SharedAppData.Instance; } }
	protected static SettingsManager Settings { get { return App.SettingsManager; } }

	protected static T Visible<T>(string name)
	{
		GameObject go = Host.FindVisible(name);
		Assert.True(go != null, name + " is not visible");
		return go.GetComponent<T>();
	}

	public void Dispose()
	{
		if (Directory.Exists(DataPath))
		{
			Directory.Delete(DataPath, true);
		}
	}
}

// The start program: does the host's part (scenes, frames, a player's input) and plays commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game
{
	const string Usage = "Commands: tap NAME | drag ROW FROM TO | back | scroll X | wait SECONDS | show | quit";

	/// <summary>Starts a run; dataPath null keeps the default persistentDataPath.</summary>
	public static void Start(string dataPath)
	{
		Host.Reset(dataPath);
		GameScenes.Register();
		Host.LoadScene("LoadingScene");
		Host.RunSeconds(3);
	}

	/// <summary>Plays one command line and returns the screen description (or the usage text).</summary>
	public static string Execute(string line)
	{
		var words = (line ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		var command = words.Length > 0 ? words[0] : "";
		float number = 0;
		bool hasNumber = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		int[] ints = words.Skip(1).Select(w => int.TryParse(w, out int i) ? i : -1).ToArray();

		if (command == "show" && words.Length == 1)
		{
			return Host.Describe();
		}
		if (command == "wait" && hasNumber)
		{
			Host.RunSeconds(number);
			return Host.Describe();
		}

		if (command == "tap" && words.Length == 2)
		{
			Host.Tap(words[1]);
		}
		else if (command == "back" && words.Length == 1)
		{
			Host.PressKey(KeyCode.Escape);
		}
		else if (command == "scroll" && hasNumber)
		{
			Host.Scroll("BookShelf", number);
		}
		else if (command == "drag" && ints.Length == 3 && ints.All(i => i >= 0))
		{
			Drag(ints[0], ints[1], ints[2]);
		}
		else
		{
			return Usage;
		}
		Host.RunSeconds(1.5f);
		return Host.Describe();
	}

	// the letter in slot `from` of word row `row`, dragged sideways to slot `to`
	static void Drag(int row, int from, int to)
	{
		var rowObject = Host.FindVisible("WordAreaItem" + row);
		var word = rowObject == null ? null : rowObject.GetComponent<LetterScrambleController>();
		var letters = word == null ? new LetterDragHandler[0] : rowObject.GetComponentsInChildren<LetterDragHandler>();
		var letter = letters.FirstOrDefault(l => l.LetterIndexPosition == from);
		if (letter == null || to >= letters.Length)
		{
			Debug.LogWarning("Game.Drag() - no letter in slot " + from + " or no slot " + to + " in row " + row);
			return;
		}
		Host.Drag(letter.gameObject, new Vector2(word.GetPositionForLetterIndex(to).x, letter.transform.position.y));
	}
}

static class Program
{
	static void Main()
	{
		Game.Start(null);
		Console.WriteLine(Host.Describe());
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Console.WriteLine(Game.Execute(line));
		}
	}
}

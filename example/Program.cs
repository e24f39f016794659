using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the host's part that Unity plays for the game: starts it from its first scene, reads
/// the player's actions, one a line, and prints the screen after each.
/// </summary>
public static class Program {
	const string usage = "usage: click NAME | key Escape | type NAME TEXT | wait SECONDS | match LENGTH | score POINTS";

	public static void Main()
	{
		Run(Console.In);
	}

	public static void Run(TextReader input)
	{
		Scenes.Start();
		Console.Write(Scenes.Screen());
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null)
		{
			if (!Act(line)) Console.WriteLine(usage);
			else if (!Engine.quit) Console.Write(Scenes.Screen());
		}
	}

	/// <summary>
	/// Carries out one action; false when it is not one.
	/// </summary>
	public static bool Act(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "", name = words.Length > 1 ? words[1] : "";
		bool inRound = Application.loadedLevelName == "GameScreen";
		KeyCode key;
		float seconds;
		int number;
		if (verb == "click")
		{
			// A button sends its message to the scene's scripts that have the handler.
			GameObject[] scene = Engine.objects.FindAll(o => !o.kept && o.activeSelf && o.components.Exists(c => c is MonoBehaviour && Engine.Method(c, name) != null)).ToArray();
			if (scene.Length == 0) return false;
			foreach (GameObject o in scene) o.SendMessage(name);
		}
		else if (verb == "key" && Enum.TryParse(name, out key))
		{
			Engine.keys.Add(key);
			Engine.Frame();
			Engine.keys.Remove(key);
			return true;
		}
		else if (verb == "type" && words.Length == 3 && Scenes.Find(name) != null)
			Scenes.Find(name).GetComponent<UILabel>().text = words[2];
		else if (verb == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			for (int i = 0; i < Math.Round(seconds * 50) && !Engine.quit; i++) Engine.Frame();
			return true;
		}
		else if (verb == "match" && inRound && int.TryParse(name, out number))
			GameScreenGlobal.Instance.AddMatch(number);
		else if (verb == "score" && inRound && int.TryParse(name, out number))
			ScoreScript.Instance.AddScore(number);
		else
			return false;
		Engine.Frame();
		return true;
	}
}

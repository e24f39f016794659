using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new run of the game through the example's scenes, with the engine's
/// state and the Facebook login reset, and plays it as the player does.
/// </summary>
public abstract class GameTest : IDisposable {
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		FB.Logout();
		Console.SetOut(output);
		Scenes.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected static void Act(params string[] lines)
	{
		foreach (string line in lines) Assert.True(Program.Act(line), line);
	}

	protected static void Load(int level)
	{
		Application.LoadLevel(level);
		Engine.Frame();
	}

	/// <summary>The object's line on the screen, or null when it isn't shown.</summary>
	protected static string Line(string name)
	{
		foreach (string line in Scenes.Screen().Split('\n'))
			if (line.Trim() == name || line.Trim().StartsWith(name + ": ")) return line.Trim();
		return null;
	}

	protected static string[] Lines(params string[] names)
	{
		return Array.ConvertAll(names, Line);
	}

	/// <summary>The sounds played since the last call.</summary>
	protected string[] Sounds()
	{
		string[] sounds = Array.FindAll(output.ToString().Split('\n'), line => line.StartsWith("Sound: "));
		output.GetStringBuilder().Clear();
		return sounds;
	}
}

public class GameTests : GameTest {
	[Fact]
	public void StartShowsTheTitleAndTakesTheActions()
	{
		Engine.Reset();
		output.GetStringBuilder().Clear();
		Program.Run(new StringReader("fly\nclick Tap\n"));
		Assert.Contains("[TitleScreen]\n  lbl_score: \"ROLL ME - 0 | ROLL ME - 0 |", output.ToString());
		Assert.Contains("\nusage: click NAME", output.ToString());
		Assert.Contains("[PowerUpShopScreen]", output.ToString());
	}

	[Fact]
	public void StateManagerRaisesEachScreenOncePerChange()
	{
		int[] raised = new int[4];
		StateManager.GameState menu = () => raised[0]++, shop = () => raised[1]++, round = () => raised[2]++, results = () => raised[3]++;
		StateManager.OnMainMenuScreen += menu;
		StateManager.OnShopScreen += shop;
		StateManager.OnInGameScreen += round;
		StateManager.OnResultScreen += results;
		try
		{
			Act("wait 1", "click Tap", "wait 1", "click Play", "wait 1");
			Load(4);
			Act("wait 1", "click Ok", "wait 1");
			Assert.Equal(new[] { 2, 1, 1, 1 }, raised);
		}
		finally
		{
			StateManager.OnMainMenuScreen -= menu;
			StateManager.OnShopScreen -= shop;
			StateManager.OnInGameScreen -= round;
			StateManager.OnResultScreen -= results;
		}
	}

	[Fact]
	public void ClicksAndMusicPlayOnlyWhenOn()
	{
		Assert.Equal(new[] { "Sound: plays menu" }, Sounds());
		Act("click Tap", "click Play");
		Assert.Equal(new[] { "Sound: plays sfx3", "Sound: plays sfx3", "Sound: plays round" }, Sounds());
		Load(4);
		Assert.Equal(new[] { "Sound: plays results" }, Sounds());
		Act("click Ok");
		Assert.Equal(new[] { "Sound: plays sfx2", "Sound: plays menu" }, Sounds());

		// Both saved as off before the game starts.
		Engine.Reset();
		PlayerPrefs.SetInt("BGM", 0);
		PlayerPrefs.SetInt("SFX", 0);
		Scenes.Start();
		Act("click Tap", "click Play");
		Load(4);
		Assert.Empty(Sounds());
	}
}

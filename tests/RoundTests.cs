/*
 * Drives a loaded game scene through scripted actions and checks named objects, stored preferences
 * and the current screen. RoundTests loads scene 3 and follows the round: the ready and go labels,
 * the per-second countdown, the time-up label and the switch to the results screen, as well as
 * stored power-ups, pause and quit. ResultTests plays board reports into scene 3 and then loads
 * scene 4, so the results screen reads what the round recorded. When an object is absent, Line
 * returns null; otherwise it returns the object's path, followed by any extra state.
 */
using UnityEngine;
using Xunit;

public class RoundTests : GameTest {
	/// <summary>
	/// The quoted text in the timer's line is the remaining time in m:ss.
	/// </summary>
	static string Clock()
	{
		return Line("Timer_SoundScript");
	}

	[Fact]
	public void ReadyGoThenTheClockCountsDownToTimesUpAndTheResults()
	{
		Load(3);
		Assert.Equal("Timer_SoundScript: \"1:00\"", Clock());
		Act("wait 1");
		Assert.Equal("lbl_readyGo: \"ready\"", Line("lbl_readyGo"));
		Act("wait 1");
		Assert.Equal("lbl_readyGo: \"go!\"", Line("lbl_readyGo"));
		// During ready and go, the board block's collider is off. A second later the label is
		// empty, and the block and the pause button show no extra state.
		Assert.Equal("t_rotate/block0: BoxCollider2D off", Line("t_rotate/block0"));
		Act("wait 1");
		Assert.Equal(new[] { "lbl_readyGo: \"\"", "t_rotate/block0", "btn_pause" }, Lines("lbl_readyGo", "t_rotate/block0", "btn_pause"));
		Act("wait 1");
		// The countdown starts only after the three seconds of ready and go, so one more second
		// shows 0:59.
		Assert.Equal("Timer_SoundScript: \"0:59\"", Clock());
		Act("wait 58");
		Assert.Equal("Timer_SoundScript: \"0:01\"", Clock());
		Assert.Null(Line("lbl_timesUp"));
		Act("wait 1");
		Assert.Equal("Timer_SoundScript: \"0:00\"", Clock());
		Assert.NotNull(Line("lbl_timesUp"));
		// At 0:00 the round waits three seconds. At 2.9 seconds the game screen is still shown,
		// and at 3.0 seconds the results screen is.
		Act("wait 2.9");
		Assert.StartsWith("[GameScreen]", Scenes.Screen());
		Act("wait 0.1");
		Assert.StartsWith("[ResultScreen]", Scenes.Screen());
	}

	[Fact]
	public void StoredPlus30IsUsedAtTheStart()
	{
		PlayerPrefs.SetInt("Plus30", 2);
		Load(3);
		// A stock of 2 adds thirty seconds to the 1:00 start, and one is taken from stock, leaving
		// 1.
		Assert.Equal("Timer_SoundScript: \"1:30\"", Clock());
		Assert.Equal(1, PlayerPrefs.GetInt("Plus30"));
	}

	[Fact]
	public void SlowTimeFromStockMakesTicksTakeTwoSeconds()
	{
		PlayerPrefs.SetInt("SlowTime", 2);
		Load(3);
		// Clicking during ready and go does nothing. After the wait the round is running, so the
		// click starts slow and takes one from stock.
		Act("click Slow");
		Assert.False(PowerUps.Instance.isInSlow);
		Act("wait 3", "click Slow");
		Assert.True(PowerUps.Instance.isInSlow);
		Assert.Equal(1, PlayerPrefs.GetInt("SlowTime"));
		Act("wait 2");
		Assert.Equal("Timer_SoundScript: \"0:59\"", Clock());
		Act("wait 1");
		Assert.Equal("Timer_SoundScript: \"0:58\"", Clock());
		// Twelve more seconds give six ticks of two seconds each. Fifteen seconds after the click,
		// slow has ended and the next second ticks normally.
		Act("wait 12");
		Assert.Equal("Timer_SoundScript: \"0:52\"", Clock());
		Assert.False(PowerUps.Instance.isInSlow);
		Act("wait 1");
		Assert.Equal("Timer_SoundScript: \"0:51\"", Clock());
		// A second slow in the round lasts as long as the first.
		Act("click Slow", "wait 14");
		Assert.Equal("Timer_SoundScript: \"0:44\"", Clock());
		Assert.True(PowerUps.Instance.isInSlow);
		Act("wait 1");
		Assert.False(PowerUps.Instance.isInSlow);
		// None left in stock.
		Act("click Slow");
		Assert.False(PowerUps.Instance.isInSlow);
	}

	[Fact]
	public void PauseStopsTheClockAndResumeRunsReadyGoAgain()
	{
		Load(3);
		Act("wait 4", "click PausePlay");
		// Pausing sets timeScale to 0, hides the board block and disables the pause button's
		// collider. The clock stays at 0:59 through five more seconds.
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Line("t_pauseMenu"));
		Assert.Null(Line("t_rotate/block0"));
		Assert.Equal("btn_pause: BoxCollider off", Line("btn_pause"));
		Act("wait 5");
		Assert.Equal("Timer_SoundScript: \"0:59\"", Clock());
		// Resuming runs ready and go again before the clock moves on to 0:58.
		Act("click PausePlay");
		Assert.Null(Line("t_pauseMenu"));
		Assert.Equal("t_rotate/block0: BoxCollider2D off", Line("t_rotate/block0"));
		Act("wait 1");
		Assert.Equal("lbl_readyGo: \"ready\"", Line("lbl_readyGo"));
		Act("wait 3");
		Assert.Equal("Timer_SoundScript: \"0:58\"", Clock());
		Assert.Equal("t_rotate/block0", Line("t_rotate/block0"));
	}

	[Fact]
	public void QuitDialogAndQuitToTheTitle()
	{
		Load(3);
		Act("wait 4", "click PausePlay", "click ShowQuitMessage");
		// The quit dialog replaces the pause menu, and closing it brings the menu back.
		Assert.Equal(new[] { "t_quit", null }, Lines("t_quit", "t_pauseMenu"));
		Act("click CloseQuitMessage");
		Assert.Equal(new[] { null, "t_pauseMenu" }, Lines("t_quit", "t_pauseMenu"));
		Act("click ShowQuitMessage", "click Quit");
		Assert.StartsWith("[TitleScreen]", Scenes.Screen());
		// Quitting undoes the pause's timeScale of 0.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TimerMeterDrainsAndEachPowerUpMeterOnceStarted()
	{
		PlayerPrefs.SetInt("SlowTime", 1);
		Load(3);
		Act("wait 5");
		Assert.Equal("t_multiplySprite", Line("t_multiplySprite"));
		// These calls start the multiply and reduce meters directly, while the Slow click starts
		// the slow meter.
		Timer_SoundScript.Instance._DecreaseMultiplySprite();
		Timer_SoundScript.Instance._DecreaseReduceSprite();
		Act("click Slow", "wait 1");
		Assert.Equal("t_timerSprite: fill 0.968", Line("t_timerSprite"));
		Assert.Equal("t_multiplySprite: fill 0.94", Line("t_multiplySprite"));
		Assert.Equal("t_slowSprite: fill 0.94", Line("t_slowSprite"));
		Assert.Equal("t_reduceSprite: fill 0.94", Line("t_reduceSprite"));
	}
}

public class ResultTests : GameTest {
	/// <summary>A round with the board's reports, then the results.</summary>
	static void Round(params string[] reports)
	{
		Load(3);
		Act(reports);
		Load(4);
	}

	[Fact]
	public void CoinsForTheMatchesAndANewBestScore()
	{
		PlayerPrefs.SetInt("Heroes", 100);
		// Match 5 and match 6 both count toward the 150-coin line, and match 2 earns nothing. The
		// total is 50 + 50 + 300 = 400, which added to the stored 100 gives 500.
		Round("match 3", "match 3", "match 2", "match 4", "match 5", "match 6", "score 1200");
		Assert.Equal("lbl_match3Total: \"2 x 25 = 50 coins.\"", Line("lbl_match3Total"));
		Assert.Equal("lbl_match4Total: \"1 x 50 = 50 coins.\"", Line("lbl_match4Total"));
		Assert.Equal("lbl_match5Total: \"2 x 150 = 300 coins\"", Line("lbl_match5Total"));
		Assert.Equal("lbl_totalCoins: \"400\"", Line("lbl_totalCoins"));
		Assert.Equal("lbl_score: \"1,200\"", Line("lbl_score"));
		Assert.Equal(new[] { "txt_newHighScore", null }, Lines("txt_newHighScore", "txt_score"));
		Assert.Equal(new[] { 500, 1200 }, new[] { PlayerPrefs.GetInt("Heroes"), PlayerPrefs.GetInt("Score") });
		// The same score again is no new best.
		Round("score 1200");
		Assert.Equal(new[] { null, "txt_score" }, Lines("txt_newHighScore", "txt_score"));
		Assert.Equal(500, PlayerPrefs.GetInt("Heroes"));
	}

	[Fact]
	public void OkEntersTheTypedNameInTheTopTen()
	{
		PlayerPrefs.SetString("0HName", "Cid");
		PlayerPrefs.SetInt("0HScore", 2000);
		PlayerPrefs.SetString("1HName", "Ann");
		PlayerPrefs.SetInt("1HScore", 1500);
		// The new 1,500 ranks after the stored 1,500, and an unfilled slot shows the default name
		// with 0.
		Round("score 1500");
		Assert.Equal("lbl_playerName: \"Hero\"", Line("lbl_playerName"));
		Act("type lbl_playerName Bob", "click Ok");
		Assert.StartsWith("[TitleScreen]", Scenes.Screen());
		Assert.StartsWith("lbl_score: \"Cid - 2,000 | Ann - 1,500 | Bob - 1,500 | Hero - 0 |", Line("lbl_score"));
		Assert.Equal("Bob", PlayerPrefs.GetString("Name"));
	}

	[Fact]
	public void FacebookFirstLogsInThenSharesTheScore()
	{
		Round("score 1200");
		// The first click only logs in, and the second click shares the formatted score.
		Act("click CallFBLogin");
		Assert.True(FB.IsLoggedIn);
		Assert.DoesNotContain("Facebook: shares", output.ToString());
		Act("click CallFBLogin");
		Assert.Contains("Facebook: shares https://game.example/page \"RPG: Roll Playing Game\" \"Can you beat my score?\" \"Check out my new Highscore! 1,200\" http://images.example/green.png", output.ToString());
	}
}

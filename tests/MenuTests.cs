/*
 * Plays the title and shop screens as the player does and checks the printed screen. Each test
 * acts through click and key lines, then compares objects' screen lines from Line and Lines, or
 * reads PlayerPrefs and the scripts' static instances. Values saved before Load(1) are seen by the
 * title that the load rebuilds. Load runs one frame, so the new scene is built and its scripts
 * have started.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	/// <summary>
	/// white is the default colour of UISlicedSprite; green is the colour the tests expect on a
	/// selected shop button's highlight.
	/// </summary>
	const string white = "RGBA(255, 255, 255, 255)", green = "RGBA(19, 255, 0, 255)";
	static readonly string[] buttons = { "btn_play", "btn_return", "btn_multiplier", "btn_reduce", "btn_slowTime", "btn_plus30" };

	[Fact]
	public void TitleShowsTheSavedTableAndCheckboxes()
	{
		// Saved before the reload so the rebuilt title reads them. Slot 0 shows "Ann - 12,500";
		// empty slots show "ROLL ME - 0".
		PlayerPrefs.SetString("0HName", "Ann");
		PlayerPrefs.SetInt("0HScore", 12500);
		PlayerPrefs.SetInt("BGM", 0);
		Load(1);
		Assert.StartsWith("lbl_score: \"Ann - 12,500 | ROLL ME - 0 | ROLL ME - 0 |", Line("lbl_score"));
		Assert.Equal("bg_bgm: sprite CheckBox_Unchecked " + white, Line("bg_bgm"));
		// SFX has no saved key, so its checkbox is expected to show as checked.
		Assert.Equal("bg_sfx: sprite CheckBox_Checked " + white, Line("bg_sfx"));
	}

	[Fact]
	public void TitleButtonsMoveThePanelsAndTapOpensTheShop()
	{
		Act("click Settings");
		// A panel moved to the origin prints its bare name, since Screen adds "at" only for a
		// non-zero position.
		Assert.Equal(new[] { "panel_mainScreen: at (0, -4, 0)", "panel_settings" }, Lines("panel_mainScreen", "panel_settings"));
		Act("click Info");
		Assert.Equal(new[] { "panel_settings: at (0, -4, 0)", "panel_info" }, Lines("panel_settings", "panel_info"));
		Act("click OkInfo");
		Assert.Equal(new[] { "panel_settings", "panel_info: at (0, 4, 0)" }, Lines("panel_settings", "panel_info"));
		Act("click ResetData");
		Assert.Equal(new[] { "panel_settings: at (-3, 0, 0)", "panel_resetData" }, Lines("panel_settings", "panel_resetData"));
		Act("click NoDel");
		Assert.Equal(new[] { "panel_settings", "panel_resetData: at (3, 0, 0)" }, Lines("panel_settings", "panel_resetData"));
		Act("click ReturnTitle");
		Assert.Equal(new[] { "panel_mainScreen", "panel_settings: at (0, 4, 0)" }, Lines("panel_mainScreen", "panel_settings"));
		Act("click Leaderboard");
		Assert.Equal(new[] { "panel_mainScreen: at (-3, 0, 0)", "panel_leaderboardScreen" }, Lines("panel_mainScreen", "panel_leaderboardScreen"));
		Act("click OK");
		Assert.Equal(new[] { "panel_mainScreen", "panel_leaderboardScreen: at (3, 0, 0)" }, Lines("panel_mainScreen", "panel_leaderboardScreen"));
		Act("click Tap");
		// Act runs a frame after each click, so the shop load has already taken place.
		Assert.StartsWith("[PowerUpShopScreen]", Scenes.Screen());
	}

	[Fact]
	public void OkResetWipesTheDataAndRedrawsTheTitle()
	{
		PlayerPrefs.SetString("0HName", "Ann");
		PlayerPrefs.SetInt("0HScore", 10);
		Load(1);
		// BGM and SFX are switched off first, so the reset is seen to turn both back on and to
		// save BGM as 1.
		Act("click BGM", "click SFX", "click ResetData", "click OkReset");
		Assert.False(PlayerPrefs.HasKey("0HName"));
		Assert.Equal(1, PlayerPrefs.GetInt("BGM"));
		Assert.True(Bgm.Instance.isBgmOn && Sfx.Instance.isSfxOn);
		Assert.StartsWith("lbl_score: \"ROLL ME - 0 |", Line("lbl_score"));
		Assert.Equal("bg_bgm: sprite CheckBox_Checked " + white, Line("bg_bgm"));
		Assert.Equal("bg_sfx: sprite CheckBox_Checked " + white, Line("bg_sfx"));
		Assert.Equal(new[] { "panel_settings", "panel_resetData: at (3, 0, 0)" }, Lines("panel_settings", "panel_resetData"));
	}

	[Fact]
	public void CheckboxesTurnMusicAndClicksOffAndOnAndSaveIt()
	{
		Act("click BGM", "click SFX");
		Assert.Equal("bg_bgm: sprite CheckBox_Unchecked " + white, Line("bg_bgm"));
		Assert.Equal("bg_sfx: sprite CheckBox_Unchecked " + white, Line("bg_sfx"));
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("BGM"), PlayerPrefs.GetInt("SFX") });
		Assert.False(Bgm.Instance.isBgmOn || Sfx.Instance.isSfxOn);
		Act("click BGM", "click SFX");
		Assert.Equal("bg_bgm: sprite CheckBox_Checked " + white, Line("bg_bgm"));
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("BGM"), PlayerPrefs.GetInt("SFX") });
		Assert.True(Bgm.Instance.isBgmOn && Sfx.Instance.isSfxOn);
	}

	[Fact]
	public void EscapeShowsOnlyTheQuitPrompt()
	{
		Act("key Escape");
		// The key is held for a single frame; afterwards every other object must be hidden,
		// leaving only the header and panel_quit.
		Assert.Equal("[TitleScreen]\n  panel_quit\n", Scenes.Screen());
		Act("click NoQuit");
		Assert.Null(Line("panel_quit"));
		Assert.NotNull(Line("panel_mainScreen"));
		Assert.NotNull(Line("bg_bgm"));
		Act("click YesQuit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void FacebookLoginThenLogout()
	{
		Act("click CallFBLogin");
		Assert.True(FB.IsLoggedIn);
		Assert.Equal("lbl_login: \"Logout\"", Line("lbl_login"));
		Load(1);
		// Scenes.Title writes "Login" on each build, yet the test expects "Logout" after the
		// reload, because FB.IsLoggedIn outlives the load.
		Assert.Equal("lbl_login: \"Logout\"", Line("lbl_login"));
		Act("click CallFBLogin");
		Assert.False(FB.IsLoggedIn);
		Assert.Equal("lbl_login: \"Login\"", Line("lbl_login"));
	}

	[Fact]
	public void ShopSelectsThenBuys()
	{
		PlayerPrefs.SetInt("Heroes", 2000);
		Act("click Tap");
		Assert.Equal(new[] { "lbl_heroes: \"2,000\"", "lbl_plus30: \"x0\"" }, Lines("lbl_heroes", "lbl_plus30"));
		// The first click only selects the item, so its highlight turns green and the coins stay
		// at 2,000. The second click buys it: 2,000 becomes 500 and the count goes to x1.
		Act("click Plus30");
		Assert.Equal("btn_plus30/highlight: sprite " + green, Line("btn_plus30/highlight"));
		Assert.Equal("lbl_heroes: \"2,000\"", Line("lbl_heroes"));
		Act("click Plus30");
		Assert.Equal(new[] { "lbl_heroes: \"500\"", "lbl_plus30: \"x1\"" }, Lines("lbl_heroes", "lbl_plus30"));
		Assert.Equal(new[] { 500, 1 }, new[] { PlayerPrefs.GetInt("Heroes"), PlayerPrefs.GetInt("Plus30") });
		Act("click SlowTime");
		Assert.Equal("btn_slowTime/highlight: sprite " + green, Line("btn_slowTime/highlight"));
		Assert.Equal("btn_plus30/highlight: sprite " + white, Line("btn_plus30/highlight"));
	}

	[Fact]
	public void ShopWithTooFewCoinsShowsTheMessageAndLocksTheButtons()
	{
		// The test expects 1999 coins to be too few to buy ReduceTime, so the message appears and
		// every listed button's collider is off until CloseMessage.
		PlayerPrefs.SetInt("Heroes", 1999);
		Act("click Tap", "click Reduce", "click Reduce");
		Assert.NotNull(Line("t_message"));
		foreach (string button in buttons) Assert.Equal(button + ": BoxCollider off", Line(button));
		Act("click CloseMessage");
		Assert.Null(Line("t_message"));
		foreach (string button in buttons) Assert.Equal(button, Line(button));
		Assert.Equal(new[] { 1999, 0 }, new[] { PlayerPrefs.GetInt("Heroes"), PlayerPrefs.GetInt("ReduceTime") });
	}

	[Fact]
	public void ShopBackAndEscapeLoadTheTitleAndPlayTheRound()
	{
		Act("click Tap", "click Back");
		Assert.StartsWith("[TitleScreen]", Scenes.Screen());
		Act("click Tap", "key Escape");
		Assert.StartsWith("[TitleScreen]", Scenes.Screen());
		Act("click Tap", "click Play");
		Assert.StartsWith("[GameScreen]", Scenes.Screen());
	}
}

/*
 * Covers the main menu: the welcome and daily coins, the banner, the buttons that lead to other
 * scenes, saved options and sound, credits, the leave overlay, the games-left counter and the
 * shared header. Restart saves PlayerPrefs and starts again in the same directory, so a test can
 * check what carries over between game starts. Dates are written in the game's format at a time
 * relative to now, to set up streaks and refills.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	static bool Shown(string text)
	{
		// Unlike FriendlyMatchTests, this helper matches on label text only.
		return Host.Controls.Any(c => c.text == text);
	}

	static void ClickNth(string texture, int n)
	{
		// Picks the nth control, counting from zero, with the given texture, and clicks it by
		// index. The options screen has several identical arrow buttons.
		Host.Click(Host.Controls.Where(c => c.texture == texture).ElementAt(n).index.ToString());
	}

	static void Restart()
	{
		// PlayerPrefs must be saved before GameRun.Start resets Host, or the values set by the
		// test would be lost.
		PlayerPrefs.Save();
		// Application.persistentDataPath is still the current run's directory at this point, so
		// the new start reads the same save.
		GameRun.Start("main_menu", Application.persistentDataPath);
	}

	[Fact]
	public void FirstStartWelcomeCoinsThenStreakOnLaterDay()
	{
		GameRun.Start();
		Assert.Equal("main_menu", Host.Scene);
		Assert.Equal(250, GlobalData.golden_balls);
		Assert.True(Shown("+250"));
		Assert.False(DailyRewards.visible);
		// 25 hours ago is the previous day, but less than two days back, so the streak goes on.
		PlayerPrefs.SetString("LastConnection", DateTime.Now.AddHours(-25).ToString("yyyy-MM-dd H:mm:ss"));
		Restart();
		Assert.True(DailyRewards.visible);
		// The 250 welcome coins plus 150 for the second day make 400.
		Assert.Equal(400, GlobalData.golden_balls);
		Assert.Equal(1, PlayerPrefs.GetInt("RewardDays"));
		Assert.True(Shown("Day 2") && Shown("+150"));
		Host.Click("nextbutton");
		Assert.False(DailyRewards.visible);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CrossPromotionBannerShowsOnceAndItsButtonOpensTheClickAddress()
	{
		// Starts in credits so promo_url can be set to the local server before the main menu loads
		// and asks for a banner.
		GameRun.Start("credits");
		GlobalData.promo_url = RecordsServer.Start();
		Host.LoadScene("main_menu");
		Assert.Equal("1", mobileIntegration.id_banner);
		// Opening the store and coming back must not drop the banner.
		Host.Click("fondo_balones");
		Host.Back();
		Assert.Equal("main_menu", Host.Scene);
		Host.Click("newGUI/boton_cargar");
		// The click address is the promo base with the product, action, banner id and platform
		// added as query parameters.
		Assert.Equal(GlobalData.promo_url + "banner_server.php?id_producto=25&accion=click&id_banner=1&platform=android", Host.OpenedUrls.Single());
		Assert.Equal(string.Empty, mobileIntegration.id_banner);
		// A second start in the same directory shows that the clicked banner is not offered again.
		GameRun.Start("credits", Application.persistentDataPath);
		GlobalData.promo_url = RecordsServer.Start();
		Host.LoadScene("main_menu");
		Assert.Equal(string.Empty, mobileIntegration.id_banner);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MissedDayRestartsStreak()
	{
		GameRun.Start();
		PlayerPrefs.SetInt("RewardDays", 3);
		// Three days back breaks the streak: the day count goes back to 0 and 50 is added, making
		// 300.
		PlayerPrefs.SetString("LastConnection", DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd H:mm:ss"));
		Restart();
		Assert.Equal(300, GlobalData.golden_balls);
		Assert.Equal(0, PlayerPrefs.GetInt("RewardDays"));
	}

	[Fact]
	public void FriendlyAndKidsFriendlyOpenMatchPreviewWithDefaultTeams()
	{
		GameRun.Start();
		Host.Click("FRIENDLY MATCH");
		Assert.Equal("match_preview", Host.Scene);
		Assert.Equal(2, GlobalData.team1.id);
		Assert.Equal(11, GlobalData.team2.id);
		// The same preview is reached by both buttons; only the control mode differs.
		Assert.Equal("2BUTTONS", GlobalData.Control);
		Host.LoadScene("main_menu");
		Host.Click("KIDS FRIENDLY");
		Assert.Equal("match_preview", Host.Scene);
		Assert.Equal(2, GlobalData.team1.id);
		Assert.Equal(11, GlobalData.team2.id);
		Assert.Equal("KIDS", GlobalData.Control);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CompetitionsWithNoSavedGameGoesOnToSelectCompetition()
	{
		GameRun.Start();
		Host.Click("COMPETITIONS");
		Assert.Equal("select_competition", Host.Scene);
		Assert.Equal(GameState.CompetitionCreation, GlobalData.state);
		Assert.Equal(1, GlobalData.currentcompetition.id);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CareerGoesToOptionsFirstThenLevelOneThenLevels()
	{
		GameRun.Start();
		Host.Click("CAREER");
		Assert.Equal("career_options", Host.Scene);
		Assert.Equal("career_level_1", CareerOptions.next_jump);
		// Once names are saved, CAREER skips the options and goes straight to level one. Once
		// level one is marked, it goes to the level list.
		PlayerPrefs.SetInt("CareerNamesSaved", 1);
		Host.LoadScene("main_menu");
		Host.Click("CAREER");
		Assert.Equal("career_level_1", Host.Scene);
		PlayerPrefs.SetInt("career_level_1", 1);
		Host.LoadScene("main_menu");
		Host.Click("CAREER");
		Assert.Equal("career_levels", Host.Scene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TeamEditAsksForPurchaseWhileLocked()
	{
		GameRun.Start();
		Host.Click("TEAM EDIT");
		Assert.True(Shown("Unlock the team editor."));
		Host.Click("Cancel");
		Assert.False(Shown("Unlock the team editor."));
		Assert.Equal("main_menu", Host.Scene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OptionsAreSavedAndShownAgain()
	{
		GameRun.Start();
		Host.Click("optionsbutton");
		Assert.Equal("match_options", Host.Scene);
		Assert.True(Shown("Easy") && Shown("5 minutes") && Shown("Normal"));
		// One click on each arrow moves each option up one step. They are saved as 1, 2 and 1 and
		// read back as Medium, 10 minutes and Kids mode.
		ClickNth("newGUI/boton_next_petit", 0);
		ClickNth("newGUI/boton_next_petit", 1);
		ClickNth("newGUI/boton_next_petit", 2);
		Host.Click("newGUI/boton_cargar");
		Assert.Equal("main_menu", Host.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("DifficultyLevel"));
		Assert.Equal(2, PlayerPrefs.GetInt("Duration"));
		Assert.Equal(1, PlayerPrefs.GetInt("Control"));
		Assert.Equal("MEDIUM", GlobalData.Difficult);
		Assert.Equal(10, GlobalData.DurationMinutes);
		Assert.Equal("KIDS", GlobalData.Control);
		Host.Click("optionsbutton");
		Assert.True(Shown("Medium") && Shown("10 minutes") && Shown("Kids mode"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SoundSwitchesOffAndStaysOffAcrossStarts()
	{
		GameRun.Start();
		Host.Click("soundbutton");
		// The default of 1 means a missing key would count as sound on, so only a saved 0 passes.
		Assert.Equal(0, PlayerPrefs.GetInt("GameAudio", 1));
		Assert.True(AudioListener.pause);
		Assert.Equal(0f, AudioListener.volume);
		Restart();
		Assert.True(AudioListener.pause);
		// After the restart the switch still shows the muted icon, read from the saved setting.
		Assert.Contains(Host.Controls, c => c.style == "soundbutton" && c.texture == "newGUI/boton_nosound");
		Host.Click("soundbutton");
		Assert.Equal(1, PlayerPrefs.GetInt("GameAudio", 0));
		Assert.False(AudioListener.pause);
		Assert.Contains(Host.Controls, c => c.style == "soundbutton" && c.texture == "newGUI/boton_sound");
	}

	[Fact]
	public void CreditsTurnPagesOpenLegalLinksAndGoBack()
	{
		GameRun.Start();
		Host.Click("creditsbutton");
		Assert.Equal("credits", Host.Scene);
		// The control at index 5 holds the credits page text; six seconds later the page has
		// turned.
		string page = Host.Controls[5].text;
		Host.Wait(6);
		Assert.NotEqual(page, Host.Controls[5].text);
		Host.Click("EULA");
		Host.Click("TOS");
		Host.Click("Privacy");
		Assert.Equal(3, Host.OpenedUrls.Count);
		Assert.All(Host.OpenedUrls, u => Assert.StartsWith("http://legal.example/legalapp/", u));
		Assert.Contains("/mobileeula/", Host.OpenedUrls[0]);
		Host.Click("backbutton");
		Assert.Equal("main_menu", Host.Scene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BackShowsLeavingOverlayContinueClosesExitQuits()
	{
		GameRun.Start();
		Host.Back();
		Assert.True(Shown("LEAVING"));
		Host.Click("boto_play");
		Assert.False(Shown("LEAVING"));
		Host.Back();
		Host.Click("boto_exit");
		Assert.True(Host.QuitRequested);
		// After Exit the shared database connection is closed, so any query throws.
		Assert.Throws<SqliteException>(() => DefaultGUI.database.ExecuteQuery("select 1;"));
	}

	[Fact]
	public void GamesLeftCountCountdownAndRefillPopup()
	{
		GameRun.Start();
		Assert.True(Shown("5") && Shown("Full"));
		PlayerPrefs.SetInt("GamesLeftNum", 3);
		// 3 games with the last refill 10 minutes ago: 30 - 10 leaves a countdown of 20:00 or
		// 19:xx, depending on seconds passed.
		PlayerPrefs.SetString("GamesLeftLastTime", DateTime.Now.AddMinutes(-10).ToString("yyyy-MM-dd H:mm:ss"));
		Host.LoadScene("main_menu");
		Assert.True(Shown("3"));
		Assert.Contains(Host.Controls, c => c.text != null && Regex.IsMatch(c.text, "^(19:[0-9]{2}|20:00)$"));
		Host.Click("games_left");
		Assert.True(Shown("Refill games") && Shown("3 Games left"));
		Host.Click("boton_borrar");
		Assert.False(Shown("Refill games"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GamesLeftRefillOneEveryHalfHour()
	{
		GameRun.Start();
		PlayerPrefs.SetInt("GamesLeftNum", 2);
		// 65 minutes holds two half hours, so 2 + 2 = 4 games. The next refill is 25 minutes away,
		// shown as 25:xx or 24:xx.
		PlayerPrefs.SetString("GamesLeftLastTime", DateTime.Now.AddMinutes(-65).ToString("yyyy-MM-dd H:mm:ss"));
		Host.LoadScene("main_menu");
		Assert.True(Shown("4"));
		Assert.Contains(Host.Controls, c => c.text != null && Regex.IsMatch(c.text, "^(2[45]:[0-9]{2})$"));
	}

	[Fact]
	public void HeaderNameCoinsRankAndHome()
	{
		// Starts on the options screen to check that the header links carry it as the scene to go
		// back to.
		GameRun.Start("match_options");
		Host.Click("leftlabelwhite");
		Assert.Equal("career_options", Host.Scene);
		// The name label opens career options set to return to the scene it came from.
		Assert.Equal("match_options", CareerOptions.next_jump);
		Host.LoadScene("match_options");
		Host.Click("fondo_balones");
		Assert.Equal("store", Host.Scene);
		// The coin counter opens the store and records the scene it came from.
		Assert.Equal("match_options", DefaultGUI.lastSceneStore);
		Host.LoadScene("match_options");
		Host.Click("iniciobutton");
		// The home button asks first; No stays on the scene, Yes goes to the main menu.
		Assert.True(Shown("Sure to go home"));
		Host.Click("No");
		Assert.Equal("match_options", Host.Scene);
		Host.Click("iniciobutton");
		Host.Click("Yes");
		Assert.Equal("main_menu", Host.Scene);
		Assert.Empty(Host.Errors);
	}
}

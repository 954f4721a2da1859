/*
 * Tests the missions drawer opened from the rank label. The first three missions and the skip cost
 * are checked, as are completing a mission by playing or by a saved flag, the rank reward and
 * restarting once all missions are done. Ranks, mission lists and mission states are set up as
 * JSON strings in PlayerPrefs, and Restart reloads them from the same directory.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionsTests
{
	static bool Shown(string text)
	{
		return Host.Controls.Any(c => c.text == text);
	}

	static void Restart()
	{
		PlayerPrefs.Save();
		GameRun.Start("main_menu", Application.persistentDataPath);
	}

	[Fact]
	public void RankOpensDrawerWithTheThreeCurrentMissions()
	{
		GameRun.Start();
		// The rank label in the header opens the missions drawer.
		Host.Click("centeredlabelwhite");
		Assert.True(DefaultGUI.mission_menu.show);
		Assert.Equal(new[] { "create_competition", "empezar_carrera", "friendly_match" }, Missions.misiones_actuales.Select(m => m.id));
		Assert.True(Shown("Start competition") && Shown("Start career") && Shown("Friendly match"));
		Assert.True(Shown("Level 0: Under-10") && Shown("0/3"));
		// One Skip button for each of the three current missions.
		Assert.Equal(3, Host.Controls.Count(c => c.kind == "Button" && c.text == "Skip"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SkipCostsCoinsAndCompletesTheMission()
	{
		GameRun.Start();
		PlayerPrefs.SetInt("golden_balls", 1000);
		// The restart makes the game load the 1000 coins written to PlayerPrefs.
		Restart();
		Host.Click("centeredlabelwhite");
		Host.Click("Skip");
		Assert.True(Shown("Spend 500 coins?"));
		Host.Click("Yes");
		Host.Wait(5);
		Assert.Equal("main_menu", Host.Scene);
		// 1000 - 500 for the skip leaves 500, in memory and in PlayerPrefs.
		Assert.Equal(500, GlobalData.golden_balls);
		Assert.Equal(500, PlayerPrefs.GetInt("golden_balls"));
		Assert.Equal(2, Missions.actual_stars);
		// The skipped mission's slot gets the next mission.
		Assert.Equal("recibir_gol_1", Missions.misiones_actuales[0].id);
		Assert.Contains("\"complete\":\"True\"", PlayerPrefs.GetString("mission_create_competition", string.Empty));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SkipWithoutEnoughCoinsOpensTheStore()
	{
		GameRun.Start();
		Host.Click("centeredlabelwhite");
		Host.Click("Skip");
		Host.Click("Yes");
		Assert.Equal("store", Host.Scene);
		// 250 coins are less than 500, so Yes opens the store and nothing changes.
		Assert.Equal(250, GlobalData.golden_balls);
		Assert.Equal("create_competition", Missions.misiones_actuales[0].id);
		Assert.Equal(0, Missions.actual_stars);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FriendlyMatchCompletesMissionAddsStarsAndRankReward()
	{
		GameRun.Start();
		// Duration 0 makes the match short enough to end within the 200-second wait below.
		PlayerPrefs.SetInt("Duration", 0);
		// Starts at rank 0 with 2 stars, so one more completed mission reaches rank 1.
		PlayerPrefs.SetString("rank_actual", "{\"actual_rank\":\"0\",\"actual_stars\":\"2\"}");
		PlayerPrefs.SetString("mission_list_actual", "{\"m1\":\"jugar_partido_2\",\"m2\":\"empezar_carrera\",\"m3\":\"friendly_match\"}");
		Restart();
		Host.Click("FRIENDLY MATCH");
		Host.Click("ball_button");
		Host.Click("powercards/card_velocitat");
		Host.Click("nextbutton");
		Host.Wait(200);
		Host.Click("nextbutton");
		Assert.Equal("summary", Host.Scene);
		Host.Click("centeredlabelwhite");
		Host.Wait(5);
		Assert.Equal(1, Missions.actual_rank.id);
		Assert.Equal(0, Missions.actual_stars);
		// The 250 starting coins plus 100 from the rank reward make 350. The stars start again at
		// 0 at the new rank.
		Assert.Equal(350, GlobalData.golden_balls);
		Assert.Contains("\"complete\":\"True\"", PlayerPrefs.GetString("mission_friendly_match", string.Empty));
		Host.Click("centeredlabelwhite");
		Assert.True(Shown("Under-12") && Shown("Level 1: Under-12") && Shown("left: 1"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ViewMissionsBackButtonReturnsToMainMenu()
	{
		GameRun.Start("ViewMissions");
		Assert.True(Shown("Start competition"));
		Host.Click("newGUI/fondo_misiones");
		Assert.False(DefaultGUI.mission_menu.show);
		Host.Click("backbutton");
		Assert.Equal("main_menu", Host.Scene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MissionCompletedInLastSessionIsCountedOnStart()
	{
		GameRun.Start();
		// A mission saved as complete by an earlier session is counted on start without opening
		// the drawer.
		PlayerPrefs.SetString("mission_friendly_match", "{\"id\":\"friendly_match\",\"val\":\"1\",\"complete\":\"True\"}");
		Restart();
		Assert.Equal(1, Missions.actual_stars);
		// The completed mission was in the third slot, so index 2 gets the next mission.
		Assert.Equal("recibir_gol_1", Missions.misiones_actuales[2].id);
		Assert.Empty(Missions.misiones_cumplidas);
		Assert.False(DefaultGUI.mission_menu.show);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AllMissionsCompleteOffersRestart()
	{
		GameRun.Start();
		// A late rank with 19 stars; missions_complete stays false until the remaining mission is
		// marked done.
		PlayerPrefs.SetString("rank_actual", "{\"actual_rank\":\"15\",\"actual_stars\":\"19\"}");
		Restart();
		Assert.False(Missions.missions_complete);
		PlayerPrefs.SetString("mission_create_competition", "{\"id\":\"create_competition\",\"val\":\"1\",\"complete\":\"True\"}");
		// Two restarts come between the saved flag and the check; the test relies on both.
		Restart();
		Restart();
		Host.Click("centeredlabelwhite");
		Assert.True(Shown("You have completed all the missions! Start them again?"));
		Host.Click("Restart");
		Assert.Equal(0, Missions.actual_rank.id);
		Assert.Equal("create_competition", Missions.misiones_actuales[0].id);
		// Restart removes the saved rank, so the rank shows Under-10 again.
		Assert.Equal(string.Empty, PlayerPrefs.GetString("rank_actual", string.Empty));
		Assert.True(Shown("Under-10"));
		Assert.Empty(Host.Errors);
	}
}

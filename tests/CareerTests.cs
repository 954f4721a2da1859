/*
 * Drives the career mode end to end through Host, the test harness, by clicking controls by text,
 * texture or index and asserting on the current scene, PlayerPrefs, GlobalData and the harness's
 * error list. The helpers build on each other: Open seeds a player's progress and enters CAREER,
 * Kickoff opens a level and starts its match with one power card, FullTime lets the clock run out
 * and steps past the summary, and Replay restarts a level from the levels list. Each test ends by
 * asserting that Host.Errors is empty, so any error the game reported during the run fails it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CareerTests
{
	/// <summary>
	/// Matches a control's text exactly and nothing else; the competition tests' version also
	/// matches textures.
	/// </summary>
	static bool Shown(string text)
	{
		return Host.Controls.Any(c => c.text == text);
	}

	/// <summary>
	/// Clicks the n-th button, counting from zero, whose texture or style is what, passing its
	/// index as the click target so that one of several look-alike buttons can be chosen; ElementAt
	/// throws when fewer than n+1 buttons match.
	/// </summary>
	static void ClickNth(string what, int n)
	{
		Host.Click(Host.Controls.Where(c => c.kind == "Button" && (c.texture == what || c.style == what)).ElementAt(n).index.ToString());
	}

	static void Open(int done, int coins = 250)
	{
		// The first start lets the preferences below be written; the second start, from main_menu
		// with the persistent data path, is the run the test plays. The assertions after Open,
		// such as 250 seeded coins becoming 1250, show the seeded values are in effect.
		GameRun.Start();
		PlayerPrefs.SetInt("golden_balls", coins);
		PlayerPrefs.SetInt("CareerNamesSaved", 1);
		PlayerPrefs.SetString("CareerPlayerName", "Leo");
		PlayerPrefs.SetString("CareerTeamName", "Rovers");
		PlayerPrefs.SetInt("TutorialDone", 1);
		// Marks levels 1 to done as finished: Open(3) sets career_level_1 to career_level_3, and
		// Open(0) sets none.
		for (int i = 1; i <= done; i++)
			PlayerPrefs.SetInt("career_level_" + i, 1);
		PlayerPrefs.Save();
		GameRun.Start("main_menu", Application.persistentDataPath);
		Host.Click("CAREER");
	}

	static void Kickoff(int level)
	{
		Open(level - 1);
		// With no level done, CAREER lands straight on career_level_1, as
		// LevelStoryThenCardsThenItsMatch asserts, so the levels list and its nextbutton appear
		// only from level 2 on.
		if (Host.Scene == "career_levels")
			Host.Click("nextbutton");
		// Skip, then a tap, passes the level story; the speed card is the one power card chosen
		// before the match.
		Host.Click("Skip");
		Host.Tap();
		Host.Click("powercards/card_velocitat");
		Host.Click("nextbutton");
	}

	static void FullTime()
	{
		// Waits in steps of Host.Wait(10), at most 60 of them, until the match sets endGameState,
		// then passes full time and the summary.
		for (int i = 0; i < 60 && !GlobalData.endGameState; i++)
			Host.Wait(10);
		Host.Click("nextbutton");
		Assert.Equal("summary", Host.Scene);
		Host.Click("nextbutton");
	}

	static void Replay(int level)
	{
		Host.Tap();
		// The white buttons of the levels list count from zero, so level 3 is the button at 2;
		// unlike Kickoff, no card is clicked before nextbutton.
		ClickNth("newGUI/boto_blanc", level - 1);
		Host.Click("Skip");
		Host.Tap();
		Host.Click("nextbutton");
	}

	[Fact]
	public void CareerOptionsRefusesDefaultNamesSavesThemAndStartsTheTutorialMatch()
	{
		GameRun.Start();
		Host.Click("CAREER");
		Assert.Equal("career_options", Host.Scene);
		// Both names are still empty here, so the first nextbutton is refused; the second one is
		// refused too, with only the player name typed.
		Host.Click("nextbutton");
		Assert.True(Shown("You must enter your name and team name"));
		Host.Click("OK");
		ClickNth("textfield", 0);
		Host.Type("Leo");
		Host.Click("nextbutton");
		Assert.True(Shown("You must enter your name and team name"));
		Host.Click("OK");
		ClickNth("textfield", 1);
		Host.Type("Rovers");
		Host.Click("nextbutton");
		// With both names typed, the names are saved and the tutorial match is previewed.
		Assert.Equal("match_preview", Host.Scene);
		Assert.Equal("Leo", PlayerPrefs.GetString("CareerPlayerName", ""));
		Assert.Equal("Rovers", PlayerPrefs.GetString("CareerTeamName", ""));
		Assert.Equal(GameState.Tutorial, GlobalData.state);
		Assert.True(Shown("Rovers"));
		Host.Click("ball_button");
		Assert.EndsWith("StadiumLevel", Host.Scene);
		Assert.NotNull(GameObject.Find("TutorialInGame"));
		Assert.True(Shown(TutorialInGame.tutorial_texts[0]));
		// The tutorial's first text is shown on arrival and the second one after Host.Wait(8).
		Host.Wait(8);
		Assert.True(Shown(TutorialInGame.tutorial_texts[1]));
		Host.Click("skip");
		Assert.Equal("main_menu", Host.Scene);
		Assert.Contains(Host.Controls, c => c.text == "Leo" && c.style == "leftlabelwhite");
		// Now that the names are saved, CAREER skips career_options and opens level 1's story,
		// which uses both saved names.
		Host.Click("CAREER");
		Assert.Equal("career_level_1", Host.Scene);
		Assert.True(Shown("Level 1: Leo, lead Rovers to victory."));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelsOpenInOrderAndSkipCostsCoinsOrSendsToStore()
	{
		Open(1);
		Assert.Equal("career_levels", Host.Scene);
		// Index 2 is level 3, which stays closed because level 2 is not done.
		ClickNth("newGUI/boto_blanc", 2);
		Assert.Equal("career_levels", Host.Scene);
		// With 250 coins the skip cannot be paid, so Yes leads to the store and level 2 stays
		// unmarked.
		Host.Click("Skip");
		Host.Click("Yes");
		Assert.Equal("store", Host.Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("career_level_2"));
		// Reopened with 1000 coins, the skip is paid: 400 coins are left, so it cost 600; level 2
		// is marked and level 3's story now opens.
		Open(1, 1000);
		Host.Click("Skip");
		Host.Click("Yes");
		Assert.Equal(1, PlayerPrefs.GetInt("career_level_2"));
		Assert.Equal(400, GlobalData.golden_balls);
		ClickNth("newGUI/boto_blanc", 2);
		Assert.Equal("career_level_3", Host.Scene);
		Assert.Equal(3, GlobalData.current_carrer_level);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AllTenDonePaysOnceShowsChampionsAndRestarts()
	{
		// All ten levels are done with 250 coins seeded, so 1250 means a reward of 1000, shown as
		// +1,000.
		Open(10);
		Assert.Equal(1250, GlobalData.golden_balls);
		Assert.True(Shown("+1,000"));
		Host.Click("nextbutton");
		Assert.Equal("youwinLevel", Host.Scene);
		Assert.NotNull(GameObject.Find("Champions"));
		Host.Click("backbutton");
		Assert.Equal("career_levels", Host.Scene);
		// Coins still at 1250 after coming back from youwinLevel show the reward is not paid a
		// second time.
		Assert.Equal(1250, GlobalData.golden_balls);
		// Restart clears career progress: career_level_1 goes back to 0 and level 1's story opens.
		Host.Click("Restart");
		Assert.Equal("career_level_1", Host.Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("career_level_1"));
		Assert.Equal(1, GlobalData.current_carrer_level);
		Assert.True(Shown("Level 1: Leo, lead Rovers to victory."));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelStoryThenCardsThenItsMatch()
	{
		Open(0);
		Assert.Equal("career_level_1", Host.Scene);
		// A tap during the story does not leave it; Tap to continue appears only after Skip.
		Host.Tap();
		Assert.Equal("career_level_1", Host.Scene);
		Host.Click("Skip");
		Assert.True(Shown("Tap to continue"));
		Host.Tap();
		Assert.Equal("select_cards", Host.Scene);
		Host.Click("powercards/card_velocitat");
		Host.Click("nextbutton");
		Assert.StartsWith("sma_", Host.Scene);
		Assert.Equal(CareerDefault.scene_name, Host.Scene);
		Assert.Equal(8, GlobalData.team2.id);
		Assert.Equal("Rovers", GlobalData.team1.name);
		Assert.Equal(CareerSuccessConditions.Win, CareerConfig.career_success_condition);
		// The label has MatchEngine.OnGUI's format. In the career scene, MatchEngine.kickOff
		// starts the clock at CareerConfig.minutePart, 45 here, and counts the level's goal
		// offsets into the score.
		Assert.Equal(45, CareerConfig.minutePart);
		Assert.True(Shown("Rovers 2 - 0 Redmoor  45'"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WonLevelShowsWinStoryAndIsDoneLostLevelShowsLoseStory()
	{
		Kickoff(1);
		FullTime();
		// Level 1 is won, so it is marked done and the lottery comes before the win story.
		Assert.True(GlobalData.goals_1 > GlobalData.goals_2);
		Assert.Equal(1, PlayerPrefs.GetInt("career_level_1"));
		Assert.Equal("lottery", Host.Scene);
		Host.Click("5");
		Host.Wait(5);
		Host.Click("nextbutton");
		Assert.Equal("career_level_1", Host.Scene);
		Assert.True(Shown("Great job, Leo! Level 1 complete."));
		Host.Tap();
		Assert.Equal("career_levels", Host.Scene);
		// Level 2 ends in a draw, which fails it: the lose story shows and career_level_2 stays 0.
		Kickoff(2);
		FullTime();
		Assert.Equal(GlobalData.goals_1, GlobalData.goals_2);
		Assert.Equal("career_level_2", Host.Scene);
		Assert.True(Shown("Level 2 failed. Try again, Leo."));
		Assert.Equal(0, PlayerPrefs.GetInt("career_level_2"));
		Host.Tap();
		Assert.Equal("career_levels", Host.Scene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GoalScorerLevelIsWonOnlyWhenItsPlayerScores()
	{
		Kickoff(3);
		// Level 3 names a player, career_id_player, who must be in the user's team.
		Assert.Contains(GlobalData.team1.players, p => p.id == CareerConfig.career_id_player);
		FullTime();
		// After the first full time type_carrer is 2 and the level is replayed. The second run is
		// asserted to have a team-0 goal by the player with id 16065, with type_carrer 1 and the
		// level marked.
		Assert.Equal(2, GlobalData.type_carrer);
		Replay(3);
		FullTime();
		// stats_goals_player holds indexes into team1.players and is paired by position with
		// stats_goals_teams, so Where keeps only the scorers of team 0.
		Assert.Contains(GlobalData.stats_goals_player.Where((p, i) => GlobalData.stats_goals_teams[i] == 0), p => GlobalData.team1.players[p].id == 16065);
		Assert.Equal(1, GlobalData.type_carrer);
		Assert.Equal(1, PlayerPrefs.GetInt("career_level_3"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PenaltiesDecideADrawnPenaltyLevel()
	{
		Kickoff(9);
		FullTime();
		// Replays level 9, at most 12 more times, until a match ends level; when a run ends in the
		// lottery, the lottery is passed before replaying.
		for (int i = 0; i < 12 && GlobalData.goals_1 != GlobalData.goals_2; i++) {
			if (Host.Scene == "lottery") {
				Host.Click("5");
				Host.Wait(5);
				Host.Click("nextbutton");
			}
			Replay(9);
			FullTime();
		}
		Assert.Equal(GlobalData.goals_1, GlobalData.goals_2);
		// A draw on this level is settled by penalties: penalty_winner 1 with type_carrer 1 and
		// the lottery scene count as success.
		Assert.Equal(1, GlobalData.penalty_winner);
		Assert.Equal(1, GlobalData.type_carrer);
		Assert.Equal("lottery", Host.Scene);
		Assert.Empty(Host.Errors);
	}
}

/*
 * Plays a competition season through Host, the test harness, starting each test from a fresh
 * season with team 14 in North League and checking the results both on screen and in the game's
 * database through SQL. Value reads a single result, so each query names it v, and several values
 * are joined with '|' into one string. NewSeason also starts RecordsServer on a free local port
 * and gives it the game's secret key, so the records the game sends after a match are accepted.
 * PlayOwnMatch plays the user's next match from the competition menu and back to it, and Menu
 * picks one of the menu's tabs by position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CompetitionTests
{
	static bool Shown(string text)
	{
		return Host.Controls.Any(c => c.text == text || c.texture == text);
	}

	/// <summary>
	/// Returns column v of the first row only.
	/// </summary>
	static string Value(string sql)
	{
		return DefaultGUI.database.ExecuteQuery(sql).Rows[0]["v"];
	}

	static void CloseMissions()
	{
		// Waits two Host.Wait steps for the missions panel, which can appear on entering the menu,
		// and closes it by clicking its background so that later clicks reach the menu.
		Host.Wait(2);
		if (DefaultGUI.mission_menu.show)
			Host.Click("newGUI/fondo_misiones");
	}

	static void NewSeason()
	{
		GameRun.Start();
		Host.Click("COMPETITIONS");
		Host.Click("North League");
		Host.Click("teams/team_14");
		Host.Click("newGUI/boton_cargar");
		// Started only after the season exists and before any match. Start() with no port lets a
		// throwaway TcpListener pick a free port and clears any records left from an earlier test.
		GlobalData.records_url = RecordsServer.Start();
		// Copied from the game so that the server's MD5 check over name, id, points and the key
		// matches what the game sends.
		RecordsServer.secret_key = GlobalData.secret_key;
		CloseMissions();
	}

	/// <summary>
	/// Clicks the n-th menu tab, counting from zero; in these tests 1 shows standings and groups, 2
	/// the calendar and 3 the market.
	/// </summary>
	static void Menu(int n)
	{
		Host.Click(Host.Controls.Where(c => c.texture == "newGUI/boton_menu_bn" && c.kind == "Button").ElementAt(n).index.ToString());
	}

	static void PlayOwnMatch(System.Action atFullTime = null)
	{
		// From the menu, the first ball_button opens the preview and the second starts the match;
		// the power-card screen shows only sometimes.
		if (Host.Scene == "competition_menu")
			Host.Click("ball_button");
		Host.Click("ball_button");
		if (Host.Scene == "select_cards") {
			Host.Click("powercards/card_velocitat");
			Host.Click("nextbutton");
		}
		// Host.Wait(320) gives the match clock time to reach full time; atFullTime then runs,
		// which lets a test fix the score before it is recorded.
		Host.Wait(320);
		if (atFullTime != null)
			atFullTime();
		// Two nextbutton clicks with a wait between them pass the end of the match and the
		// summary.
		Host.Click("nextbutton");
		Host.Wait(90);
		Host.Click("nextbutton");
		if (Host.Scene == "lottery") {
			Host.Click("powercards/card_0");
			Host.Wait(3);
			Host.Click("nextbutton");
		}
		CloseMissions();
	}

	[Fact]
	public void EmptySlotCreatesSeasonSavedSlotLoadsDeleteRemoves()
	{
		NewSeason();
		Assert.Equal("competition_menu", Host.Scene);
		// A new season saves team 14 and builds 56 matches for competition 2, 40 league_groups
		// rows and 16 player rows for team 14.
		Assert.Equal("14", Value("select user_team as v from saved_games;"));
		Assert.Equal("56", Value("select count(*) as v from matches where id_competition=2;"));
		Assert.Equal("40", Value("select count(*) as v from league_groups;"));
		Assert.Equal("16", Value("select count(*) as v from players_stats where id_team=14;"));
		// Back shows the slot list: this season's slot names its team and league, two slots are
		// empty, and the next button reloads the season.
		Host.Back();
		Assert.Equal("create_competition", Host.Scene);
		Assert.True(Shown("Ashford United") && Shown("North League"));
		Assert.Equal(2, Host.Controls.Count(c => c.text == "Empty slot"));
		Host.Click("newGUI/boton_next");
		Assert.Equal("competition_menu", Host.Scene);
		Assert.Equal(14, GlobalData.currentcompetition.user_team);
		Host.Back();
		// Deleting after confirmation leaves no saved games and no matches at all.
		Host.Click("newGUI/boton_borrar");
		Assert.True(Shown("Sure to delete competition"));
		Host.Click("Yes");
		Assert.Equal("0", Value("select count(*) as v from saved_games;"));
		Assert.Equal("0", Value("select count(*) as v from matches;"));
		Assert.Equal("select_competition", Host.Scene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SavedCompetitionsListDeletesAfterConfirm()
	{
		NewSeason();
		// The testclick scene is loaded directly to exercise the saved competitions list's own
		// delete button.
		Host.LoadScene("testclick");
		Host.Click("newGUI/boton_borrar");
		Host.Click("Yes");
		Assert.Equal("0", Value("select count(*) as v from saved_games;"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LineupLiftsKeepersSanctionAndSavesOnlyItsSlot()
	{
		NewSeason();
		Host.Click("ball_button");
		// Sanctions the player at lineup 1, the goalkeeper as
		// NextOpensPreviewWithSavedLineupAndEasyWinOffersHarderDifficulty asserts, then copies
		// team 14's rows into saved game 2 with only id, id_saved_game and id_team set.
		DefaultGUI.database.ExecuteNonQuery("update players_stats set sanction=1 where id_team=14 and lineup=1;");
		DefaultGUI.database.ExecuteNonQuery("insert into players_stats (id,id_saved_game,id_team) select id,2,14 from players_stats where id_team=14;");
		GlobalData.addGoldenBalls(1000);
		Host.LoadScene("match_preview");
		Host.Click("Lineup");
		// The control drawn just before the sanctioned pill is the one that opens that player.
		Host.Click((Host.Controls.First(c => c.texture == "newGUI/pastilla_alineacion_sancionat").index - 1).ToString());
		Host.Click("newGUI/boto_sancio");
		Host.Click("Purchase");
		Assert.Equal("0", Value("select sanction as v from players_stats where id_team=14 and id_saved_game=1 and lineup=1;"));
		// boton_cargar saves the lineup and stays on the preview; saved game 2's rows keeping a
		// max lineup of 0 shows that the save touched only slot 1.
		Host.Click("newGUI/boton_cargar");
		Host.Wait(1);
		Assert.Equal("match_preview", Host.Scene);
		Assert.Equal("0", Value("select max(lineup) as v from players_stats where id_saved_game=2;"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HomeShowsNextMatchAndSquadAndPaysForPlayers()
	{
		NewSeason();
		Team team = Team.loadTeam(DefaultGUI.database, 14);
		team.loadAllPlayers(DefaultGUI.database, 1);
		Player first = team.all_players[0];
		Player second = team.all_players[1];
		Assert.True(Shown("Next match") && Shown(first.ShortenName()));
		DefaultGUI.database.ExecuteNonQuery("update players_stats set sanction=1 where id=" + first.id + ";");
		DefaultGUI.database.ExecuteNonQuery("update players_stats set injured=1 where id=" + second.id + ";");
		// Sets the coins to exactly 1000, whatever the season started with.
		GlobalData.addGoldenBalls(1000 - GlobalData.golden_balls);
		Host.LoadScene("competition_menu");
		Host.Wait(2);
		Host.Click("newGUI/boto_sancio");
		Host.Click("Purchase");
		Host.Click("newGUI/boto_lesionat");
		Host.Click("Purchase");
		Assert.Equal("0|0", Value("select sanction||'|'||(select injured from players_stats where id=" + second.id + ") as v from players_stats where id=" + first.id + ";"));
		// 100 coins left out of 1000 means lifting the sanction and the injury cost 900 together.
		Assert.Equal(100, GlobalData.golden_balls);
		// An upgrade is not affordable with 100 coins, so Purchase leads to the store.
		Host.Click("newGUI/boto_upgrade_player");
		Host.Click("Purchase");
		Assert.Equal("store", Host.Scene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void UpgradeAndFireFollowCoinsAndSquadRules()
	{
		NewSeason();
		GlobalData.addGoldenBalls(20000 - GlobalData.golden_balls);
		Host.Click("newGUI/boto_upgrade_player");
		Host.Click("Purchase");
		Assert.Equal("1", Value("select count(*) as v from players_stats where powerup=1;"));
		// One player is upgraded, at a cost of at least 1250 coins.
		Assert.True(GlobalData.golden_balls <= 20000 - 1250);
		Team team = Team.loadTeam(DefaultGUI.database, 14);
		team.loadAllPlayers(DefaultGUI.database, 1);
		int coins = GlobalData.golden_balls;
		// Fires the second squad player; the refund is half the player's average rounded down, so
		// an average of 75 gives 37 coins.
		Host.Click(Host.Controls.Where(c => c.texture == "newGUI/boton_basura" && c.kind == "Button").ElementAt(1).index.ToString());
		Host.Click("Yes");
		Assert.Equal("0", Value("select id_team as v from players_stats where id=" + team.all_players[1].id + ";"));
		Assert.Equal(coins + (int)Mathf.Floor(team.all_players[1].average / 2), GlobalData.golden_balls);
		// Moves every other rol 'G' player out of team 14, so no goalkeeper but all_players[0]
		// stays; the first bin button then must not sell that player.
		DefaultGUI.database.ExecuteNonQuery("update players_stats set id_team=0 where id in (select p.id from players p, players_stats ps where p.id=ps.id and ps.id_team=14 and p.rol='G' and p.id<>" + team.all_players[0].id + ");");
		Host.LoadScene("competition_menu");
		Host.Wait(2);
		Host.Click("newGUI/boton_basura");
		Host.Click("Yes");
		Assert.True(Shown("You cant sell player"));
		Assert.Equal("14", Value("select id_team as v from players_stats where id=" + team.all_players[0].id + ";"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MatchDayInStadiumUpdatesStandingsCalendarAndCoins()
	{
		NewSeason();
		int coins = GlobalData.golden_balls;
		PlayOwnMatch();
		Assert.Equal("competition_menu", Host.Scene);
		// A day of competition 2 plays 4 matches, which adds 8 to played_games, one for each side.
		Assert.Equal("4", Value("select count(*) as v from matches where id_competition=2 and data=1 and played=1;"));
		Assert.Equal("8", Value("select sum(played_games) as v from league_groups where id_competition=2;"));
		Assert.True(GlobalData.golden_balls > coins);
		Match own = Match.loadMatch(DefaultGUI.database.ExecuteQuery("select * from matches where data=1 and (id_team_1=14 or id_team_2=14);").Rows[0]);
		Menu(2);
		// The calendar shows the user's own score and the next round.
		Assert.True(Shown(own.goals_1 + " - " + own.goals_2) && Shown("Round 2"));
		Menu(1);
		// The leader, ranked by points, then goal difference, then goals for, must show its points
		// on the same row as its name, at the same rect.y.
		DataRow first = DefaultGUI.database.ExecuteQuery("select t.name, l.points from league_groups l, teams t where t.id=l.id_team and l.id_competition=2 order by points desc, (goals_favour-goals_against) desc, goals_favour desc;").Rows[0];
		GuiControl name = Host.Controls.First(c => c.text == first["name"]);
		Assert.Contains(Host.Controls, c => c.text == first["points"] && c.rect.y == name.rect.y);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MatchDayCountsInjuriesDownAndClearsServedSanctions()
	{
		NewSeason();
		string rival = Value("select case when id_team_1=14 then id_team_2 else id_team_1 end as v from matches where data=1 and (id_team_1=14 or id_team_2=14);");
		// Rival players injured for 2 days count down to 1 after one match day.
		DefaultGUI.database.ExecuteNonQuery("update players_stats set injured=2 where id_team=" + rival + ";");
		Host.Click("ball_button");
		// Team 14's substitutes, those with lineup above 11, get an injury of 1 and a sanction of
		// 1, both served by the match; 16 players less 11 starters leaves the 5 counted below.
		DefaultGUI.database.ExecuteNonQuery("update players_stats set injured=1, sanction=1 where id_team=14 and lineup>11;");
		PlayOwnMatch();
		Assert.Equal("1|1", Value("select min(injured)||'|'||max(injured) as v from players_stats where id_team=" + rival + ";"));
		Assert.Equal("0|0", Value("select max(injured)||'|'||max(sanction) as v from players_stats where id_team=14 and lineup>11;"));
		Assert.Equal("5", Value("select count(*) as v from players_stats where id_team=14 and lineup>11;"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void RankingPanelShowsRecordsSentAfterCompetitionMatch()
	{
		NewSeason();
		PlayOwnMatch();
		// The first record RecordsServer stores gets id 1, which the game saves as record_id; the
		// ranking then shows position 1 with the saved points.
		Assert.Equal("1", Value("select record_id as v from saved_games;"));
		Host.Click("Ranking");
		Assert.True(Shown("1. Player name") && Shown(Value("select points as v from saved_games;")));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DaysWithoutUserMatchPlayedByNextFillGroupsThenFinals()
	{
		NewSeason();
		// Marks all of competition 2 as played, so the user has no match that day and nextbutton
		// plays the day without one.
		DefaultGUI.database.ExecuteNonQuery("update matches set played=1 where id_competition=2;");
		Host.LoadScene("competition_menu");
		CloseMissions();
		Host.Click("nextbutton");
		Assert.Equal("competition_menu", Host.Scene);
		// Competition 1 gets 32 played_games from the day.
		Assert.Equal("32", Value("select sum(played_games) as v from league_groups where id_competition=1;"));
		Menu(1);
		Host.Click("International");
		Assert.True(Shown("Group A") && Host.Controls.Count(c => c.text == "1") >= 4);
		// Five more days, 2 to 6, finish the groups: fase becomes 2, and 16 matches are set over
		// rounds 7 and 8, shown as Round of 16.
		for (int day = 2; day <= 6; day++)
			Host.Click("nextbutton");
		Assert.Equal("2", Value("select fase as v from saved_games_competitions where id_competition=1;"));
		Assert.Equal("16", Value("select count(*) as v from matches where id_competition=1 and round in (7,8);"));
		Menu(1);
		Host.Click("International");
		Assert.True(Shown("Round of 16") && Shown("newGUI/pastilla_qualifying01"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GroupBoardShowsTwoGroupsOfFour()
	{
		NewSeason();
		// Competition 1 is cut to two groups and the rows beyond group 1 are removed; the board
		// must still show Group A with at least four 0 labels.
		DefaultGUI.database.ExecuteNonQuery("update competitions set league_groups=2 where id=1;");
		DefaultGUI.database.ExecuteNonQuery("delete from league_groups where id_competition=1 and group_number>1;");
		Host.LoadScene("competition_menu");
		CloseMissions();
		Menu(1);
		Host.Click("International");
		Assert.True(Shown("Group A") && Host.Controls.Count(c => c.text == "0") >= 4);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Clicks the row button drawn before the label with that name, that is, the last pijama_row
	/// button whose index is lower than the label's.
	/// </summary>
	static void ClickRow(string name)
	{
		int at = Host.Controls.First(c => c.text == name).index;
		Host.Click(Host.Controls.Last(c => c.index < at && c.texture == "newGUI/pijama_row" && c.kind == "Button").index.ToString());
	}

	[Fact]
	public void MarketSellsStarForCoins()
	{
		NewSeason();
		GlobalData.addGoldenBalls(10000 - GlobalData.golden_balls);
		Menu(3);
		ClickRow("Leo Nessi");
		Host.Click("Purchase");
		Assert.Equal("14", Value("select ps.id_team as v from players_stats ps, players p where p.id=ps.id and p.name='Leo Nessi';"));
		// 4000 coins left out of 10000 means the star cost 6000, and the market no longer lists
		// him.
		Assert.Equal(4000, GlobalData.golden_balls);
		Assert.Equal(CompetitionState.Menu, GlobalData.competition_state);
		Menu(3);
		Assert.False(Shown("Leo Nessi"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void NextOpensPreviewWithSavedLineupAndEasyWinOffersHarderDifficulty()
	{
		NewSeason();
		int coins = GlobalData.golden_balls;
		Host.Click("ball_button");
		Assert.Equal("match_preview", Host.Scene);
		Assert.Equal("11", Value("select count(*) as v from players_stats where id_team=14 and lineup between 1 and 11;"));
		// The goalkeeper is the player saved at lineup 1.
		Assert.Equal(Value("select id as v from players_stats where id_team=14 and lineup=1;"), GlobalData.team1.goalkeeper.id.ToString());
		Assert.True(Shown(GlobalData.team1.getEscudoURL()) && Shown(GlobalData.team2.getEscudoURL()));
		// Forces a 3 - 0 win at full time, which is saved as the user's 3 goals and prompts for a
		// harder difficulty.
		PlayOwnMatch(() => { GlobalData.goals_1 = 3; GlobalData.goals_2 = 0; });
		Assert.Equal("competition_menu", Host.Scene);
		Assert.Equal("3", Value("select case when id_team_1=14 then goals_1 else goals_2 end as v from matches where data=1 and (id_team_1=14 or id_team_2=14);"));
		Assert.True(GlobalData.golden_balls > coins);
		Assert.True(Shown("You are winning easily. Change the difficulty from Easy to Medium?"));
		Host.Click("OK");
		// Accepting stores dificulty 1 in the saved game and in PlayerPrefs, shown as MEDIUM.
		Assert.Equal("1", Value("select dificulty as v from saved_games;"));
		Assert.Equal(1, PlayerPrefs.GetInt("DifficultyLevel", 0));
		Assert.Equal("MEDIUM", GlobalData.Difficult);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SeasonGoesThroughKnockoutsToChampionThenSeasonEndStartsNext()
	{
		NewSeason();
		// Many games left and 50000 coins keep limits and costs from stopping the run; the loop
		// runs at most 60 days, until the competition finishes or the menu is left.
		PlayerPrefs.SetInt("GamesLeftNum", 40);
		GlobalData.addGoldenBalls(50000);
		for (int day = 0; day < 60 && Host.Scene == "competition_menu" && !GlobalData.currentcompetition.hasFinished(); day++) {
			// Host.Click returns false when nothing was clicked, so a day without the user's match
			// is advanced with nextbutton.
			if (!Host.Click("ball_button"))
				Host.Click("nextbutton");
			if (Host.Scene != "match_preview")
				continue;
			Host.Click("ball_button");
			// Still being on the preview means the match was refused; the blocking injury or
			// sanction is paid from the menu and the day is retried.
			if (Host.Scene == "match_preview") {
				Host.Back();
				CloseMissions();
				Host.Click(Shown("newGUI/boto_lesionat") ? "newGUI/boto_lesionat" : "newGUI/boto_sancio");
				Host.Click("Purchase");
				continue;
			}
			if (Host.Scene == "select_cards") {
				Host.Click("powercards/card_velocitat");
				Host.Click("nextbutton");
			}
			// The match is left early through Back and the delete button with Yes, then the
			// summary is passed, with up to 30 tries.
			Host.Back();
			Host.Click("newGUI/boton_borrar");
			Host.Click("Yes");
			for (int t = 0; t < 30 && Host.Scene == "summary"; t++) {
				Host.Wait(3);
				Host.Click("nextbutton");
			}
			if (Host.Scene == "lottery") {
				Host.Click("powercards/card_0");
				Host.Click("nextbutton");
			}
		}
		Assert.Equal("competition_menu", Host.Scene);
		// Expects one played final, in round 13, with every competition of the saved game at fase
		// 100.
		Assert.Equal("1|100|100", Value("select count(*)||'|'||(select min(fase) from saved_games_competitions)||'|'||(select max(fase) from saved_games_competitions) as v from matches where id_competition=1 and round=13 and played=1;"));
		string champion = Team.loadTeam(DefaultGUI.database, Match.loadMatch(DefaultGUI.database.ExecuteQuery("select * from matches where id_competition=1 and round=13;").Rows[0]).getGanador()).name;
		CloseMissions();
		Host.Click("nextbutton");
		Assert.Equal("season_end", Host.Scene);
		Assert.True(Shown("End of season") && Shown("Winner") && Shown(champion));
		Assert.True(Shown(GlobalData.currentcompetition.getEndPosition(Competition.getByPK(DefaultGUI.database, 2, GlobalData.currentcompetition.id))));
		Host.Click("nextbutton");
		// Confirming at the season end starts season 2 at day 1 with 152 unplayed matches.
		Host.Click("Yes");
		Assert.Equal("competition_menu", Host.Scene);
		Assert.Equal("2|1", Value("select season||'|'||data as v from saved_games;"));
		Assert.Equal("152", Value("select count(*) as v from matches where played=0;"));
		Assert.True(Shown("Next match") && Shown("Round1"));
		Assert.Empty(Host.Errors);
	}
}

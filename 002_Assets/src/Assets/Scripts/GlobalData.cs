/*
 * Holds process-wide static state for menus and matches, and the bookkeeping that runs when a
 * match ends. Scenes read and write the settings, scores and flags directly. Golden balls, games
 * left and finished career levels persist in PlayerPrefs. goToPlayMatch spends a game, resets the
 * per-match fields and picks the match scene. EndMatch then either calls endCompetitionDay, which
 * records the user's result, simulates the rest of the day's fixtures in the database and advances
 * each competition's phase, or runs mission and career bookkeeping and opens the summary. Games
 * left refill one per 1800 seconds, up to a stored limit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobalData
{
	public static GameState state = GameState.Main;
	public static CompetitionState competition_state = CompetitionState.Menu;
	public static string competition = string.Empty;
	public static SavedCompetition currentcompetition;
	public static SqliteDatabase database;
	public static Team team1;
	public static Team team2;
	/// <summary>
	/// The engine side the user plays, 1 or 2. When it is 2, endCompetitionDay swaps the goals and
	/// flips the penalty winner before storing the match.
	/// </summary>
	public static int local_team = 1;
	public static string TacticTeam0 = "newTactics/433";
	public static string TacticTeam1 = "newTactics/433";
	public static Tactic[] tactics;
	public static string exit_scene = "main_menu";
	public static string nextScene = "main_menu";
	public static string interstitialMsg = string.Empty;
	public static TutorialConfig tutorial_config = new TutorialConfig();
	public static bool bTooGood = false;

	public static string Difficult = "EASY";
	public static int DurationMinutes = 5;
	public static string Control = "2BUTTONS";

	public static int golden_balls = 0;
	public static int default_games_left_limit = 5;

	public static string career_player_name = string.Empty;
	public static string career_team_name = string.Empty;
	public static int type_carrer = 0;
	public static int current_carrer_level = 1;
	public static int carrer_levels_count = 10;

	public static int velocitat_activat = 0;
	public static int defensa_activat = 0;
	public static int resistencia_activat = 0;
	public static int tecnica_activat = 0;
	public static int xutar_activat = 0;

	/// <summary>
	/// Final score by engine side. advanceMissions feeds goals_1 to the scoring missions and
	/// goals_2 to the conceding ones.
	/// </summary>
	public static int goals_1 = 0;
	public static int goals_2 = 0;
	public static int goals_1_ida = -1;
	public static int goals_2_ida = -1;
	/// <summary>
	/// 1 when team1 won, 2 when team2 won, 0 for a draw. penalty_winner uses the same 1/2
	/// numbering.
	/// </summary>
	public static int last_winner = 0;
	public static int penalty_winner = 0;
	/// <summary>
	/// Parallel arrays with one entry per goal: a time value, the scoring side (0 team1, 1 team2)
	/// and an index into that team's players. A player index below zero is skipped when goals are
	/// credited.
	/// </summary>
	public static int[] stats_goals_minutes = new int[0];
	public static int[] stats_goals_teams = new int[0];
	public static int[] stats_goals_player = new int[0];
	public static CashFlow matchCash;
	public static bool pauseState = false;
	public static bool endGameState = false;
	public static bool endCloseGameState = false;
	public static bool closeGame = false;
	public static bool gameClosed = false;
	public static bool extraTimeState = false;
	public static bool pause_menu_cancel = false;
	public static bool pause_menu_continue = false;

	public static int DBVersion = 114;
	public static bool isLite = false;
	public static string facebook_url = "http://www.facebook.example/strikersoccer2";
	public static string twitter_url = "http://twitter.example/strikersoccer2";
	public static string records_url = "http://127.0.0.1:47631/";
	public static string promo_url = "http://127.0.0.1:47631/";
	public static string secret_key = "RECORDS_SECRET_PLACEHOLDER";
	public static bool TestMode = false;

	public static void setDifficult(int level)
	{
		// level is clamped to 0..2, so 5 gives HARD and -1 gives EASY.
		Difficult = new string[]{"EASY", "MEDIUM", "HARD"}[Math.Max(0, Math.Min(level, 2))];
	}

	public static void setDuration(int index)
	{
		// A negative index gives 1 minute. Indexes 0 to 3 map to 3, 5, 10 and 15, and any larger
		// index stays at 15.
		DurationMinutes = index < 0 ? 1 : new int[]{3, 5, 10, 15}[Math.Min(index, 3)];
	}

	public static void setControl(int index)
	{
		// Only index 1 selects KIDS; every other value falls back to 2BUTTONS.
		Control = index == 1 ? "KIDS" : "2BUTTONS";
	}

	public static string getUrlCurrent()
	{
		return mobileIntegration.MARKET_URL;
	}

	public static void loadGoldenBalls()
	{
		golden_balls = PlayerPrefs.GetInt("golden_balls", 0);
	}

	public static void addGoldenBalls(int balls)
	{
		// Every change is saved to PlayerPrefs at once. A negative amount spends balls.
		golden_balls += balls;
		PlayerPrefs.SetInt("golden_balls", golden_balls);
		PlayerPrefs.Save();
	}

	public static bool substractGoldenBalls(int balls, string label)
	{
		// A short balance is refused, with no change and no tracking event.
		if (golden_balls < balls)
			return false;
		addGoldenBalls(-balls);
		mobileIntegration.trackEvent("golden_balls", "spend", label, balls);
		return true;
	}

	public static void migrateCoins()
	{
		// Moves the old coins balance into golden balls and deletes that key, so a second call
		// adds 0.
		addGoldenBalls(PlayerPrefs.GetInt("coins", 0));
		PlayerPrefs.DeleteKey("coins");
	}

	public static int getCurrentGamesLeft()
	{
		// Grants one game for every full 1800 seconds since the stored time, capped at
		// GamesLeftLimit. The count and the time are written back on every call.
		int num = PlayerPrefs.GetInt("GamesLeftNum", default_games_left_limit);
		int limit = PlayerPrefs.GetInt("GamesLeftLimit", default_games_left_limit);
		DateTime last;
		// When the count is at or above the limit, or the stored time does not parse, the clock
		// restarts from now and nothing refills. A count that addGamesLeft pushed above the limit
		// stays above it.
		if (num >= limit || !DateTime.TryParse(PlayerPrefs.GetString("GamesLeftLastTime", string.Empty), out last))
			last = DateTime.Now;
		int refill = (int)(DateTime.Now.Subtract(last).TotalSeconds / 1800);
		if (refill > 0)
		{
			// Example: limit 5, num 2, last 65 minutes ago. refill = 3900 / 1800 = 2, so num
			// becomes 4. last moves forward 3600 seconds, which keeps the 5 leftover minutes
			// toward the next game. Reaching the limit resets last to now.
			num = Math.Min(limit, num + refill);
			last = num >= limit ? DateTime.Now : last.AddSeconds(refill * 1800);
		}
		PlayerPrefs.SetInt("GamesLeftNum", num);
		PlayerPrefs.SetString("GamesLeftLastTime", last.ToString("yyyy-MM-dd H:mm:ss"));
		PlayerPrefs.Save();
		return num;
	}

	public static void spendGameLeft()
	{
		// Refreshes first so pending refills count, then spends one, never going below 0.
		PlayerPrefs.SetInt("GamesLeftNum", Math.Max(0, getCurrentGamesLeft() - 1));
		PlayerPrefs.Save();
	}

	public static void addGamesLeft()
	{
		// Tops the count up to the limit. If the count is already above the limit, 0 is added.
		addGamesLeft(Math.Max(0, PlayerPrefs.GetInt("GamesLeftLimit", default_games_left_limit) - getCurrentGamesLeft()));
	}

	public static void addGamesLeft(int games)
	{
		// No cap is applied here, so the count can exceed the limit.
		PlayerPrefs.SetInt("GamesLeftNum", getCurrentGamesLeft() + games);
		PlayerPrefs.Save();
	}

	public static void setGamesLeftLimit(int limit)
	{
		PlayerPrefs.SetInt("GamesLeftLimit", limit);
		PlayerPrefs.Save();
	}

	public static void showPopupMission(Missions.Mission mission)
	{
		mobileIntegration.trackEvent("missions", "complete", mission.id, 1);
		if (DefaultGUI.mission_menu != null)
			DefaultGUI.mission_menu.setShow(true);
	}

	public static void goToInterstital(string scene, string msg)
	{
		// nextScene keeps the real destination even when ads are off and the jump goes straight to
		// scene.
		nextScene = scene;
		interstitialMsg = msg;
		DefaultGUI.jumpScene(AdBurst.adsEnabled() ? "interstitial" : scene);
	}

	public static string goToPlayMatch()
	{
		// Consumes one game from the refill counter, then clears every per-match result and flag
		// left from the previous match.
		spendGameLeft();
		goals_1 = 0;
		goals_2 = 0;
		last_winner = 0;
		penalty_winner = 0;
		stats_goals_minutes = new int[0];
		stats_goals_teams = new int[0];
		stats_goals_player = new int[0];
		pauseState = endGameState = endCloseGameState = closeGame = gameClosed = false;
		extraTimeState = pause_menu_cancel = pause_menu_continue = false;
		// A career level with a scene name set plays in that scene. Otherwise one of four stadium
		// prefixes is picked at random; Range with int bounds returns 0 to 3.
		if (state == GameState.Career && CareerDefault.scene_name != string.Empty)
			return CareerDefault.scene_name;
		return new string[]{"day", "night", "dawn", "rain"}[UnityEngine.Random.Range(0, 4)] + "StadiumLevel";
	}

	public static void playMatchRandomResultado(int goals_before_1, int goals_before_2)
	{
		// Each team's goals are drawn from 0 up to (bracket + 1) * 2 - 1, where bracket = (level -
		// 70) / 10 + 1 clamped to 1..3. Example: level 85 gives bracket 2 and 0-5 goals, level 60
		// gives bracket 1 and 0-3, level 100 gives bracket 3 and 0-7.
		int n1 = UnityEngine.Random.Range(0, (Math.Max(1, Math.Min((team1.level - 70) / 10 + 1, 3)) + 1) * 2);
		int n2 = UnityEngine.Random.Range(0, (Math.Max(1, Math.Min((team2.level - 70) / 10 + 1, 3)) + 1) * 2);
		stats_goals_minutes = new int[n1 + n2];
		stats_goals_teams = new int[n1 + n2];
		stats_goals_player = new int[n1 + n2];
		// Times fall between 60 and 5399. They are sorted next, so index order is time order.
		for (int i = 0; i < n1 + n2; i++)
			stats_goals_minutes[i] = UnityEngine.Random.Range(60, 5400);
		Array.Sort(stats_goals_minutes);
		for (int i = 0, left1 = n1; i < n1 + n2; i++)
		{
			// Each goal goes to team1 with chance left1 / goals still unassigned. This puts
			// exactly n1 goals on side 0 and n2 on side 1, spread randomly through the match.
			stats_goals_teams[i] = UnityEngine.Random.Range(0, n1 + n2 - i) < left1 ? 0 : 1;
			// left1 drops only when the goal went to side 0.
			left1 -= 1 - stats_goals_teams[i];
			Player[] players = (stats_goals_teams[i] == 0 ? team1 : team2).players;
			stats_goals_player[i] = UnityEngine.Random.Range(0, players.Length);
		}
		// The new goals add to the score passed in. Both the team objects and the static totals
		// receive the result.
		goals_1 = team1.goals = goals_before_1 + n1;
		goals_2 = team2.goals = goals_before_2 + n2;
		last_winner = goals_1 > goals_2 ? 1 : (goals_1 < goals_2 ? 2 : 0);
		// Drawn as 1 or 2 whatever the score.
		penalty_winner = UnityEngine.Random.Range(1, 3);
	}

	public static int[] getPenaltyResult()
	{
		// The loser scores 2 to 4 and the winner one more, ordered by penalty_winner. For example,
		// lost 3 with winner 2 gives {3, 4}.
		int lost = UnityEngine.Random.Range(2, 5);
		return penalty_winner == 1 ? new int[]{lost + 1, lost} : new int[]{lost, lost + 1};
	}

	public static void EndMatch()
	{
		// A competition match with a loaded save takes its own path, which advances missions and
		// jumps scenes by itself.
		if (state == GameState.Competition && currentcompetition != null)
		{
			endCompetitionDay(currentcompetition);
			return;
		}
		advanceMissions();
		// endCareerLevel runs after this line, so its career scene replaces main_menu.
		// advanceMissions has already run, so a last_winner change made there does not reach the
		// match missions.
		exit_scene = "main_menu";
		if (state == GameState.Friendly)
			Missions.addMission(Missions.friendly_match, 1);
		if (state == GameState.Career)
			endCareerLevel();
		DefaultGUI.jumpScene("summary");
	}

	static void endCareerLevel()
	{
		// A draw counts as won only when the level allows a shootout and side 1 won it.
		bool won = goals_1 > goals_2 || (goals_1 == goals_2 && CareerConfig.career_penalty_shootout && penalty_winner == 1);
		bool scorer = false;
		// scorer becomes true when any side-0 goal was scored by the player whose id equals
		// career_id_player.
		for (int i = 0; i < stats_goals_teams.Length; i++)
			scorer |= stats_goals_teams[i] == 0 && stats_goals_player[i] >= 0 && team1.players[stats_goals_player[i]].id == CareerConfig.career_id_player;
		CareerSuccessConditions c = CareerConfig.career_success_condition;
		// GOLDEN_GOAL needs the first goal in the arrays to be side 0. Any condition not listed
		// falls back to goals_1 beating goals_offset_1.
		bool success = c == CareerSuccessConditions.Win ? won
			: c == CareerSuccessConditions.PlayerScore ? scorer
			: c == CareerSuccessConditions.GOLDEN_GOAL ? stats_goals_teams.Length > 0 && stats_goals_teams[0] == 0
			: goals_1 > CareerConfig.goals_offset_1;
		if (won && goals_1 == goals_2)
			last_winner = 1;
		// type_carrer 1 marks success, 2 failure.
		type_carrer = success ? 1 : 2;
		Missions.addMission(Missions.empezar_carrera, 1);
		if (success)
		{
			// Marks the level done under career_level_N. The milestone missions fire from level 5
			// and from level 10.
			PlayerPrefs.SetInt("career_level_" + current_carrer_level, 1);
			PlayerPrefs.Save();
			if (current_carrer_level >= 5)
				Missions.addMission(Missions.carrera_5, 1);
			if (current_carrer_level >= 10)
				Missions.addMission(Missions.carrera_10, 1);
		}
		// Returns to the level's own scene, which Scenes registers as career_level_N.
		exit_scene = "career_level_" + current_carrer_level;
	}

	static void endCompetitionDay(SavedCompetition sc)
	{
		// The match day is the earliest unplayed match on or after the save's date. If none is
		// left, the save is not touched and the menu opens.
		DataTable dt = database.ExecuteQuery("select * from matches where id_saved_game=" + sc.id + " and data>=" + sc.data + " and played=0 order by data asc limit 1;");
		if (dt.Rows.Count == 0)
		{
			DefaultGUI.jumpScene("competition_menu");
			return;
		}
		sc.data = int.Parse(dt.Rows[0]["data"]);
		string day = " from matches where id_saved_game=" + sc.id + " and data=" + sc.data;
		// Every team playing that day has its injuries counted down by one, never below 0, and its
		// sanctions cleared in the database.
		database.ExecuteNonQuery("update players_stats set injured=max(injured-1,0), sanction=0 where id_saved_game=" + sc.id + " and id_team in (select id_team_1" + day + " union select id_team_2" + day + ");");
		// The user's unplayed match that day, if any, receives the engine result.
		dt = database.ExecuteQuery("select *" + day + " and played=0 and (id_team_1=" + sc.user_team + " or id_team_2=" + sc.user_team + ");");
		Match own = dt.Rows.Count > 0 ? Match.loadMatch(dt.Rows[0]) : null;
		if (own != null)
		{
			// Stored goals follow the match's own team order. When the user was side 2, the goals
			// are swapped and the penalty winner is flipped with 3 - x, so 1 becomes 2.
			own.goals_1 = local_team == 1 ? goals_1 : goals_2;
			own.goals_2 = local_team == 1 ? goals_2 : goals_1;
			own.penalty_winner = local_team == 1 ? penalty_winner : 3 - penalty_winner;
			own.played = 1;
			own.update(database);
			Competition comp = Competition.getByPK(database, own.id_competition, sc.id);
			// When irAPenaltis returns true, the shootout decides last_winner and the penalty
			// missions.
			if (own.irAPenaltis(database, sc.user_team, comp.fase, comp.away_home_cup, goals_1, goals_2))
			{
				last_winner = penalty_winner;
				Missions.addMission(Missions.partido_penaltis, 1);
				Missions.addMission(penalty_winner == 1 ? Missions.win_penalty : Missions.lose_penalty, 1);
			}
			// Side 0 is team1 and side 1 is team2, matching the values in stats_goals_teams.
			saveStats(team1, 0, sc.id);
			saveStats(team2, 1, sc.id);
		}
		// Covers every match of the day, including the user's, which is now marked played.
		// Unplayed matches are simulated, all of them get random injuries, and those with
		// eliminatoria 0 have their result processed.
		dt = database.ExecuteQuery("select *" + day + ";");
		foreach (DataRow row in dt.Rows)
		{
			Match m = Match.loadMatch(row);
			if (m.played == 0)
				m.playRandomMatch(database);
			m.randomInjures(database);
			if (m.eliminatoria == 0)
				m.procesarResultadoPartido(database, sc.id, m.id_competition);
		}
		if (own != null)
		{
			// Runs only when the user played. The save moves on a round, missions advance, and
			// bTooGood is set when team1 won by 3 or more.
			sc.nextRound(own);
			advanceMissions();
			bTooGood = goals_1 - goals_2 >= 3;
		}
		// Every competition in the save is advanced. Then the save is written and its competitions
		// are reloaded.
		foreach (SavedGameCompetitions sgc in sc.competitions)
			advanceCompetition(sc, Competition.getByPK(database, sgc.id_competition, sc.id));
		sc.update(database);
		sc.loadCompetitions(database);
		if (own == null)
		{
			DefaultGUI.jumpScene("competition_menu");
			return;
		}
		state = GameState.Competition;
		exit_scene = "competition_menu";
		DefaultGUI.jumpScene("summary");
	}

	static void saveStats(Team team, int side, int savegame)
	{
		// Works on a copy, so adding the goalkeeper leaves team.players unchanged.
		List<Player> lineup = new List<Player>(team.players);
		if (team.goalkeeper != null)
			lineup.Add(team.goalkeeper);
		foreach (Player p in lineup)
		{
			// These are the in-memory counterparts of the database update in endCompetitionDay.
			p.injured = Math.Max(p.injured - 1, 0);
			p.sanction = 0;
		}
		// Goals are credited by index into team.players, not into the lineup copy.
		for (int i = 0; i < stats_goals_teams.Length; i++)
			if (stats_goals_teams[i] == side && stats_goals_player[i] >= 0)
				team.players[stats_goals_player[i]].goals++;
		// When saveStatsAfterMatch returns 1 for a side-0 player, the sancion mission advances.
		foreach (Player p in lineup)
			if (p.saveStatsAfterMatch(database, savegame, true) == 1 && side == 0)
				Missions.addMission(Missions.sancion, 1);
	}

	static void advanceCompetition(SavedCompetition sc, Competition comp)
	{
		string where = " from matches where id_saved_game=" + sc.id + " and id_competition=" + comp.id;
		// n counts this competition's unplayed matches and r is their lowest round.
		DataTable dt = database.ExecuteQuery("select count(*) as n, min(round) as r" + where + " and played=0;");
		if (comp.league_groups == 1 && sc.getWinnersLeague(comp, 1)[0] == sc.user_team)
			Missions.addMission(Missions.lead_league, 1);
		// While unplayed matches remain, only the round moves to the earliest one. A competition
		// at phase 100 is left as it is. Only a fully played competition goes on to draw its next
		// phase.
		if (int.Parse(dt.Rows[0]["n"]) > 0 || comp.fase == 100)
		{
			if (comp.fase != 100)
				setFase(sc, comp.id, comp.fase, int.Parse(dt.Rows[0]["r"]));
			return;
		}
		List<int> teams = new List<int>();
		// After a group stage with several groups, group g's winner meets the runner-up of group g
		// ^ 1. So groups 0 and 1 cross, then 2 and 3.
		for (int g = 0; comp.fase == 1 && comp.league_groups > 1 && g < comp.league_groups; g++)
		{
			teams.Add(groupTeam(sc, comp, g, 0));
			teams.Add(groupTeam(sc, comp, g ^ 1, 1));
		}
		// Past the group stage, the winners of the current round are collected in eliminatoria
		// order. Two-legged ties before the final (away_home_cup 1, phase below 50) use
		// getGanadorEliminatoria; the others use getGanador.
		dt = database.ExecuteQuery("select *" + where + " and round=" + comp.round + " order by eliminatoria;");
		foreach (DataRow row in dt.Rows)
			if (comp.fase > 1)
				teams.Add(comp.away_home_cup == 1 && comp.fase < 50 ? Match.loadMatch(row).getGanadorEliminatoria(database) : Match.loadMatch(row).getGanador());
		// The next phase comes from the number of ties: 8 gives 2, 4 gives 3, 2 gives 4, 1 gives
		// the final at 50, and anything else ends at 100. Example: 16 teams make 8 ties and phase
		// 2. A single league collects no teams, gets 0 ties and ends.
		int ties = teams.Count / 2;
		int fase = ties == 8 ? 2 : (ties == 4 ? 3 : (ties == 2 ? 4 : (ties == 1 ? 50 : 100)));
		if (fase == 100)
		{
			// Exactly one team left means the final's winner.
			if (teams.Count == 1 && teams[0] == sc.user_team)
				Missions.addMission(Missions.ganar_champions, 1);
			if (comp.league_groups == 1 && sc.getWinnersLeague(comp, 1)[0] == sc.user_team)
				Missions.addMission(Missions.ganar_liga, 1);
			setFase(sc, comp.id, 100, comp.round);
			return;
		}
		// Phase 2 plays round 7, phase 3 round 9, phase 4 round 11 and the final round 13. Second
		// legs take round + 1 (8, 10, 12).
		int round = fase == 50 ? 13 : 2 * fase + 3;
		// All generarPartido calls sit between startPartidosGeneration and insertarPartidos, which
		// receives the database.
		Match.startPartidosGeneration();
		for (int k = 0; k < ties; k++)
		{
			// Consecutive teams pair up, 0 with 1 and 2 with 3. k + 1 is passed for each pair, so
			// the first pair gets 1.
			Match.generarPartido(teams[2 * k], teams[2 * k + 1], round, 0, sc.id, comp.id, comp.id != sc.id_competition, k + 1);
			if (comp.away_home_cup == 1 && fase < 50)
				Match.generarPartido(teams[2 * k + 1], teams[2 * k], round + 1, 0, sc.id, comp.id, comp.id != sc.id_competition, k + 1);
		}
		Match.insertarPartidos(database);
		setFase(sc, comp.id, fase, round);
	}

	static int groupTeam(SavedCompetition sc, Competition comp, int group, int position)
	{
		// Ranks the group by points, goal difference, goals scored, then higher id_team. Position
		// 0 returns the first team and 1 the second.
		DataTable dt = database.ExecuteQuery("select id_team from league_groups where id_saved_game=" + sc.id + " and id_competition=" + comp.id + " and group_number=" + group + " order by points desc,(goals_favour-goals_against) desc, goals_favour desc, id_team desc limit 1 offset " + position + ";");
		return int.Parse(dt.Rows[0]["id_team"]);
	}

	static void setFase(SavedCompetition sc, int id_competition, int fase, int round)
	{
		database.ExecuteNonQuery("update saved_games_competitions set fase=" + fase + ",round=" + round + " where id_saved_game=" + sc.id + " and id_competition=" + id_competition + ";");
	}

	static void advanceMissions()
	{
		// Reads the final score and last_winner, so it has to run before goToPlayMatch clears them
		// for the next match.
		foreach (string code in new string[]{Missions.end_match_count, Missions.jugar_1partidos, Missions.jugar_partido_2, Missions.jugar_partido_5, Missions.jugar_partido_10})
			Missions.addMission(code, 1);
		foreach (string code in new string[]{Missions.marcar_total_3, Missions.marcar_total_6, Missions.marcar_total_10, Missions.marcar_total_25})
			Missions.addMission(code, goals_1);
		foreach (string code in new string[]{Missions.marcar_goles_1, Missions.marcar_goles_2, Missions.marcar_goles_3, Missions.marcar_goles_5})
			Missions.addMission(code, goals_1, true);
		foreach (string code in new string[]{Missions.recibir_gol_1, Missions.recibir_gol_2, Missions.recibir_gol_3})
			Missions.addMission(code, goals_2, true);
		foreach (string code in new string[]{Missions.ganar_partido, Missions.ganar_partido_3, Missions.ganar_partido_5, Missions.ganar_partido_10})
			Missions.addMission(code, last_winner == 1 ? 1 : 0);
		Missions.addMission(Missions.perder_partido_3, last_winner == 2 ? 1 : 0);
		Missions.addMission(Missions.recibir_goles_0, goals_2 == 0 ? 1 : 0);
		Missions.addMission(Missions.amarilla, team1.yellowCards);
		Missions.addMission(Missions.roja, team1.redCards);
		Missions.addMission(Missions.hacer_faltas_3, team1.faults);
		Missions.addMission(Missions.hacer_faltas_10, team1.faults);
		Missions.addMission(Missions.pases_15, team1.successfullPasses >= 15 ? 1 : 0);
		Missions.addMission(Missions.pases_30, team1.successfullPasses >= 30 ? 1 : 0);
		Missions.addMission(Missions.pases_50, team1.successfullPasses >= 50 ? 1 : 0);
		Missions.addMission(Missions.chutar_10, team1.totalShots >= 10 ? 1 : 0);
		Missions.addMission(Missions.chutar_15, team1.totalShots >= 15 ? 1 : 0);
		Missions.addMission(Missions.chutar_20, team1.totalShots >= 20 ? 1 : 0);
		// Exactly one difficulty mission advances. Any value other than EASY or MEDIUM counts as
		// hard.
		Missions.addMission(Difficult == "EASY" ? Missions.jugar_facil : (Difficult == "MEDIUM" ? Missions.jugar_medio : Missions.jugar_dificil), 1);
		// A 10-minute match advances none of the duration missions.
		Missions.addMission(Missions.jugar_minutos_3, DurationMinutes == 3 ? 1 : 0);
		Missions.addMission(Missions.jugar_minutos_5, DurationMinutes == 5 ? 1 : 0);
		Missions.addMission(Missions.jugar_minutos_15, DurationMinutes == 15 ? 1 : 0);
	}
}

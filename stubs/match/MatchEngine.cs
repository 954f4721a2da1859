// Stands in for the match engine of the stadium scenes (players, ball play, clock, scoring), which is not in this code.
using System;
using UnityEngine;

public class MatchEngine : MonoBehaviour
{
	public GameObject pause;
	public static int extra_minutes = 30;

	static float minute, start_minute, end_minute;
	static int goals_before_1, goals_before_2;
	static int[] minutes = new int[0], teams = new int[0], scorers = new int[0];
	static int[,] stats = new int[2, 8];
	bool left;

	public virtual void Start()
	{
		if (GlobalData.extraTimeState) {
			GlobalData.substractGoldenBalls(Coins.compra_minutos_partido, "compra_minutos_partido");
			GlobalData.closeGame = GlobalData.gameClosed = false;
			addExtraTime();
		} else
			kickOff();
		pause.SetActive(false);
	}

	static void kickOff()
	{
		GlobalData.pauseState = GlobalData.endGameState = GlobalData.endCloseGameState = false;
		GlobalData.closeGame = GlobalData.gameClosed = GlobalData.extraTimeState = false;
		GlobalData.pause_menu_cancel = GlobalData.pause_menu_continue = false;
		bool career = GlobalData.state == GameState.Career && Application.loadedLevelName == CareerDefault.scene_name;
		start_minute = minute = career ? CareerConfig.minutePart : 0;
		end_minute = 90;
		goals_before_1 = career ? CareerConfig.goals_offset_1 : 0;
		goals_before_2 = career ? CareerConfig.goals_offset_2 : 0;
		GlobalData.playMatchRandomResultado(goals_before_1, goals_before_2);
		minutes = (int[])GlobalData.stats_goals_minutes.Clone();
		for (int i = 0; i < minutes.Length; i++)
			minutes[i] = (int)(start_minute * 60 + minutes[i] * (90 - start_minute) / 90);
		teams = (int[])GlobalData.stats_goals_teams.Clone();
		scorers = (int[])GlobalData.stats_goals_player.Clone();
		for (int t = 0; t < 2; t++) {
			int goals = t == 0 ? GlobalData.goals_1 - goals_before_1 : GlobalData.goals_2 - goals_before_2;
			stats[t, 0] = goals + UnityEngine.Random.Range(2, 9);
			stats[t, 1] = goals + UnityEngine.Random.Range(0, stats[t, 0] - goals + 1);
			stats[t, 2] = UnityEngine.Random.Range(20, 90);
			stats[t, 3] = UnityEngine.Random.Range(0, 5);
			stats[t, 4] = UnityEngine.Random.Range(0, 9);
			stats[t, 5] = UnityEngine.Random.Range(2, 14);
			stats[t, 6] = UnityEngine.Random.Range(0, 4);
			stats[t, 7] = UnityEngine.Random.Range(0, 10) == 0 ? 1 : 0;
		}
		show();
	}

	static void addExtraTime()
	{
		int before_1 = GlobalData.goals_1, before_2 = GlobalData.goals_2;
		GlobalData.playMatchRandomResultado(before_1, before_2);
		int n = minutes.Length;
		for (int i = 0; i < GlobalData.stats_goals_minutes.Length; i++)
			if (GlobalData.stats_goals_minutes[i] < extra_minutes * 60) {
				Array.Resize(ref minutes, n + 1);
				Array.Resize(ref teams, n + 1);
				Array.Resize(ref scorers, n + 1);
				minutes[n] = (int)(end_minute * 60) + GlobalData.stats_goals_minutes[i];
				teams[n] = GlobalData.stats_goals_teams[i];
				scorers[n] = GlobalData.stats_goals_player[i];
				n++;
			}
		end_minute += extra_minutes;
		GlobalData.extraTimeState = GlobalData.endGameState = GlobalData.pauseState = false;
		GlobalData.pause_menu_continue = false;
		show();
	}

	static int[] first(int[] a, int n)
	{
		int[] r = new int[n];
		Array.Copy(a, r, n);
		return r;
	}

	static void show()
	{
		int n = 0;
		while (n < minutes.Length && minutes[n] <= minute * 60)
			n++;
		GlobalData.stats_goals_minutes = first(minutes, n);
		GlobalData.stats_goals_teams = first(teams, n);
		GlobalData.stats_goals_player = first(scorers, n);
		int g1 = goals_before_1, g2 = goals_before_2;
		for (int i = 0; i < n; i++)
			if (teams[i] == 0) g1++; else g2++;
		GlobalData.goals_1 = GlobalData.team1.goals = g1;
		GlobalData.goals_2 = GlobalData.team2.goals = g2;
		GlobalData.last_winner = g1 > g2 ? 1 : (g1 < g2 ? 2 : 0);
		float part = Mathf.Min(1, (minute - start_minute) / Mathf.Max(1, 90 - start_minute));
		for (int t = 0; t < 2; t++) {
			Team team = t == 0 ? GlobalData.team1 : GlobalData.team2;
			int goals = t == 0 ? g1 - goals_before_1 : g2 - goals_before_2;
			team.totalShots = Math.Max(goals, (int)(stats[t, 0] * part));
			team.gateShots = Math.Max(goals, (int)(stats[t, 1] * part));
			team.successfullPasses = (int)(stats[t, 2] * part);
			team.outsides = (int)(stats[t, 3] * part);
			team.corners = (int)(stats[t, 4] * part);
			team.faults = (int)(stats[t, 5] * part);
			team.yellowCards = (int)(stats[t, 6] * part);
			team.redCards = (int)(stats[t, 7] * part);
			team.possession = stats[t, 2] * part;
		}
	}

	void pauseGame()
	{
		GlobalData.pauseState = true;
		pause.SetActive(true);
	}

	public virtual void Update()
	{
		if (left)
			return;
		if (GlobalData.closeGame) {
			GlobalData.gameClosed = true;
			return;
		}
		if (GlobalData.endCloseGameState || GlobalData.pause_menu_cancel || (GlobalData.endGameState && !GlobalData.pauseState)) {
			left = true;
			pause.SetActive(true);
			GlobalData.EndMatch();
			return;
		}
		if (GlobalData.pauseState) {
			if (GlobalData.extraTimeState && GlobalData.endGameState)
				addExtraTime();
			else if (GlobalData.pause_menu_continue && !GlobalData.endGameState)
				GlobalData.pauseState = GlobalData.pause_menu_continue = false;
			if (!GlobalData.pauseState)
				pause.SetActive(false);
			return;
		}
		if (Input.GetKeyUp(KeyCode.Escape)) {
			pauseGame();
			return;
		}
		minute = Mathf.Min(end_minute, minute + Time.deltaTime * 90f / (Mathf.Max(1, GlobalData.DurationMinutes) * 60f));
		show();
		if (minute >= end_minute) {
			GlobalData.endGameState = true;
			pauseGame();
		}
	}

	public virtual void OnGUI()
	{
		if (GlobalData.pauseState || left)
			return;
		GUI.Label(new Rect(0, 0, UnityEngine.Screen.width, 40), GlobalData.team1.short_name + " " + GlobalData.goals_1 + " - " + GlobalData.goals_2 + " " + GlobalData.team2.short_name + "  " + (int)minute + "'");
	}
}

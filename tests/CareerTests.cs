using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CareerTests
{
	static void Open(int done)
	{
		GameRun.Start();
		PlayerPrefs.SetInt("CareerNamesSaved", 1);
		PlayerPrefs.SetString("CareerPlayerName", "Leo");
		PlayerPrefs.SetString("CareerTeamName", "Rovers");
		PlayerPrefs.SetInt("TutorialDone", 1);
		for (int i = 1; i <= done; i++)
			PlayerPrefs.SetInt("career_level_" + i, 1);
		PlayerPrefs.Save();
		GameRun.Start("main_menu", Application.persistentDataPath);
		Host.Click("CAREER");
	}

	static void PlayToFullTime(int level)
	{
		Open(level - 1);
		if (Host.Scene == "career_levels")
			Host.Click("nextbutton");
		Host.Click("Skip");
		Host.Tap();
		Host.Click("powercards/card_velocitat");
		Host.Click("nextbutton");
		Host.Wait(5 * 60);
	}

	static string Result()
	{
		return Host.Scene + " " + GlobalData.goals_1 + "-" + GlobalData.goals_2 + " pen " + GlobalData.penalty_winner + " scorers " + string.Join(",", GlobalData.stats_goals_teams.Select((t, i) => t == 0 ? GlobalData.team1.players[GlobalData.stats_goals_player[i]].id.ToString() : "r"));
	}

	[Fact]
	public void Explore()
	{
		string log = "";
		var sw = System.Diagnostics.Stopwatch.StartNew();
		PlayToFullTime(9);
		log += sw.ElapsedMilliseconds + " first\n";
		for (int k = 0; k < 8; k++) {
			log += k + " " + Result();
			Host.Click("nextbutton");
			if (Host.Scene == "summary") Host.Click("nextbutton");
			log += " -> " + Host.Scene + " type " + GlobalData.type_carrer + " ms " + sw.ElapsedMilliseconds + "\n";
			if (GlobalData.type_carrer == 1) break;
			Host.Tap();
			Host.Click("nextbutton");
			Host.Click("Skip");
			Host.Tap();
			Host.Click("nextbutton");
			Host.Wait(20);
		}
		File.WriteAllText("/tmp/career-explore.txt", log);
	}
}

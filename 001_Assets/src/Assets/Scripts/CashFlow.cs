/*
 * Works out a match's money reward from GlobalData's last result: 300 if the user's team is team
 * 1, else 150, plus 200 for a win or 100 for a draw, 50 per goal, minus card fines, never below
 * zero.
 */
using System;

public class CashFlow
{
	public int entrance;
	public int goals;
	public int yellow;
	public int red;

	public CashFlow(int user_team,int id_saved_game,int match_id)
	{
		Match match=Match.loadMatch(GlobalData.database,match_id,id_saved_game);
		entrance=(match.id_team_1==user_team)?300:150;
		if(GlobalData.goals_1>GlobalData.goals_2)
			entrance+=200;
		else if(GlobalData.goals_1==GlobalData.goals_2)
			entrance+=100;
		goals=GlobalData.goals_1*50;
		yellow=-GlobalData.team1.yellowCards*20;
		red=-GlobalData.team1.redCards*50;
	}

	public int total()
	{
		return Math.Max(0,entrance+goals+yellow+red);
	}
}

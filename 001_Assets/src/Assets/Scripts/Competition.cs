/*
 * Holds one competition row and loads it by id, optionally taking the phase and round stored for a
 * saved game, and answers two checks on the competition's format.
 */
using System;
using System.Data;

public class Competition
{
	public int id;
	public string name;
	public string icon;
	public int league_groups;
	public int parent_competition;
	public int number_classified_teams;
	public int away_home_cup;
	public int fase;
	public int round;

	public Competition()
	{
	}

	public static Competition loadCompetition(DataRow r)
	{
		return new Competition(){id=int.Parse(r[ "id" ]),
										name=r[ "name" ],
											icon=r[ "icon" ],
												league_groups=int.Parse(r[ "league_groups" ]),
													parent_competition=int.Parse(r[ "parent_competition" ]),
														number_classified_teams=int.Parse(r[ "number_classified_teams" ]),
															away_home_cup=int.Parse(r[ "away_home_cup" ]),
																fase=1,
																	round=1
		};
	}

	public static Competition getByPK(SqliteDatabase database,int id)
	{
		DataTable dt=database.ExecuteQuery("select * from competitions where id="+id+";");
		if(dt.Rows.Count==0)
			return null;
		return loadCompetition(dt.Rows[0]);
	}

	/// <summary>
	/// A saved game with no row for this competition keeps the fase 1 and round 1 set by
	/// loadCompetition.
	/// </summary>
	public static Competition getByPK(SqliteDatabase database,int id,int id_saved_game)
	{
		Competition comp=getByPK(database,id);
		if(comp==null)
			return null;
		DataTable dt=database.ExecuteQuery("select * from saved_games_competitions where id_saved_game="+id_saved_game+" and id_competition="+id+";");
		if(dt.Rows.Count>0)
		{
			comp.fase=int.Parse(dt.Rows[0]["fase"]);
			comp.round=int.Parse(dt.Rows[0]["round"]);
		}
		return comp;
	}

	public string getEscudoURL()
	{
		return "competitions/"+icon;
	}

	public bool esEliminatoriIdaYVuelta()
	{
		// True only for two-legged ties: away_home_cup is 1, there is more than one league group,
		// and fase lies strictly between 1 and 50, so fase 2 passes while 1 and 50 do not.
		return away_home_cup==1 && league_groups>1 && fase>1 && fase<50;
	}

	public bool pasarDeRonda(int round)
	{
		// The round argument hides the field of the same name; with several groups, odd rounds
		// from 7 on pass, e.g. 7 and 9 but not 8 or 5.
		return league_groups>1 && round>=7 && round%2==1;
	}
}

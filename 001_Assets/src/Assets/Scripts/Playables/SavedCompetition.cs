/*
 * Holds one saved career game, mirrored from its saved_games row, together with the competitions
 * in play for it, and writes everything that game needs into SQLite through the shared
 * SqliteDatabase. A season starts in createYear, which inserts a saved_games_competitions row per
 * competition and calls createGroups. createGroups draws teams into groups, buffers league_groups
 * rows in teams_insert and asks createGames for a double round-robin schedule, which is handed to
 * Match. Most query helpers assume loadCompetitions has filled competitions and look only at its
 * first two entries. Statements are built by string concatenation, with the two text fields passed
 * through sqlText.
 */
using System;
using System.Data;
using UnityEngine;

public class SavedCompetition
{
	public int id;
	public int id_competition;
	public string name;
	public int user_team;
	public int data;
	public int dificulty;
	public int control;
	public int match_time;
	public int season;
	public long points;

	public string record_id = string.Empty;

	/// <summary>
	/// Filled by loadCompetitions and null until then, so the helpers below throw
	/// NullReferenceException if called first.
	/// </summary>
	public SavedGameCompetitions[] competitions;

	/// <summary>
	/// Accumulates the SELECT ... UNION SELECT rows for league_groups across every group of one
	/// createGroups call; it is emptied after insertarEquipos writes it.
	/// </summary>
	private string teams_insert=string.Empty;
	
	public SavedCompetition ()
	{

	}

	/// <summary>
	/// True only when every entry's fase equals 100; an empty array also returns true, since the
	/// loop never runs.
	/// </summary>
	public bool hasFinished()
	{
		bool ret=true;
		foreach(SavedGameCompetitions sgc in competitions)
		{
			if(sgc.fase!=100)
				ret=false;
		}
		return ret;
	}

	/// <summary>
	/// Checks at most the first two entries and returns true if either has a parent_competition
	/// above zero.
	/// </summary>
	public bool hasNationalLeague()
	{
		if(competitions.Length==0)
			return false;
		if(competitions[0].competition.parent_competition>0)
			return true;
		if(competitions.Length>1)
		{
			if(competitions[1].competition.parent_competition>0)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// The reverse test of hasNationalLeague: true if the first or second entry has
	/// parent_competition equal to zero.
	/// </summary>
	public bool hasInternationalLeague()
	{
		if(competitions.Length==0)
			return false;
		if(competitions[0].competition.parent_competition==0)
			return true;
		if(competitions.Length>1)
		{
			if(competitions[1].competition.parent_competition==0)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the first of the first two entries whose parent_competition is zero, or null when
	/// neither qualifies or the array is empty.
	/// </summary>
	public SavedGameCompetitions getInternationalLeague()
	{
		if(competitions.Length==0)
			return null;
		if(competitions[0].competition.parent_competition==0)
			return competitions[0];
		if(competitions.Length>1)
		{
			if(competitions[1].competition.parent_competition==0)
				return competitions[1];
		}
		return null;
	}

	//0: nat;1:int
	public int getCompetitionTypeIndex(int id_competition_index)
	{
		// There is no bounds check, so an index outside competitions throws
		// IndexOutOfRangeException.
		if(competitions[id_competition_index].competition.parent_competition==0)
			return 1;
		else
			return 0;
	}

	/// <summary>
	/// Looks for id_competition among the first two entries and returns its type; an empty array or
	/// no match also returns 0, the same value a national competition gets.
	/// </summary>
	public int getCompetitionType(int id_competition)
	{
		if(competitions.Length==0)
			return 0;
		if(competitions[0].id_competition==id_competition)
			return getCompetitionTypeIndex(0);
		if(competitions.Length>1)
		{
			if(competitions[1].id_competition==id_competition)
				return getCompetitionTypeIndex(1);
		}
		return 0;
	}

	/// <summary>
	/// With two or more entries, the larger round of the first two is returned, e.g. rounds 5 and 3
	/// give 5.
	/// </summary>
	public int getCurrentRound()
	{
		if(competitions.Length==0)
			return 0;
		if(competitions.Length==1)
			return competitions[0].round;
		else
			return Mathf.Max(competitions[0].round,competitions[1].round);
	}

	/// <summary>
	/// Replaces competitions with one SavedGameCompetitions per saved_games_competitions row of
	/// this game, in query order; each load also fetches its Competition by primary key.
	/// </summary>
	public void loadCompetitions(SqliteDatabase database)
	{
		DataTable dt = database.ExecuteQuery("select * from saved_games_competitions where id_saved_game="+this.id+";");
		this.competitions=new SavedGameCompetitions[dt.Rows.Count];
		int n_comps=0;
		foreach(DataRow dr in dt.Rows)
		{
			this.competitions[n_comps]=SavedGameCompetitions.loadCompetition(database,dr);
			n_comps++;
		}
	}

	/// <summary>
	/// Removes this game from six tables; saved_competition_items is matched on
	/// id_saved_competition, and the rest on id_saved_game or id.
	/// </summary>
	public void delete(SqliteDatabase database)
	{
		database.ExecuteNonQuery("delete from saved_games where id = "+this.id+";");
		database.ExecuteNonQuery("delete from players_stats where id_saved_game = "+this.id+";");
		database.ExecuteNonQuery("delete from league_groups where id_saved_game = "+this.id+";");
		database.ExecuteNonQuery("delete from matches where id_saved_game = "+this.id+";");
		database.ExecuteNonQuery("delete from saved_games_competitions where id_saved_game = "+this.id+";");
		database.ExecuteNonQuery("delete from saved_competition_items where id_saved_competition = "+this.id+";");
	}

	/// <summary>
	/// Unlike delete, keeps the saved_games row, players_stats and saved_competition_items, and
	/// clears only groups, matches and competition entries.
	/// </summary>
	public void cleanNextSeason(SqliteDatabase database)
	{
		database.ExecuteNonQuery("delete from league_groups where id_saved_game = "+this.id+";");
		database.ExecuteNonQuery("delete from matches where id_saved_game = "+this.id+";");
		database.ExecuteNonQuery("delete from saved_games_competitions where id_saved_game = "+this.id+";");
	}

	/// <summary>
	/// Null becomes empty. Double quotes turn into single quotes first, and then every single quote
	/// is doubled, so a"b becomes a''b and it's becomes it''s.
	/// </summary>
	private static string sqlText(string value)
	{
		if(value==null)
			return string.Empty;
		return value.Replace("\"","'").Replace("'","''");
	}

	/// <summary>
	/// Inserts or replaces the saved_games row with all fields, then calls
	/// Player.createCompetitionStats for this game id and competition with true.
	/// </summary>
	public void save(SqliteDatabase database)
	{
		database.ExecuteNonQuery("insert or replace into saved_games(id,id_competition,name,user_team,data,dificulty,match_time,control,points,season,record_id)"+
		                         "values("+this.id+","+this.id_competition+",'"+sqlText(this.name)+"',"+this.user_team+","+this.data+","+this.dificulty+","+this.match_time+","+this.control+","+this.points+","+this.season+",'"+sqlText(this.record_id)+"');");
		Player.createCompetitionStats(database,id,id_competition,true);
	}
	
	/// <summary>
	/// Rewrites every column of the row matched by id; unlike save it creates no player stats, and
	/// addPoints uses it to store a new total.
	/// </summary>
	public void update(SqliteDatabase database)
	{
		database.ExecuteNonQuery("update saved_games set id_competition="+this.id_competition+",name='"+sqlText(this.name)+"',user_team="+this.user_team+",data="+this.data+",dificulty="+this.dificulty+",match_time="+this.match_time+",control="+this.control+",points="+this.points+",season="+this.season+",record_id='"+sqlText(this.record_id)+"' where id="+this.id+";");
	}
	
	/// <summary>
	/// Numeric columns go through int.Parse, or Int64.Parse for points, so empty or non-numeric
	/// text throws FormatException; competitions is left null.
	/// </summary>
	public static SavedCompetition loadCompetition(DataRow r)
	{
		return new SavedCompetition(){id=int.Parse(r[ "id" ]),
										id_competition=int.Parse(r[ "id_competition" ]),
											name=r[ "name" ],
												user_team=int.Parse(r[ "user_team" ]),
													data=int.Parse(r[ "data" ]),
														dificulty=int.Parse(r[ "dificulty" ]),
															match_time=int.Parse(r[ "match_time" ]),
																control=int.Parse(r[ "control" ]),
																	points=Int64.Parse(r[ "points" ]),
																		season=int.Parse(r[ "season" ]),
																			record_id=r[ "record_id" ]

		};
	}

	/// <summary>
	/// The competition row must exist or Rows[0] fails. When createSubleague is set and the
	/// competition has a parent, the parent is also created as a subleague seeded with classifieds.
	/// season is only incremented on this object; nothing here writes it to the database.
	/// </summary>
	public void createYear(SqliteDatabase database,bool createSubleague,int[] classifieds)
	{
		DataTable dt=database.ExecuteQuery("select * from competitions where id="+this.id_competition+";");
		Competition comp=Competition.loadCompetition(dt.Rows[0]);
		createOneCompetition(database,comp,false,classifieds);
		if(createSubleague && comp.parent_competition>0)
		{
			dt=database.ExecuteQuery("select * from competitions where id="+comp.parent_competition+";");
			if(dt.Rows.Count>0)
			{
				comp=Competition.loadCompetition(dt.Rows[0]);
				createOneCompetition(database,comp,true,classifieds);
			}
		}
		season++;
	}

	/// <summary>
	/// Registers the competition for this game at fase 1 and round 1, then draws its groups and
	/// schedule.
	/// </summary>
	public void createOneCompetition(SqliteDatabase database,Competition competition,bool isSubleague,int[] classifieds)
	{
		database.ExecuteNonQuery("insert or replace into saved_games_competitions(id_saved_game,id_competition,fase,round)"+
		                         "values("+this.id+","+competition.id+",1,1);");
		this.createGroups(database,competition,isSubleague,classifieds);
	}
	
	public void createGroups(SqliteDatabase database,Competition competition,bool isSubleague,int[] classifieds)
	{
		Match.startPartidosGeneration();
		DataTable dt=database.ExecuteQuery("select id_team from competition_teams where id_competition="+competition.id+";");
		// teams is sized by the competition's competition_teams count; in the subleague branch the
		// first two sources are written without a length check, so classifieds plus exclusive
		// teams must fit in that size.
		int[] teams=new int[dt.Rows.Count];
		for(int n_team=0;n_team<dt.Rows.Count;n_team++)
		{
			teams[n_team]=int.Parse(dt.Rows[n_team]["id_team"]);
		}
		// Subleague order: the passed classifieds first, then teams listed only in this
		// competition, then the best entrants of each other competition whose parent is this one.
		if(isSubleague && classifieds!=null)
		{
			int iterator=0;
			for(int n_classfied=0;n_classfied<classifieds.Length;n_classfied++)
			{
				teams[iterator]=classifieds[n_classfied];
				iterator++;
			}

			dt=database.ExecuteQuery("select id_team from competition_teams where id_competition = "+competition.id+" and id_team not in (select id_team from competition_teams where id_competition!="+competition.id+");");
			for(int n_classfied=0;n_classfied<dt.Rows.Count;n_classfied++)
			{
				teams[iterator]=int.Parse(dt.Rows[n_classfied]["id_team"]);
				iterator++;
			}

			dt=database.ExecuteQuery("select * from competitions where id!="+this.id_competition+" and parent_competition="+competition.id+";");
			// foreach took dt.Rows before the body reassigns dt, so the inner queries do not
			// change which competitions are enumerated.
			foreach(DataRow competa in dt.Rows)
			{
				int num_clasif=int.Parse(competa["number_classified_teams"]);
				// SQLite random() is a signed 64-bit value, so random()%15 adds between -14 and 14
				// to ia before the top number_classified_teams teams are taken.
				dt=database.ExecuteQuery("select id,name from teams where id in (select id_team from competition_teams where id_competition="+competa["id"]+") order by (ia+random()%15) desc limit "+num_clasif+";");
				for(int n_classfied=0;n_classfied<dt.Rows.Count;n_classfied++)
				{
					// Only this source is capped: ids past the end of teams are skipped, though
					// iterator keeps counting.
					if(iterator<teams.Length)
						teams[iterator]=int.Parse(dt.Rows[n_classfied]["id"]);
					iterator++;
				}
			}
		}

		//sorteo
		int a, b, temp,n;
		System.Random random = new System.Random();
		// Performs 2 × count random pair swaps, e.g. 16 swaps for 8 teams; a and b may coincide,
		// and then that step changes nothing.
		for (n = 0; n < teams.Length * 2; n++)
		{
			a = random.Next(teams.Length);
			b = random.Next(teams.Length);
			temp = teams[b];
			teams[b] = teams[a];
			teams[a] = temp;
		}
		int n_groups=competition.league_groups;
		// Integer division: 18 teams in 4 groups gives 4 per group, and the last 2 shuffled teams
		// get no group or matches; a league_groups of 0 throws DivideByZeroException.
		int teams_per_group=(int)Mathf.Floor(teams.Length/n_groups);
		for(int n_group=0;n_group<n_groups;n_group++)
		{
			int[] teams_in_group=new int[teams_per_group];
			for(a=0;a<teams_per_group;a++)
			{
				teams_in_group[a]=teams[(n_group*teams_per_group)+a];
				// The first row carries column aliases, and later rows are appended with UNION
				// SELECT; the INSERT in insertarEquipos matches all of them by position, not by
				// alias name.
				if(this.teams_insert.Length<1)
					this.teams_insert+=" select "+this.id+" as id_saved_game,"+
						competition.id+" as id_competition,"+
							n_group+" as group_number,"+
								teams_in_group[a]+" as id_team,0 as points, 0 as goals_favour, 0 as goles_against, 0 as played_games, 0 as won_games,0 as draw_games,0 as losed_games ";
				else
					this.teams_insert+=" union select "+this.id+","+competition.id+","+n_group+","+teams_in_group[a]+",0,0,0,0,0,0,0 ";
			}
			createGames(teams_in_group,n_group,competition,isSubleague);
		}
		// Matches and group rows are written only after every group is built; teams_insert is then
		// cleared so the next call starts empty, and Match.startPartidosGeneration runs again.
		Match.insertarPartidos(database);
		insertarEquipos(database);
		this.teams_insert=string.Empty;
		Match.startPartidosGeneration();
	}
	
	/// <summary>
	/// Schedules a double round-robin inside one group through Match.generarPartido: rounds 1 to
	/// n-1 hold each pairing once, and rounds n to 2(n-1) hold the return legs with home and away
	/// swapped.
	/// </summary>
	public void createGames(int[] id_equipos,int n_grupo,Competition co,bool isSubleague)
	{
		int n_teams=id_equipos.Length;
		// Two teams need no rotation: one match in round 1 and the return match in round 2.
		if(n_teams==2)
		{
			Match.generarPartido(id_equipos[0],id_equipos[1],1,n_grupo,this.id,co.id,isSubleague,0);
			Match.generarPartido(id_equipos[1],id_equipos[0],2,n_grupo,this.id,co.id,isSubleague,0);
			return;
		}
		int n_jornadas=(n_teams-1)*2;
		int[] equiposLocales=new int[n_teams];
		int[] equiposVisitantes=new int[n_teams];
		// horario[i,j] holds the round in which label i+1 hosts label j+1; 0 means no match.
		int[,] horario=new int[n_teams,n_teams];
		// Teams are handled as 1-based labels, and teams_tabla maps label i+1 back to index i of
		// id_equipos.
		int[] teams_tabla=new int[n_teams];
		
		
		//Inicializacion
		int n_team=0;
		for(n_team=0;n_team<n_teams;n_team++)
		{
			teams_tabla[n_team]=n_team+1;
		}
		
		//Inicializamos el horario
		n_team=0;
		for(n_team=0;n_team<n_teams;n_team++)
		{
			for(int n_team2=0;n_team2<n_teams;n_team2++)
			{
				horario[n_team2,n_team]=0;
			}
		}
		
		//Inicializamos la tabla del Método del Círculo
		n_team=0;
		// The home row starts as labels 1..n/2 and the away row as n down to n/2+1, e.g. 4 teams
		// give home [1,2] and away [4,3].
		for(n_team=0;n_team<n_teams/2;n_team++)
		{
			equiposLocales[n_team]=teams_tabla[n_team];
		}
		// With zero or one team, n_teams/2-1 is -1 and the next line throws
		// IndexOutOfRangeException.
		n_team=n_teams/2-1;
		equiposVisitantes[n_team]=teams_tabla[n_teams/2];
		for(;n_team>0;n_team--)
		{
			equiposVisitantes[n_team-1]=equiposVisitantes[n_team]+1;
		}
		
		int anterior=equiposLocales[1];
		/*
			Algoritmo
			1->fijo
			3 4 | 2
			2 3   4
		*/
		int n_jornada=0;
		// Circle method: home slot 0 stays fixed while the others rotate through both rows once
		// per round. With 4 teams, round 1 pairs 1-3 and 4-2, round 2 pairs 1-2 and 3-4, and round
		// 3 pairs 1-4 and 2-3, so every pair meets once.
		while(n_jornada<n_teams-1)
		{
			n_jornada++;
			int equipoD=equiposLocales[n_teams/2 - 1];
			int equipoH=equiposVisitantes[0];
			n_team=n_teams/2-1;
			for(;n_team>0;n_team--)
			{
				//D
				equiposLocales[n_team]=equiposLocales[n_team-1];
			}
			equiposLocales[1]=equipoH;
			n_team=0;
			for(;n_team>=0&&n_team<n_teams/2-1;n_team++)
			{
				//H
				equiposVisitantes[n_team]=equiposVisitantes[n_team+1];
			}
			equiposVisitantes[n_teams/2 -1]=equipoD;
			
			n_team=0;
			for(;n_team<n_teams/2;n_team++)
			{
				// Odd and even rounds flip which side hosts the first leg, and the return leg is
				// always n-1 rounds later; with 4 teams, 3 hosts 1 in round 1 and 1 hosts 3 in
				// round 4.
				if((n_jornada%2)==0)
				{
					horario[equiposLocales[n_team]-1,equiposVisitantes[n_team]-1]=n_jornada;
					horario[equiposVisitantes[n_team]-1,equiposLocales[n_team]-1]=n_jornada+(n_teams-1);
				}
				else
				{
					horario[equiposLocales[n_team]-1,equiposVisitantes[n_team]-1]=n_jornada+(n_teams-1);
					horario[equiposVisitantes[n_team]-1,equiposLocales[n_team]-1]=n_jornada;
				}
			}
		}
		// Emits one match per non-zero cell, n(n-1) in all, e.g. 12 matches over 6 rounds for 4
		// teams.
		for(n_team=0;n_team<n_teams;n_team++)
		{
			for(int n_team2=0;n_team2<n_teams;n_team2++)
			{
				int jornada=horario[n_team,n_team2];
				if(jornada>0)
				{
					int local=id_equipos[teams_tabla[n_team]-1];
					int visitante=id_equipos[teams_tabla[n_team2]-1];
					Match.generarPartido(local,visitante,jornada,n_grupo,this.id,co.id,isSubleague,0);
				}
			}
		}
	}

	/// <summary>
	/// teams_insert must hold at least one row; if it is empty, the statement ends right after the
	/// column list.
	/// </summary>
	private void insertarEquipos(SqliteDatabase database)
	{
		database.ExecuteNonQuery("INSERT INTO league_groups (id_saved_game,id_competition,group_number,id_team,points,goals_favour,goals_against,played_games,won_games,draw_games,losed_games)"+this.teams_insert+";");
	}

	/// <summary>
	/// Returns the highest data value among this game's matches, read back through the m_round
	/// alias.
	/// </summary>
	public int getmaxDate(SqliteDatabase database)
	{
		DataTable dt=database.ExecuteQuery("select max(data) as m_round from matches where id_saved_game="+this.id+";");
		return int.Parse(dt.Rows[0]["m_round"]);
	}

	/// <summary>
	/// Does nothing for a null match. Otherwise it records a CashFlow for the user team and this
	/// match, then passes the last result held in GlobalData to Team.earnMatchResult; difficulty
	/// strings other than EASY, MEDIUM or HARD keep 0.
	/// </summary>
	public void nextRound(Match match)
	{
		if(match!=null)
		{
			GlobalData.matchCash = new CashFlow ((this.user_team),this.id,match.id);
			int difficultyInt = 0;
			if (GlobalData.Difficult.Equals ("EASY")) {
				difficultyInt = 0;
			} else if (GlobalData.Difficult.Equals ("MEDIUM")) {
				difficultyInt = 1;
			} else if (GlobalData.Difficult.Equals ("HARD")) {
				difficultyInt = 2;
			}
			Team.earnMatchResult (GlobalData.database, this.user_team, GlobalData.goals_1, GlobalData.goals_2, GlobalData.team1.yellowCards, GlobalData.team1.redCards, this.id, difficultyInt, GlobalData.team1.average, GlobalData.team2.average);
		}
	}

	public void addPoints(long num)
	{
		// The new total is stored before the thresholds are checked. Each check tests the running
		// total, not the moment it is crossed, so any call that leaves 1200 points calls
		// addMission for competition_1 and competition_2 again.
		points+=num;
		update(GlobalData.database);

		if (points >= 250) {
			Missions.addMission(Missions.competition_1,1);
		}
		if (points >= 1000) {
			Missions.addMission(Missions.competition_2,1);
		}
		if (points >= 2500) {
			Missions.addMission(Missions.competition_3,1);
		}
	}

	public string getEndPosition(Competition comp)
	{
		string text=string.Empty;

		// Single group: the position is the number of teams scoring strictly higher on points +
		// goal difference × 0.0001, plus 1. For example, 10 points at +5 (10.0005) ranks above 10
		// points at +3 (10.0003), and equal scores share a position.
		if(comp.league_groups==1)
		{
			DataTable dt = GlobalData.database.ExecuteQuery("select count(*)+1 as ct from league_groups" +
			                                                " where id_saved_game="+this.id+
			                                                " and id_competition="+comp.id+
			                                                                                                            		" and points+(goals_favour-goals_against)*0.0001>(select points+(goals_favour-goals_against)*0.0001" +
			                                                                                                            		" from league_groups where id_saved_game="+this.id+
			                                                " and id_competition="+comp.id+
			                                                " and id_team="+this.user_team+");");
			text=LocaleManager.getLiteral("has_finalizado","competition",LocaleManager.getLiteral(comp.name),"position",dt.Rows[0]["ct"]);
		}
		else if(comp.fase==100)
		{
			//Conocer el campeon
			DataTable dt = GlobalData.database.ExecuteQuery("select * from matches"+
			                                                " where id_competition="+comp.id+
			                                                " and id_saved_game="+this.id+
			                                                " order by round desc;");
			// Multi-group with fase 100: the first match ordered by round descending decides
			// whether the user team won, so at least one match must exist.
			Match lastMatch=Match.loadMatch(dt.Rows[0]);
			int winner=lastMatch.getGanador();
			if(this.user_team==winner)
			{
				text=LocaleManager.getLiteral("has_ganado_la","competition",LocaleManager.getLiteral(comp.name));
			}
			else
			{
				text=LocaleManager.getLiteral("te_han_eliminado_de","competition",LocaleManager.getLiteral(comp.name));
			}
		}
		else
		{
			// Any other fase in a multi-group competition yields the eliminated text.
			text=LocaleManager.getLiteral("te_han_eliminado_de","competition",LocaleManager.getLiteral(comp.name));
		}
		return text;
	}

	/// <summary>
	/// Returns the winner of the match with the highest round; Rows[0] fails when the competition
	/// has no matches.
	/// </summary>
	public int getWinnersChampions(Competition comp)
	{
		//Conocer el campeon
		DataTable dt = GlobalData.database.ExecuteQuery("select * from matches"+
		                                                " where id_competition="+comp.id+
		                                                " and id_saved_game="+this.id+
		                                                " order by round desc;");
		Match lastMatch=Match.loadMatch(dt.Rows[0]);
		int winner=lastMatch.getGanador();
		return winner;
	}

	/// <summary>
	/// Ranks teams across all groups of the competition by points, goal difference, goals scored
	/// and then the higher team id. The array always has num_winners slots, so with fewer rows the
	/// remaining slots stay 0.
	/// </summary>
	public int[] getWinnersLeague(Competition comp,int num_winners)
	{
		DataTable dt=GlobalData.database.ExecuteQuery("select id_team from league_groups" +
		                                                " where id_saved_game="+this.id+
		                                                " and id_competition="+comp.id+
		                                                " order by points desc,(goals_favour-goals_against) desc, goals_favour desc, id_team desc limit "+num_winners+";");
		int[] winners=new int[num_winners];
		int n_winner=0;
		foreach(DataRow ww in dt.Rows)
		{
			winners[n_winner]=int.Parse(ww["id_team"]);
			n_winner++;
		}
			
		return winners;
	}
}

/// <summary>
/// Per-game state of one competition: its id, fase and round, plus the Competition record loaded by
/// getByPK.
/// </summary>
public class SavedGameCompetitions
{

	public int id_competition;
	public int fase;
	public int round;
	public Competition competition;

	public SavedGameCompetitions (int i,int f,int r)
	{
		this.id_competition = i;
		this.fase = f;
		this.round = r;
	}

	public static SavedGameCompetitions loadCompetition(SqliteDatabase database,DataRow r)
	{
		SavedGameCompetitions sgc=new SavedGameCompetitions(int.Parse(r[ "id_competition" ]), int.Parse(r[ "fase" ]),int.Parse(r[ "round" ]));
		sgc.competition=Competition.getByPK (database,sgc.id_competition);
		return sgc;
	}
}
public class SavedCompetitionItem
{
	public int id;
	public int type;
	public int subtype;
	public int item_id;
	public int id_saved_competition;
	public int id_player;

	public SavedCompetitionItem ()
	{
	}

	public static SavedCompetitionItem load(DataRow r)
	{
		return new SavedCompetitionItem(){id=int.Parse(r[ "id" ]),
										type=int.Parse(r[ "type" ]),
											subtype=int.Parse(r[ "subtype" ]),
												item_id=int.Parse(r[ "item_id" ]),
													id_saved_competition=int.Parse(r[ "id_saved_competition" ]),
														id_player=int.Parse(r[ "id_player" ])

		};
	}

	public void save(SqliteDatabase database)
	{
		// An id of 0 is written as NULL instead of 0; other ids are written as given.
		database.ExecuteNonQuery("insert or replace into saved_competition_items(id,type,subtype,item_id,id_saved_competition,id_player)"+
		                         "values("+(this.id==0?"NULL":""+this.id)+","+this.type+","+this.subtype+","+this.item_id+","+this.id_saved_competition+","+this.id_player+");");
	}

	public static SavedCompetitionItem[] getPlayerItems(SqliteDatabase database,int id_player,int id_saved_competition)
	{
		DataTable dt=database.ExecuteQuery("select * from saved_competition_items where id_player="+id_player+" and id_saved_competition="+id_saved_competition+";");
		SavedCompetitionItem[] items=new SavedCompetitionItem[dt.Rows.Count];
		int n_item=0;
		foreach(DataRow rs in dt.Rows)
		{
			items[n_item]=SavedCompetitionItem.load(rs);
			n_item++;
		}
		return items;
	}

	public static SavedCompetitionItem[] getTeamItems(SqliteDatabase database,int id_saved_competition)
	{
		// Only type 4 rows, ordered by item_id; getTeamSubItems narrows this to one subtype.
		DataTable dt=database.ExecuteQuery("select * from saved_competition_items where type=4 and id_saved_competition="+id_saved_competition+" order by item_id asc;");
		SavedCompetitionItem[] items=new SavedCompetitionItem[dt.Rows.Count];
		int n_item=0;
		foreach(DataRow rs in dt.Rows)
		{
			items[n_item]=SavedCompetitionItem.load(rs);
			n_item++;
		}
		return items;
	}
	public static SavedCompetitionItem[] getTeamSubItems(SqliteDatabase database,int id_saved_competition,int subtype)
	{
		DataTable dt=database.ExecuteQuery("select * from saved_competition_items where type=4 and subtype="+subtype+" and id_saved_competition="+id_saved_competition+" order by item_id asc;");
		SavedCompetitionItem[] items=new SavedCompetitionItem[dt.Rows.Count];
		int n_item=0;
		foreach(DataRow rs in dt.Rows)
		{
			items[n_item]=SavedCompetitionItem.load(rs);
			n_item++;
		}
		return items;
	}

	public static void deleteSubitemsPlayer(SqliteDatabase database,int id_player,int id_saved_competition,int type,int subtype)
	{
		// Deletes only rows matching all four keys at once.
		database.ExecuteNonQuery("delete from saved_competition_items where id_player="+id_player+" and id_saved_competition="+id_saved_competition+" AND type="+type+" AND subtype="+subtype+";");
	}
}

/*
 * Represents one row of the matches table for a saved game. It decides winners and losers,
 * resolves two-legged ties, and simulates a match with random goals, cards, injuries and scorers.
 * procesarResultadoPartido writes league standings separately from update. Fixtures are created in
 * batches through a static SQL buffer: call startPartidosGeneration, then generarPartido for each
 * fixture, then insertarPartidos once. team1 and team2 stay null until loadTeams fills them.
 */
using System;
using System.Data;

public class Match{
	public int id;
	public int id_saved_game;
	public int id_competition;
	public int group_number;
	public int round;
	public int data;
	public int id_team_1;
	public int id_team_2;
	public int goals_1;
	public int goals_2;
	public int played;
	public int penalty_winner;
	public int eliminatoria;
	public Team team1;
	public Team team2;
	/// <summary>
	/// Holds the pending batch as a SELECT ... UNION SELECT ... chain that insertarPartidos turns
	/// into a single INSERT.
	/// </summary>
	private static String matches_insert=String.Empty;

	/// <summary>
	/// A penalty_winner of 1 means team 1 won the shootout. Any other value, including 0, counts
	/// team 2 as the shootout winner. For example, 1-1 with penalty_winner=2 gives id_team_1 as the
	/// loser.
	/// </summary>
	public int getPerdedor(){
		if(goals_1>goals_2){
			return id_team_2;
		}else if(goals_2>goals_1){
			return id_team_1;
		}else if(penalty_winner==1){
			return id_team_2;
		}else{
			return id_team_1;
		}
	}
	public int getGanador(){
		if(goals_1>goals_2){
			return id_team_1;
		}else if(goals_2>goals_1){
			return id_team_2;
		}else if(penalty_winner==1){
			return id_team_1;
		}else{
			return id_team_2;
		}

	}

	/// <summary>
	/// Sums both legs, taking the previous round's leg in the same tie with the teams reversed. A
	/// tie is broken by doubling each side's away goals. Example: this leg 2-1, previous leg 1-0 to
	/// the other side gives 2-2, then 2 vs 2*1+1=3, so team 2 advances. The previous leg must
	/// exist, because Rows[0] is read without a check.
	/// </summary>
	public int getGanadorEliminatoria(SqliteDatabase database){
		DataTable d1= database.ExecuteQuery("select * from matches where id_saved_game="+id_saved_game+" and id_competition="+id_competition+" and round="+(round-1)+" and played=1 and eliminatoria = "+eliminatoria+" order by round desc limit 1;");
		Match otro=Match.loadMatch(d1.Rows[0]);

		int total1=goals_1+otro.goals_2;
		int total2=goals_2+otro.goals_1;
		if(total1==total2){
			total1=goals_1+2*otro.goals_2;
			total2=2*goals_2+otro.goals_1;
		}

		if(total1>total2){
			return id_team_1;
		}else if(total2>total1){
			return id_team_2;
		}else if(penalty_winner==1){
			return id_team_1;
		}else{
			return id_team_2;
		}
	}
	/// <summary>
	/// Decides whether a shootout should follow the user's match, given the current score gs1-gs2.
	/// First legs (fase 1) and matches not involving the user never go to penalties.
	/// </summary>
	public bool irAPenaltis(SqliteDatabase database, int user_team, int fase, int away_home_cup,int gs1, int gs2){
		if(fase==1){
			//ida
			return false;
		}
		if(id_team_1!=user_team && id_team_2!=user_team){return false;}
		// A single-match tie (away_home_cup 0, or fase 50) goes to penalties on any draw.
		if(away_home_cup==0 || fase==50){
			if(gs1==gs2){
				return true;
			}
		}else{
			// In home-and-away ties, odd rounds are first legs, so only even rounds check the
			// aggregate.
			if(round%2==1){

				return false;
			}

			DataTable d1= database.ExecuteQuery("select * from matches where id_saved_game="+id_saved_game+" and id_competition="+id_competition+" and round<"+round+" and played=1 and id_team_1 = "+id_team_2+" and id_team_2 = "+id_team_1+" order by round desc limit 1;");
			int pg1=0;
			int pg2=0;
			// pg1 and pg2 are the earlier leg's goals, arranged by whether the user was that
			// match's home team.
			if(user_team==int.Parse(d1.Rows[0]["id_team_1"])){
				pg1=int.Parse(d1.Rows[0]["goals_1"]);
				pg2=int.Parse(d1.Rows[0]["goals_2"]);
			}else{
				pg2=int.Parse(d1.Rows[0]["goals_1"]);
				pg1=int.Parse(d1.Rows[0]["goals_2"]);
			}
			int part1=gs1+pg1;
			int part2=gs2+pg2;
			// A level aggregate is recomputed with doubled away goals. Only if it is still level
			// is a shootout needed.
			if(part1==part2){
				part1=gs1+2*pg1;
				part2=2*gs2+pg2;
			}
			if(part1==part2){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Finds the most recent earlier played match with the same two teams reversed. It returns null
	/// when there is none.
	/// </summary>
	public Match getPartidoDeIda(SqliteDatabase database){
		DataTable d1= database.ExecuteQuery("select * from matches where id_saved_game="+id_saved_game+" and id_competition="+id_competition+" and round<"+round+" and played=1 and id_team_1 = "+id_team_2+" and id_team_2 = "+id_team_1+" order by round desc limit 1;");

		if(d1.Rows.Count>0){
			return Match.loadMatch(d1.Rows[0]);
		}
		return null;
	}
	/// <summary>
	/// Queries both teams whenever either is missing. Both team rows must exist.
	/// </summary>
	public void loadTeams(SqliteDatabase database){
		if(this.team1==null || this.team2==null){
			DataTable d2= database.ExecuteQuery("select * from teams where id="+this.id_team_1);
			this.team1=Team.loadTeam(d2.Rows[0]);
			d2= database.ExecuteQuery("select * from teams where id="+this.id_team_2);
			this.team2=Team.loadTeam(d2.Rows[0]);
		}
	}
	/// <summary>
	/// A draw of 0–49 sets how many starters are injured: 0–1 gives 3 (4%), 2–4 gives 2 (6%), 5–14
	/// gives 1 (20%), and anything else none. Only uninjured starters (lineup 1–11) of either team
	/// can be picked.
	/// </summary>
	public void randomInjures(SqliteDatabase database){
		System.Random r=new System.Random();
		int lesionados=0;
		int rn=r.Next(50);
		if(rn<=1){
			lesionados=3;
		}else if(rn<5){
			lesionados=2;
		}else if(rn<15){
			lesionados=1;
		}

		if(lesionados==0){return;}
		int lesiones_en_titular_usuario=0;

		DataTable d= database.ExecuteQuery("select * from players_stats where id_saved_game = "+id_saved_game+" and id_team in ("+id_team_1+","+id_team_2+") and lineup>=1 and lineup<=11 and injured=0 order by random() limit "+lesionados+";");
		foreach(DataRow row in d.Rows){
			// The average of four 0–23 draws clusters near 12, and it is folded around 12 into a
			// match count. An average of 15 gives 3, 12 gives 1, and 0 gives 13, so short injuries
			// are the most common.
			rn=((r.Next(24)+r.Next(24)+r.Next(24)+r.Next(24))/4);
			if(rn>12){
				rn=rn-12;
			}else{
				rn=(12-rn)+1;
			}
			database.ExecuteQuery("update players_stats set injured = "+rn+" where id="+row["id"]+" and id_saved_game="+id_saved_game+";");
			if(GlobalData.currentcompetition.user_team==(int.Parse(row["id_team"])))
				lesiones_en_titular_usuario++;
		}

		// Only injuries to the user's team's starters count towards the injury mission.
		if(lesiones_en_titular_usuario>0){
			Missions.addMission(Missions.lesionado,lesiones_en_titular_usuario);
		}

	}
	/// <summary>
	/// Reds come from a 0–99 draw: 0–1 gives 2 and 2–4 gives 1. Yellows come from a separate draw:
	/// up to 5 gives 5, up to 10 gives 4, up to 20 gives 3, up to 30 gives 2, and up to 40 gives 1.
	/// </summary>
	public void randomCards(SqliteDatabase database){
		System.Random r=new System.Random();
		int roj=0;
		int amar=0;
		int rn=r.Next(100);
		if(rn<=1){
			roj=2;
		}else if(rn<5){
			roj=1;
		}

		rn=r.Next(100);
		if(rn<=5){
			amar=5;
		}else if(rn<=10){
			amar=4;
		}else if(rn<=20){
			amar=3;
		}else if(rn<=30){
			amar=2;
		}else if(rn<=40){
			amar=1;
		}

		if(roj==0 && amar==0){return;}
		DataTable d= database.ExecuteQuery("select * from players_stats where id_saved_game = "+id_saved_game+" and id_team in ("+id_team_1+","+id_team_2+") and lineup>=1 and lineup<=11 and injured=0 order by random() limit "+(amar+roj)+";");
		foreach(DataRow row in d.Rows){
			// The first roj rows picked get a red card and a sanction. The remaining rows get a
			// yellow.
			if(roj>0){
				database.ExecuteQuery("update players_stats set sanction = 1, red_cards=red_cards+1 where id="+row["id"]+" and id_saved_game="+id_saved_game+";");
				roj--;
			}else{
				int ama=int.Parse(row["yellow_cards"]);
				ama++;
				int isSanc=0;
				// Every third accumulated yellow sanctions the player: 2→3 sets sanction 1, while
				// 3→4 writes sanction 0.
				if(ama>0 && ama%3==0){isSanc=1;}
				database.ExecuteQuery("update players_stats set sanction = "+isSanc+", yellow_cards="+ama+" where id="+row["id"]+" and id_saved_game="+id_saved_game+";");
			}
		}
	}

	/// <summary>
	/// Simulates an unplayed match by loading both teams, rolling goals from team level, saving the
	/// result, updating starters' stats and drawing cards.
	/// </summary>
	public void playRandomMatch(SqliteDatabase database){
		loadTeams(database);
		System.Random r=new System.Random();
		// Integer division gives a level tier, clamped to 1–3: level 65 gives 1, 85 gives 2, and
		// 95 gives 3. The goal draw is Next((tier+1)*2), so tier 1 scores 0–3 and tier 3 scores
		// 0–7.
		int tlevel=((team1.level-70)/10)+1;
		if(tlevel<1){tlevel=1;}
		if(tlevel>3){tlevel=3;}
		int tlevel2=((team2.level-70)/10)+1;
		if(tlevel2<1){tlevel2=1;}
		if(tlevel2>3){tlevel2=3;}

		goals_1=r.Next((tlevel+1)*2);
		goals_2=r.Next((tlevel2+1)*2);

		// A draw always gets a shootout winner of 1 or 2, which getGanador and getPerdedor read.
		if(goals_1==goals_2){
			penalty_winner=r.Next(2)+1;
		}
		played=1;
		// Saves the score first. The statistics statement that follows affects every player with
		// lineup ≤ 11 on both teams.
		update(database);
		database.ExecuteNonQuery("update players_stats set stamina=99, games_played=games_played+1, assists = assists + abs(random())%10 where id_saved_game = "+this.id_saved_game+" and id_team in ("+id_team_1+","+id_team_2+") and lineup <= 11;");
		randomCards(database);
		setGoalsStatsRandom(database,id_team_1,goals_1);
		setGoalsStatsRandom(database,id_team_2,goals_2);
	}

	/// <summary>
	/// For each goal, there is a 30% chance the scorer is a midfielder ("M") and otherwise a
	/// forward ("F"), picked at random among that team's starters. If no starter has that role, the
	/// goal is not credited.
	/// </summary>
	private void setGoalsStatsRandom(SqliteDatabase database, int id_team, int goals){
		System.Random r=new System.Random();
		for(int i=0;i<goals;i++){
			String pos="F";
			int rs=r.Next(100);
			if(rs<30){pos="M";}

			DataTable d= database.ExecuteQuery("select * from players_stats ps, players p where ps.id_saved_game="+id_saved_game+" and ps.id_team="+id_team+" and ps.lineup<=11 and p.id=ps.id  and p.rol='"+pos+"' order by random() limit 1;");
			if(d.Rows.Count>0){
				int goalsc=int.Parse(d.Rows[0]["goals"])+1;
				database.ExecuteNonQuery("update players_stats set goals="+goalsc+" where id_saved_game = "+this.id_saved_game+" and id = "+d.Rows[0]["id"]+";");
			}
		}
	}

	/// <summary>
	/// Writes only the result columns. The teams, round and data fields are not saved here.
	/// </summary>
	public void update(SqliteDatabase database){
		database.ExecuteNonQuery("update matches set goals_1="+goals_1+",goals_2="+goals_2+
		                         ",played="+played+",penalty_winner="+penalty_winner+
		                         " where id="+id+";");

	}
	/// <summary>
	/// Uses the id_saved_game and comp arguments rather than the fields. A win earns 3 points and a
	/// draw 1. For example, 2-1 gives team 1 +3 points, goals_favour +2 and goals_against +1, while
	/// team 2 gets one lost game and the mirrored goals.
	/// </summary>
	public void procesarResultadoPartido(SqliteDatabase database, int id_saved_game, int comp){
		if(goals_1>goals_2){
			database.ExecuteNonQuery("update league_groups set played_games=played_games+1,won_games=won_games+1"+
			                         ",points=points+3"+",goals_favour=goals_favour+"+goals_1+",goals_against=goals_against+"+
			                         goals_2+" where id_team="+this.id_team_1+" and id_saved_game="+id_saved_game+" and id_competition="+comp+";");
			database.ExecuteNonQuery("update league_groups set played_games=played_games+1,losed_games=losed_games+1"+
			                         ",goals_favour=goals_favour+"+goals_2+",goals_against=goals_against+"+
			                         goals_1+" where id_team="+this.id_team_2+" and id_saved_game="+id_saved_game+" and id_competition="+comp+";");
		}else if(goals_1==goals_2){
			database.ExecuteNonQuery("update league_groups set played_games=played_games+1,draw_games=draw_games+1"+
			                         ",points=points+1,goals_favour=goals_favour+"+goals_1+",goals_against=goals_against+"+
			                         goals_2+" where id_team="+this.id_team_1+" and id_saved_game="+id_saved_game+" and id_competition="+comp+";");
			database.ExecuteNonQuery("update league_groups set played_games=played_games+1,draw_games=draw_games+1"+
			                         ",points=points+1,goals_favour=goals_favour+"+goals_2+",goals_against=goals_against+"+
			                         goals_1+" where id_team="+this.id_team_2+" and id_saved_game="+id_saved_game+" and id_competition="+comp+";");
		}else if(goals_1<goals_2){
			database.ExecuteNonQuery("update league_groups set played_games=played_games+1,losed_games=losed_games+1"+
			                         ",goals_favour=goals_favour+"+goals_1+",goals_against=goals_against+"+
			                         goals_2+" where id_team="+this.id_team_1+" and id_saved_game="+id_saved_game+" and id_competition="+comp+";");
			database.ExecuteNonQuery("update league_groups set played_games=played_games+1,won_games=won_games+1"+
			                         ",points=points+3"+",goals_favour=goals_favour+"+goals_2+",goals_against=goals_against+"+
			                         goals_1+" where id_team="+this.id_team_2+" and id_saved_game="+id_saved_game+" and id_competition="+comp+";");
		}
	}

	/// <summary>
	/// team1 and team2 are left null; loadTeams fills them on demand.
	/// </summary>
	public static Match loadMatch(DataRow r){
		return new Match{
			id = int.Parse(r["id"]),
			id_saved_game = int.Parse(r["id_saved_game"]),
			id_competition = int.Parse(r["id_competition"]),
			group_number = int.Parse(r["group_number"]),
			round = int.Parse(r["round"]),
			data = int.Parse(r["data"]),
			id_team_1 = int.Parse(r["id_team_1"]),
			id_team_2 = int.Parse(r["id_team_2"]),
			goals_1 = int.Parse(r["goals_1"]),
			goals_2 = int.Parse(r["goals_2"]),
			played = int.Parse(r["played"]),
			penalty_winner = int.Parse(r["penalty_winner"]),
			eliminatoria= int.Parse(r["eliminatoria"]),
		};
	}
	/// <summary>
	/// Throws when no match has that id in the saved game, since Rows[0] is read directly.
	/// </summary>
	public static Match loadMatch(SqliteDatabase db, int id, int savegame){
		DataTable d= db.ExecuteQuery("select * from matches where id="+id+" and id_saved_game="+savegame+";");
		return Match.loadMatch(d.Rows[0]);
	}
	/// <summary>
	/// Must run before the first generarPartido of a batch, or old fixtures would be inserted
	/// again.
	/// </summary>
	public static void startPartidosGeneration(){
		matches_insert=String.Empty;
	}
	/// <summary>
	/// A data of -1 derives the value from the round: round*2-1 for the main league or round*2+6
	/// for a subleague. Round 3, for example, gives 5 or 12. The first fixture adds column aliases,
	/// and later ones append a UNION SELECT. UNION drops exact duplicate rows, so identical
	/// fixtures are inserted once.
	/// </summary>
	public static void generarPartido(int id_equipo1, int id_equipo2, int round, int n_grupo, int id_saved_game, int comp, bool isSubleague, int data, int eliminatoria){
		if(data==-1){
			data=round*2;
			if(!isSubleague)
				data-=1;
			else
				data+=6;
		}

		if(matches_insert.Length<1){
			matches_insert+=" select "+id_saved_game+" as id_saved_game,"+comp+" as id_competition,"+n_grupo+" as group_number," +
				"" + round+" as round,"+data+" as data,"+id_equipo1+" as id_team_1,"+id_equipo2+" as id_team_2, 0 as goals_1, 0 as goals_2, " +
					"0 as played,0 as penalty_winner,"+eliminatoria+" as eliminatoria ";
		}else{
			matches_insert+=" union select "+id_saved_game+","+comp+","+n_grupo+","+ round+","+data+","+id_equipo1+","+id_equipo2+",0,0,0,0,"+eliminatoria;
		}
	}
	public static void generarPartido(int id_equipo1, int id_equipo2, int round, int n_grupo, int id_saved_game, int comp, bool isSubleague, int elim){
		generarPartido(id_equipo1, id_equipo2, round, n_grupo, id_saved_game, comp, isSubleague, -1, elim);
	}
	/// <summary>
	/// Needs at least one generarPartido call since the last start, because an empty buffer leaves
	/// an incomplete INSERT. The buffer is not cleared here.
	/// </summary>
	public static void insertarPartidos(SqliteDatabase database){
		database.ExecuteNonQuery("INSERT INTO matches (id_saved_game,id_competition,group_number,round,data,id_team_1,id_team_2,goals_1,goals_2,played,penalty_winner,eliminatoria) "+matches_insert + ";");
	}
}

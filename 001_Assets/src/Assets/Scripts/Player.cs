/*
 * Holds one footballer's fixed attributes and appearance codes from the players table, together
 * with per-save statistics from players_stats, and turns them into ratings used for lineups and
 * rankings. Static loaders build a Player from a data row and fall back to a generated default
 * when a query returns nothing. loadStats then overlays the saved-game row or creates one, and
 * saveStatsAfterMatch writes cards, sanctions and totals back. Average stores the rating that
 * lineupValue, getMatchStat and AverageComparer read, so it has to run again whenever skills, rol,
 * powerup or average_plus change. The nested comparers order player arrays for goal, assist and
 * rating tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.SqliteClient;
using System.Data;
using Mono.Data;



public class Player{
	public  int id;
	public  string name;
	public  int id_team;
	/// <summary>
	/// A value of 1 marks the team captain; loadCaptain searches for that value first.
	/// </summary>
	public  int captain;
	/// <summary>
	/// One-letter position code. Average gives special weights to "G", "D", "M" and "F", and
	/// lineupValue compares it with the wanted position. It must be non-null when Average runs,
	/// since Average calls Equals on it.
	/// </summary>
	public  string rol;
	public  int speed;
	public  int shoot;
	public  int technique;
	public  int defense;
	public  int strength;
	public int hair_style;
	public int hair_color;
	public int skin;
	public int eyes;
	public int eyebrows;
	public int mouth;
	public int bear;
	public int dorsal;
	//stats
	public int id_saved_game;
	/// <summary>
	/// Team for the current save, read from players_stats; a player with no stats row gets a copy
	/// of id_team.
	/// </summary>
	public int id_team_new;
	/// <summary>
	/// Any nonzero value, like a nonzero sanction, makes canPlay false and lineupValue zero.
	/// </summary>
	public int injured;
	public int red_cards;
	public int yellow_cards;
	/// <summary>
	/// Card counts as they stood when loadStats ran; saveStatsAfterMatch compares against them to
	/// detect cards earned since then.
	/// </summary>
	public int red_cards_init;
	public int yellow_cards_init;
	/// <summary>
	/// Set to 1 by saveStatsAfterMatch after a new red card or a yellow total landing on a multiple
	/// of 3.
	/// </summary>
	public int sanction;
	public int goals;
	public int assists;
	public int lineup;
	public int games_played;
	/// <summary>
	/// Computed by Average and never read from the database.
	/// </summary>
	public int average;
	/// <summary>
	/// When true, Average forces all five skills and the rating to 99.
	/// </summary>
	public bool powerup = false;
	/// <summary>
	/// Bonus that Average adds to the rating (only when powerup is off) and that getMatchStat adds
	/// to each single skill.
	/// </summary>
	public int average_plus;
	/// <summary>
	/// Starts at 99 and scales lineupValue by stamina/99.
	/// </summary>
	public int stamina = 99;
	
	public string botas_color = "333333";
	public string guants_color = "ffffff";
	
	//extra info, just in case
	public DataRow extra_info;
	
	public Player (){
		
	}
	
	/// <summary>
	/// For the parameter "powerup" this turns the powerup on and recomputes at once, so average
	/// becomes 99; other parameters change nothing and the row is not read.
	/// </summary>
	private void processItemParam(string param,DataRow r){

		if (param=="powerup"){
			powerup = true;
			Average();
		}
	}
	
	
	
	/// <summary>
	/// Returns the team's captain=1 player, otherwise the first row of the second query, otherwise
	/// a default player that is not stored. With several captains, the first row returned wins.
	/// </summary>
	public static Player loadCaptain(SqliteDatabase db, int id_team){
		//try to find a captain
		DataTable p = db.ExecuteQuery("select * from players where id_team="+id_team+" and captain=1;");
		if (p.Rows.Count>0){
			return loadPlayer(p.Rows[0]);	
		}
		//unable to find a captain, we select the first player that appears
		p = db.ExecuteQuery("select * from players where id_team="+id_team+" limit 1;");
		if (p.Rows.Count>0){
			return loadPlayer(p.Rows[0]);	
		}	
		//we didn't have any player (oh boy, this won't happen)
		return loadPlayerDefault();
	}
	
	
	/// <summary>
	/// An unknown id gives loadPlayerDefault's generated player rather than null, so callers can't
	/// detect a miss by checking for null.
	/// </summary>
	public static Player loadPlayer(SqliteDatabase db, int id){
		DataTable p = db.ExecuteQuery("select * from players where id="+id+";");
        if (p.Rows.Count>0){
			return loadPlayer(p.Rows[0]);	
		}
		//no player: unable to find the user, new data
		return loadPlayerDefault();
	}
	
	public bool canPlay(){
		return ( sanction == 0 && injured == 0);
	}
	
	/// <summary>
	/// Overlays this player's per-save statistics; id and id_team must already be set, normally by
	/// loadPlayer. With savegame 0 any stored row is ignored, the counters are reset and the row is
	/// rewritten.
	/// </summary>
	public void loadStats(SqliteDatabase db, int savegame,int lineup2 ){
        DataTable p = db.ExecuteQuery("select * from players_stats where id="+id+" and id_saved_game="+savegame+";");
        if (p.Rows.Count>0 && savegame != 0){
			DataRow r = p.Rows[0];
			id_saved_game = int.Parse(r ["id_saved_game"]);
        	id_team_new = int.Parse(r ["id_team"]);
			
			// Stamina is parsed as a float and cut to an int, so a stored 87.6 becomes 87.
			stamina = (int)float.Parse(r ["stamina"]);
			injured = int.Parse(r ["injured"]);
        	red_cards = int.Parse(r ["red_cards"]);
			// Snapshot of the card count at load time, needed by saveStatsAfterMatch to tell which
			// cards came in the current match.
			red_cards_init = red_cards;
        	yellow_cards = int.Parse(r ["yellow_cards"]);
			yellow_cards_init = yellow_cards;
        	sanction = int.Parse(r ["sanction"]);
        	lineup = int.Parse(r ["lineup"]);
        	goals = int.Parse(r ["goals"]);
        	assists = int.Parse(r ["assists"]);
        	games_played = int.Parse(r ["games_played"]);
			
			average_plus = int.Parse(r["average_plus"]);
			// A positive stored value turns the powerup on; zero leaves the field unchanged.
			if (int.Parse(r ["powerup"])>0){
				powerup = true;	
			}
			
			// Runs last because average_plus and powerup were just loaded and both change the
			// rating.
			Average();
		}else{
			//player is new
			id_team_new = id_team;
        	stamina = 99;
        	injured = 0;
        	red_cards = 0;
        	red_cards_init = 0;
        	yellow_cards = 0;
			yellow_cards_init = 0;
        	sanction = 0;
        	lineup = 0;
        	goals = 0;
        	assists = 0;
        	games_played = 0;
			powerup = false;
			average_plus = 0;
        	// Creates the stats row with only id, save and team, so the later updates in
        	// saveStatsAfterMatch have a row to change.
        	db.ExecuteNonQuery("INSERT or REPLACE INTO players_stats (id,id_saved_game,id_team) SELECT "+id+","+savegame+","+id_team+";");
		}
	}
	
	/// <summary>
	/// Applies card sanctions and writes this player's match results for the save. It returns
	/// sanction, which keeps its loaded value when no new card triggers one.
	/// </summary>
	public int saveStatsAfterMatch(SqliteDatabase db, int savegame,bool saveStats){
		//every 3 yellow cards, we'll assume he's sanctioned
		if (yellow_cards>yellow_cards_init && yellow_cards%3==0){
			sanction = 1;
		}
		//or if we've got a red card
		if (red_cards> red_cards_init){
			sanction = 1;
		}
        // Cards, sanction and injury are always written; goals, assists and games played are
        // written only when saveStats is true.
        db.ExecuteNonQuery("update players_stats set sanction="+sanction+",yellow_cards="+yellow_cards+",red_cards="+red_cards+",injured="+injured+"  where id="+id+" and id_saved_game="+savegame+";");
		
		if (saveStats){
			// games_played is incremented in the database, not on this object, so the in-memory
			// count stays as loaded.
			db.ExecuteNonQuery("update players_stats set goals="+goals+", assists="+assists+", games_played=games_played+1 where id="+id+" and id_saved_game="+savegame+";");
		}
		return sanction;
	}
	
	/// <summary>
	/// Builds an unsaved fallback player with a random id from 1000000 to 1000099, all skills at
	/// 99, rol "M" and the captain flag. Average then gives 99 + (99 + 198 + 99) = 495, and 495 / 5
	/// = 99.
	/// </summary>
	public static Player loadPlayerDefault(){
		Player player = new Player();
		System.Random r = new System.Random();
		player.id = 1000000+r.Next(100);
		player.name = string.Empty;
		player.id_team = 0;
		player.captain = 1;
		player.rol = "M";
		player.speed = 99;
		player.shoot = 99;
		player.technique = 99;
		player.defense = 99;
		player.strength = 99;
		player.hair_style = 2;
		player.hair_color = 0;
		
		player.skin = 1;
		player.eyes = 1;
		player.eyebrows = 1;
		player.mouth = 1;
		player.bear = 1;
		player.dorsal = 10;
		
		player.games_played = 0;
		
		player.lineup = 0;
		
		player.Average();
		
		return player;
	}
	
	/// <summary>
	/// Maps one players row onto a new Player. A numeric column that fails to parse takes a default
	/// (skills 99, hair_style 1, other appearance codes 1, dorsal 5), while name and rol are copied
	/// as they are. Per-save fields keep their initial values until loadStats runs.
	/// </summary>
	public static Player loadPlayer(DataRow r){
		Player player = new Player();
		
		if (!int.TryParse(r ["id"],out player.id)){
			player.id = 0;
		}
		player.name = r ["name"];
		if (!int.TryParse(r ["id_team"],out player.id_team)){
			player.id_team = 0;
		}
		if (!int.TryParse(r ["captain"],out player.captain)){
			player.captain = 0;
		}
		player.rol = r ["rol"];
		if (!int.TryParse(r ["speed"],out player.speed)){
			player.speed = 99;
		}
		if (!int.TryParse(r ["shoot"],out player.shoot)){
			player.shoot = 99;
		}
		if (!int.TryParse(r ["technique"],out player.technique)){
			player.technique = 99;
		}
		if (!int.TryParse(r ["defense"],out player.defense)){
			player.defense = 99;
		}
		if (!int.TryParse(r ["strength"],out player.strength)){
			player.strength = 99;
		}
		if (!int.TryParse(r ["hair_style"],out player.hair_style)){
			player.hair_style = 1;
		}
		if (!int.TryParse(r ["hair_color"],out player.hair_color)){
			player.hair_color = 0;
		}
		
		if (!int.TryParse(r ["skin"],out player.skin)){
			player.skin = 1;
		}
		if (!int.TryParse(r ["eyes"],out player.eyes)){
			player.eyes = 1;
		}
		if (!int.TryParse(r ["eyebrows"],out player.eyebrows)){
			player.eyebrows = 1;
		}
		if (!int.TryParse(r ["mouth"],out player.mouth)){
			player.mouth = 1;
		}
		if (!int.TryParse(r ["bear"],out player.bear)){
			player.bear = 1;
		}
		if (!int.TryParse(r ["dorsal"],out player.dorsal)){
			player.dorsal = 5;
		}
		
		//Gets the average of the player

		
		player.Average();
		
		return player;
		
	}
	
	
	public int Average(){
		// The base is the mean of the five skills, with the division done on ints. Example: speed
		// 80, shoot 70, technique 60, defense 50, strength 40 gives 300 / 5 = 60.
		float result = (this.speed+this.shoot+this.technique+this.defense+this.strength)/5;
		float plus = result;
		
		//We sum the skills up, but favour the stats for the rol selected
		if (this.rol.Equals("G")){
			plus = plus + (this.defense*3+this.strength) ;	
		}else if (this.rol.Equals("D")){
			plus = plus + (this.defense*2+this.strength+this.speed) ;
		}else if (this.rol.Equals("M")){
			plus = plus + (this.speed+(this.technique*2)+this.strength) ;
		}else if (this.rol.Equals("F")){
			plus = plus + (this.speed+(this.shoot*2)+this.technique) ;
		}else{
			// Any other rol only adds the base again, so the rating falls to two fifths of the
			// mean, 24 in the example.
			plus = plus +(result);
		}

		//we divide the result by the total amount of skills we used
		this.average = (int)Mathf.Round((plus/5));
		
		// Powerup overwrites the stored skills themselves, not just the rating, and average_plus
		// is then not added.
		if (this.powerup==true){
			speed = 99;
			shoot = 99;
			technique = 99;
			defense= 99;
			strength = 99;
			average = 99;
		}else if(this.average_plus>0){
			this.average = this.average + this.average_plus;	
		}
		
		return average;
	}
	
	/// <summary>
	/// Returns one skill plus average_plus. Any other type string returns the full rating, which
	/// already includes average_plus when it is positive and the powerup is off.
	/// </summary>
	public int getMatchStat(string type){
		//we get the value given the current stat
		if (type == "speed"){
			return speed + average_plus;	
		}
		if (type == "shoot"){
			return shoot + average_plus;	
		}
		if (type == "technique"){
			return technique + average_plus;	
		}
		if (type == "defense"){
			return defense + average_plus;	
		}
		if (type == "strength"){
			return strength + average_plus;	
		}
		return average;
	}
	
	/// <summary>
	/// Newline-separated text of identity and status fields; skills and appearance codes are not
	/// included.
	/// </summary>
	public string toString(){
		string result = string.Empty;
		result = result + "id: "+id+"\n";
		result = result + "name: "+name+"\n";
		result = result + "id_team: "+id_team+"\n";
		result = result + "captain: "+captain+"\n";
		result = result + "rol: "+rol+"\n";
		result = result + "average: "+average+"\n";
		result = result + "powerup: "+powerup+"\n";
		result = result + "average_plus: "+average_plus+"\n";
		result = result + "injured: "+injured+"\n";
		result = result + "sanction: "+sanction+"\n";
		result = result + "id_team_new: "+id_team_new+"\n";
		result = result + "id_saved_game: "+id_saved_game+"\n";
		return result;
	}
	
	
	/// <summary>
	/// Adds a players_stats row in the save for every player of every team in the competition, and
	/// with createCup also for the teams of the parent competition. Under INSERT OR IGNORE, rows
	/// that conflict with an existing one are skipped, so saved progress survives a rerun.
	/// </summary>
	public static void createCompetitionStats(SqliteDatabase db, int savegame, int competition,bool createCup){
        
		DataTable teams = db.ExecuteQuery("select id_team from competition_teams where id_competition="+competition+";");
		// The list starts with 0 so the IN clause stays valid when the competition has no teams;
		// teams 4 and 7 give "0,4,7".
		string teams_query = "0";
        for (int i=0;i<teams.Rows.Count;i++){
			teams_query = teams_query+","+ teams.Rows[i]["id_team"];	
		}
        db.ExecuteQuery("INSERT or IGNORE INTO players_stats (id,id_saved_game,id_team,stamina) SELECT id,"+savegame+",id_team,99 from players where id_team in ("+teams_query+");");
		
		//now we must create players from the parent competition
		if (createCup==true){
			//if this competition has a parent, we should create the stats AND the saves
			DataTable comps = db.ExecuteQuery("select * from competitions where id="+competition+";");
			// The competition row must exist, as its first row is read directly; a parent value of
			// 0 or less means there is no parent.
			int parent_competition = int.Parse(comps.Rows[0]["parent_competition"]);

			if (parent_competition>0){
				teams = db.ExecuteQuery("select id_team from competition_teams where id_competition="+parent_competition+";");
				teams_query = "0";
				for (int i=0;i<teams.Rows.Count;i++){
					teams_query = teams_query+","+ teams.Rows[i]["id_team"];	
				}
				db.ExecuteQuery("INSERT or IGNORE INTO players_stats (id,id_saved_game,id_team,stamina) SELECT id,"+savegame+",id_team,99 from players where id_team in ("+teams_query+");");
			}
		}
	}
	
	//comparators for players
	
	public static void sortByGA(ref Player[] players){
		// Sorts in place: most goals first, then most assists, then lowest id.
		IComparer myComparer = new GoalComparer();
		Array.Sort(players, myComparer);
	}
	
	public static void sortByAG(ref Player[] players){
		// Most assists first, then most goals, then lowest id.
		IComparer myComparer = new AssistComparer();
		Array.Sort(players, myComparer);
	}
	
	public static void sortByAV(ref Player[] players){
		// Highest rating first. Equal ratings have no tie-break, and Array.Sort is not stable, so
		// their relative order can vary.
		IComparer myComparer = new AverageComparer();
		Array.Sort(players, myComparer);
	}
	
	public class GoalComparer : IComparer
    {
        int IComparer.Compare(object x, object y)
        {
            Player p1 = (Player) x;
            Player p2 = (Player) y;
            // Passing (p2, p1) gives descending order; ints aren't strings, so they go through the
            // default comparer. The final ascending-id comparison means no two distinct players
            // compare equal.
            int c = ( new CaseInsensitiveComparer()).Compare( p2.goals, p1.goals);
			if (c == 0){
				c = ( new CaseInsensitiveComparer()).Compare( p2.assists,p1.assists);
				if (c==0){
					c = ( new CaseInsensitiveComparer()).Compare( p1.id,p2.id);	
				}
			}
			return c;
        }   
    }
	
	public class AssistComparer : IComparer
    {
        int IComparer.Compare(object x, object y)
        {
            Player p1 = (Player) x;
            Player p2 = (Player) y;
			int c = ( new CaseInsensitiveComparer()).Compare( p2.assists,p1.assists);
			if (c == 0){
				c = ( new CaseInsensitiveComparer()).Compare( p2.goals, p1.goals);
				if (c == 0){
					c = ( new CaseInsensitiveComparer()).Compare( p1.id,p2.id);	
				}
			}
            return c;
        }        
    }
	
	public class AverageComparer : IComparer
    {
        int IComparer.Compare(object x, object y)
        {
            Player p1 = (Player) x;
            Player p2 = (Player) y;
            int c = ( new CaseInsensitiveComparer()).Compare( p2.average, p1.average);
			return c;
        }        
    }
	
	/// <summary>
	/// A name over 12 characters is cut to its last space-separated word, so "First Second Third"
	/// (18) becomes "Third". If that word is still over 12, its first 11 characters plus "..." are
	/// kept.
	/// </summary>
	public static string ShortenName(string name){
		//we have to know if the name is too long, we'll show only the last name
		if (name.Length>12){
			string[] names = name.Trim().Split(" ".ToCharArray());
			name = names [names.Length - 1];
			if (name.Length>12){
				//still too long
				name =name.Substring(0,11)+"...";	
			}
		}
		return name;
	}
	
	/// <summary>
	/// Over 12 characters, this keeps initials for every word except the last two, drops the
	/// second-to-last word and keeps the last one. "Aaa Bbb Ccc Ddddddd" gives "A. B. Ddddddd" and
	/// "First Second Third" gives "F. Third". A result over 14 is cut to 12 characters plus "...".
	/// </summary>
	public string ShortenName(){
		//we have to know if the name is too long, we'll show only the last name
		string result = name;
		if (name.Length>12){
			result = string.Empty;
			string[] names = name.Trim().Split(" ".ToCharArray());
			for (int i=0;i<names.Length-2;i++){
				result = result+names[i][0]+". ";	
			}
			result =result+ names[names.Length-1];
			if (result.Length>14){
				//still too long
				result =result.Substring(0,12)+"...";	
			}
		}
		return result;
	}
	
	/// <summary>
	/// Scores the player for desiredRol: the rating, cut to a tenth for a different rol, zero when
	/// sanctioned or injured, then scaled by stamina/99. A rating of 80 in the wrong rol with
	/// stamina 66 gives 8 × 0.667 ≈ 5.3; in the right rol at stamina 99 it gives 80.
	/// </summary>
	public float lineupValue(string desiredRol){
		
		float result = average;
		if (this.rol != desiredRol){
			//its not the desired position, so it goes in bad shape
			result = result* 0.1f;
		}
		if (sanction >0 || injured >0){
			//small trick
			result = 0;
		}
		//but we have to count stamina as well
		result = result* (stamina/99f);
		return result;
	}
	
}

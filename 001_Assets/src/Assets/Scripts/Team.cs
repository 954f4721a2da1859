/*
 * Loads a team and its players from SQLite, splits them into a goalkeeper, up to ten starters and
 * substitutes, and holds the match-stat counters. loadPlayers orders players by saved lineup or by
 * role, and for a new game hands over to orderPlayersTactic, which fills each tactic slot greedily
 * and, for a saved game, writes the lineup numbers back. Other methods compare kit colours, build
 * the SQL that saves kit changes and add points for a result.
 */
using System;
using System.Collections.Generic;
using System.Data;

public class Team
{
	public static int MIN_JUGADORES = 14;
	public static Dictionary<char,int> POSITIONS = new Dictionary<char,int>(){{'G',1},{'D',4},{'M',4},{'F',2}};

	public int id;
	public string name;
	public string short_name;
	public string siglas_name;
	public string icon;
	public string flag;
	public string tactic;
	public int level;
	public int average;
	public int selected_shirt;
	public int shirt_type;
	public string col_base;
	public string col_overlay;
	public string col_pants;
	public string col_dorsal;
	public int shirt_type2;
	public string col_base2;
	public string col_overlay2;
	public string col_pants2;
	public string col_dorsal2;

	public Player goalkeeper;
	public Player[] players = new Player[0];
	public Player[] substitutes = new Player[0];
	public Player[] all_players = new Player[0];

	//match stats
	public float possession;
	public int goals;
	public int gateShots;
	public int totalShots;
	public int successfullPasses;
	public int outsides;
	public int corners;
	public int faults;
	public int yellowCards;
	public int redCards;

	public Team()
	{
	}

	public static Team loadTeam(SqliteDatabase db, int id)
	{
		DataTable t = db.ExecuteQuery("select * from teams where id="+id+";");
		if (t.Rows.Count>0){
			return loadTeam(t.Rows[0]);
		}
		return null;
	}

	public static Team loadTeam(DataRow r)
	{
		Team team = new Team();
		team.id = int.Parse(r["id"]);
		team.name = r["name"];
		team.short_name = r["short_name"];
		team.siglas_name = r["siglas_name"];
		team.icon = r["icon"];
		team.flag = r["flag"];
		team.tactic = r["tactic"];
		// The skill level comes from the ia column and stands in as average until players are
		// loaded.
		team.level = int.Parse(r["ia"]);
		team.average = team.level;
		team.selected_shirt = int.Parse(r["selected_shirt"]);
		team.shirt_type = int.Parse(r["shirt_type"]);
		team.col_base = r["col_base"];
		team.col_overlay = r["col_overlay"];
		team.col_pants = r["col_pants"];
		team.col_dorsal = r["col_dorsal"];
		team.shirt_type2 = int.Parse(r["shirt_type2"]);
		team.col_base2 = r["col_base2"];
		team.col_overlay2 = r["col_overlay2"];
		team.col_pants2 = r["col_pants2"];
		team.col_dorsal2 = r["col_dorsal2"];
		return team;
	}

	public void loadAllPlayers(SqliteDatabase db)
	{
		loadAllPlayers(db, 0);
	}

	public void loadAllPlayers(SqliteDatabase db, int savegame)
	{
		DataTable p;
		if (savegame>0){
			// Saved games read the squad from players_stats, ordered by lineup number with
			// unnumbered players (lineup 0) sorted as 1000 so they come last, then by id.
			p = db.ExecuteQuery("select p.* from players p, players_stats ps where ps.id=p.id and ps.id_saved_game="+savegame+" and ps.id_team="+id+" order by case when ps.lineup=0 then 1000 else ps.lineup end, p.id;");
		}else{
			p = db.ExecuteQuery("select * from players where id_team="+id+" order by id;");
		}
		all_players = new Player[p.Rows.Count];
		for (int i=0;i<p.Rows.Count;i++){
			all_players[i] = Player.loadPlayer(p.Rows[i]);
			if (savegame>0){
				all_players[i].loadStats(db, savegame, 0);
			}
		}
	}

	public void loadPlayers(SqliteDatabase db, int savegame)
	{
		// Without a saved game, a team that already has starters is left as it is, so repeated
		// calls run no query.
		if (savegame==0 && players.Length>0) return;
		loadAllPlayers(db, savegame);
		List<Player> rest = new List<Player>(all_players);
		goalkeeper = null;
		// The keeper is the first player numbered 1, or the first unnumbered one whose rol is G,
		// in loaded order; if neither exists, the first player is used.
		foreach (Player p in rest){
			if (p.lineup==1 || (p.lineup==0 && p.rol=="G")){
				goalkeeper = p;
				break;
			}
		}
		if (goalkeeper==null && rest.Count>0){
			goalkeeper = rest[0];
		}
		rest.Remove(goalkeeper);
		// Only when lineup numbers are missing is the rest sorted: D, then M, then F, then any
		// other rol, with higher average first inside a role.
		if (rest.Count>0 && rest[0].lineup==0){
			rest.Sort((a,b) => rolOrder(a.rol)!=rolOrder(b.rol) ? rolOrder(a.rol)-rolOrder(b.rol) : b.average-a.average);
		}
		// The first ten become starters and the rest substitutes; e.g. 18 players give one keeper,
		// ten starters and seven substitutes.
		int n = Math.Min(10, rest.Count);
		players = rest.GetRange(0, n).ToArray();
		substitutes = rest.GetRange(n, rest.Count-n).ToArray();
		average = teamAverage();
		// A new game whose players lack lineup numbers is then rearranged by the team's tactic;
		// savegame 0 means nothing is written back.
		if (savegame==0 && players.Length>0 && players[0].lineup==0){
			orderPlayersTactic(db, 0, tactic);
		}
	}

	private static int rolOrder(string rol)
	{
		if (rol=="D") return 1;
		if (rol=="M") return 2;
		if (rol=="F") return 3;
		return 4;
	}

	/// <summary>
	/// Integer mean of keeper and starters, e.g. a 70 keeper and ten 65s give 720/11 = 65; with
	/// nobody loaded it returns level.
	/// </summary>
	private int teamAverage()
	{
		int total = 0;
		int count = 0;
		if (goalkeeper!=null){
			total += goalkeeper.average;
			count++;
		}
		foreach (Player p in players){
			total += p.average;
			count++;
		}
		if (count==0) return level;
		return total/count;
	}

	public void orderPlayersTactic(SqliteDatabase db, int savegame)
	{
		orderPlayersTactic(db, savegame, tactic);
	}

	/// <summary>
	/// Pools every player, takes the best keeper by lineupValue for G, then fills each rol of the
	/// tactic string in order with the best remaining player; whoever is left becomes a substitute,
	/// highest average first.
	/// </summary>
	public void orderPlayersTactic(SqliteDatabase db, int savegame, string tactic_name)
	{
		List<Player> rest = new List<Player>();
		if (goalkeeper!=null) rest.Add(goalkeeper);
		rest.AddRange(players);
		rest.AddRange(substitutes);
		if (rest.Count==0) return;
		string positions = (string)Tactic.tactic_positions[tactic_name];
		if (positions==null) positions = (string)Tactic.tactic_positions["442"];
		string[] rols = positions.Split(',');

		goalkeeper = bestFor(rest, "G");
		rest.Remove(goalkeeper);
		int n = Math.Min(rols.Length, rest.Count);
		players = new Player[n];
		for (int i=0;i<n;i++){
			players[i] = bestFor(rest, rols[i]);
			rest.Remove(players[i]);
		}
		rest.Sort((a,b) => b.average-a.average);
		substitutes = rest.ToArray();
		average = teamAverage();

		if (savegame>0){
			// Written lineup numbers are 1 for the keeper, 2 onward for starters in slot order,
			// then the substitutes, so loadAllPlayers reads the same order back.
			int cont = 1;
			db.ExecuteNonQuery("update players_stats set lineup="+cont+" where id="+goalkeeper.id+" and id_saved_game="+savegame+";");
			foreach (Player p in players){
				cont++;
				db.ExecuteNonQuery("update players_stats set lineup="+cont+" where id="+p.id+" and id_saved_game="+savegame+";");
			}
			foreach (Player p in substitutes){
				cont++;
				db.ExecuteNonQuery("update players_stats set lineup="+cont+" where id="+p.id+" and id_saved_game="+savegame+";");
			}
		}
	}

	/// <summary>
	/// Returns the first player with the highest lineupValue for the role, so ties keep the earlier
	/// one; the list must not be empty.
	/// </summary>
	private static Player bestFor(List<Player> list, string rol)
	{
		Player best = list[0];
		foreach (Player p in list){
			if (p.lineupValue(rol)>best.lineupValue(rol)){
				best = p;
			}
		}
		return best;
	}

	public bool checkPlayersCanPlay()
	{
		if (goalkeeper!=null && !goalkeeper.canPlay()) return false;
		foreach (Player p in players){
			if (!p.canPlay()) return false;
		}
		return true;
	}

	public bool similarTo(Team other)
	{
		// Compares the base colour of each side's chosen kit as RGB hex by summing channel
		// differences, e.g. FF0000 against CC0000 gives 51; a sum under 150 counts as similar.
		string c1 = selected_shirt==0 ? col_base : col_base2;
		string c2 = other.selected_shirt==0 ? other.col_base : other.col_base2;
		int rgb1 = Convert.ToInt32(c1, 16);
		int rgb2 = Convert.ToInt32(c2, 16);
		int diff = 0;
		for (int i=0;i<3;i++){
			diff += Math.Abs(((rgb1>>(i*8))&255)-((rgb2>>(i*8))&255));
		}
		return diff<150;
	}

	public string getUpdate()
	{
		// Only the name has its single quotes doubled for SQL; the colour strings are inserted as
		// they are.
		return "update teams set name='"+name.Replace("'","''")+"',selected_shirt="+selected_shirt+
			",shirt_type="+shirt_type+",col_base='"+col_base+"',col_overlay='"+col_overlay+"',col_pants='"+col_pants+"',col_dorsal='"+col_dorsal+
			"',shirt_type2="+shirt_type2+",col_base2='"+col_base2+"',col_overlay2='"+col_overlay2+"',col_pants2='"+col_pants2+"',col_dorsal2='"+col_dorsal2+
			"' where id="+id+";";
	}

	public string getEscudoURL()
	{
		return "teams/"+icon;
	}

	public string ShortenName()
	{
		string result = name;
		if (name.Length>14){
			result = short_name;
		}
		return result;
	}

	public static void earnMatchResult(SqliteDatabase db, int user_team, int goals1, int goals2, int yellow, int red, int id_saved_game, int difficulty, int average1, int average2)
	{
		// Worked case: a 2-1 win with one yellow, no red, averages 60 against 70 and difficulty 1
		// gives 100 + 20 - 5 - 5 = 110, then 130 with the rival bonus, then 130*3/2 = 195; a
		// negative total becomes 0.
		long points = 10;
		if (goals1>goals2){
			points = 100;
		}else if (goals1==goals2){
			points = 40;
		}
		points += goals1*10 - goals2*5 - yellow*5 - red*15;
		if (average2>average1){
			points += (average2-average1)*2;
		}
		points = points*(difficulty+2)/2;
		if (points<0) points = 0;
		// Points go to the current competition through addPoints when its id equals id_saved_game,
		// otherwise straight into that game's saved_games row for the user team.
		if (GlobalData.currentcompetition!=null && GlobalData.currentcompetition.id==id_saved_game){
			GlobalData.currentcompetition.addPoints(points);
		}else{
			db.ExecuteNonQuery("update saved_games set points=points+"+points+" where id="+id_saved_game+" and user_team="+user_team+";");
		}
	}
}

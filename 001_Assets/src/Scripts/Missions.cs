/*
 * Tracks a fixed catalog of missions, keeps three of them active at a time, and raises a
 * star-based rank as active missions finish, storing everything as small JSON strings in
 * PlayerPrefs. initMisiones must run first: it builds the catalog, restores or refills the three
 * active slots, builds the rank table and loads the current rank. During play, addMission applies
 * progress to a mission only while it is in an active slot, and queues that slot's index once the
 * mission completes. cleanMissionCompleted then takes a queued slot, adds stars, may promote the
 * rank with gold, and refills the slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using fastJSON;

public class Missions : MonoBehaviour {

	/// <summary>
	/// One catalog entry. Progress in val counts toward quota, and stars is what finishing it adds
	/// toward the current rank in cleanMissionCompleted. Its progress is stored under the
	/// PlayerPrefs key "mission_" plus id.
	/// </summary>
	public class Mission {
		
		public string id;
		public string description;
		public int quota;
		public int val;
		public int stars;
		public string image;
		/// <summary>
		/// Sticky: once isComplete sets it, nothing in this class clears it. It reaches PlayerPrefs
		/// only when save runs.
		/// </summary>
		public bool complete = false;
	
		/// <summary>
		/// Starts at zero, then overwrites val and complete from any stored JSON. save writes both
		/// as quoted strings, so they come back as strings and go through int.Parse and bool.Parse.
		/// bool.ToString gives True or False, which bool.Parse accepts.
		/// </summary>
		public Mission(string i, string d, int q, int s, string img) {
			id = i;
			description = d;
			quota = q;
			val = 0;
			stars = s;
			image = img;
			string str = PlayerPrefs.GetString("mission_"+id, string.Empty);
			if (str != string.Empty) {
				Dictionary<string, System.Object> dic = (Dictionary<string, System.Object>)JsonParser.JsonDecode(str);
				val = int.Parse(dic["val"].ToString());
				complete = bool.Parse(dic["complete"].ToString());
			}
		}

		/// <summary>
		/// Hand-built JSON with every value quoted. The constructor's parsing expects exactly this
		/// shape, with val and complete keys.
		/// </summary>
		public void save() {
			string str = "{\"id\":\""+id+"\",\"val\":\""+val+"\",\"complete\":\""+complete+"\"}";
			PlayerPrefs.SetString("mission_"+id, str);
		}

		/// <summary>
		/// Accumulating progress. For example, marcar_total_3 has quota 3, so three calls with 1
		/// take val from 0 to 3, and the third call returns true. Saves on every call, including
		/// the zero-point calls made by initMisiones.
		/// </summary>
		public bool addPoints(int points) {
			val += points;
			bool c = this.isComplete();
			save();
			return c;
		}

		/// <summary>
		/// Best-value progress: keeps the highest value seen. On val 1, setPoints(2) stores 2. A
		/// later setPoints(1) returns false without saving, even if the mission is already
		/// complete.
		/// </summary>
		public bool setPoints(int points) {
			if (points <= val) return false;
			val = points;
			bool c = this.isComplete();
			save();
			return c;
		}

		/// <summary>
		/// Updates the complete flag as a side effect but does not save it. addPoints and setPoints
		/// save right after calling it.
		/// </summary>
		public bool isComplete() {
			if (complete == true) return true;
			if (val >= quota) complete = true;
			return complete;
		}

	}

	/// <summary>
	/// One step of the rank ladder. stars is how many mission stars must be collected at this rank
	/// to move past it. golds is the value gold_award takes when that happens.
	/// </summary>
	public class MissionRank {
		
		public int id;
		public string name;
		public int stars;
		public int golds;
	
		public MissionRank(int i, string n, int s, int g) {
			id = i;
			name = n;
			stars = s;
			golds = g;
		}
	}
	
	//MISSION TYPES
	public static string create_competition = "create_competition";
	/// <summary>
	/// Each string equals an id added in initMisiones, so callers can pass these to addMission. A
	/// code missing from lista_misiones makes the dictionary lookup in addMission throw
	/// KeyNotFoundException as soon as any active slot is occupied.
	/// </summary>
	public static string empezar_carrera = "empezar_carrera";
	public static string friendly_match = "friendly_match";
	public static string recibir_gol_1 = "recibir_gol_1";
	public static string lottery_caracteristica = "lottery_caracteristica";
	public static string marcar_goles_1 = "marcar_goles_1";
	public static string marcar_total_3 = "marcar_total_3";
	public static string ganar_partido = "ganar_partido";
	public static string competition_1 = "competition_1";
	public static string jugar_partido_2 = "jugar_partido_2";
	public static string recibir_gol_2 = "recibir_gol_2";
	public static string amarilla = "amarilla";
	public static string lesionado = "lesionado";
	public static string cambiar_tactica = "cambiar_tactica";
	public static string jugar_1partidos = "jugar_1partidos";
	public static string end_match_count = "end_match_count";
	public static string marcar_total_6 = "marcar_total_6";
	public static string buy_player = "buy_player";
	public static string sancion = "sancion";
	public static string ganar_partido_3 = "ganar_partido_3";
	public static string jugar_facil = "jugar_facil";
	public static string pases_15 = "pases_15";
	public static string marcar_goles_2 = "marcar_goles_2";
	public static string hacer_faltas_3 = "hacer_faltas_3";
	public static string jugar_minutos_3 = "jugar_minutos_3";
	public static string jugar_partido_5 = "jugar_partido_5";
	public static string chutar_10 = "chutar_10";
	public static string lead_league = "lead_league";
	public static string carrera_5 = "carrera_5";
	public static string roja = "roja";
	public static string upgrade_player = "upgrade_player";
	public static string marcar_goles_3 = "marcar_goles_3";
	public static string ganar_partido_5 = "ganar_partido_5";
	public static string competition_2 = "competition_2";
	public static string recibir_goles_0 = "recibir_goles_0";
	public static string jugar_medio = "jugar_medio";
	public static string chutar_15 = "chutar_15";
	public static string win_penalty = "win_penalty";
	public static string hacer_faltas_10 = "hacer_faltas_10";
	public static string brive_sanction = "brive_sanction";
	public static string pases_30 = "pases_30";
	public static string lottery_upgrade = "lottery_upgrade";
	public static string ganar_partido_10 = "ganar_partido_10";
	public static string perder_partido_3 = "perder_partido_3";
	public static string jugar_minutos_5 = "jugar_minutos_5";
	public static string lose_penalty = "lose_penalty";
	public static string partido_penaltis = "partido_penaltis";
	public static string marcar_total_10 = "marcar_total_10";
	public static string chutar_20 = "chutar_20";
	public static string competition_3 = "competition_3";
	public static string recibir_gol_3 = "recibir_gol_3";
	public static string jugar_dificil = "jugar_dificil";
	public static string carrera_10 = "carrera_10";
	public static string jugar_partido_10 = "jugar_partido_10";
	public static string ganar_liga = "ganar_liga";
	public static string pases_50 = "pases_50";
	public static string marcar_goles_5 = "marcar_goles_5";
	public static string marcar_total_25 = "marcar_total_25";
	public static string heal_player = "heal_player";
	public static string jugar_minutos_15 = "jugar_minutos_15";
	public static string ganar_champions = "ganar_champions";

	/// <summary>
	/// Catalog keyed by mission id, replaced wholesale by initMisiones. The order in which its
	/// values enumerate decides which incomplete mission nextFreeMission hands out.
	/// </summary>
	public static Dictionary<string, Mission> lista_misiones = new Dictionary<string, Mission>();
	/// <summary>
	/// The three active slots. A null slot means no incomplete mission was left to fill it.
	/// Progress reported for missions outside these slots is dropped.
	/// </summary>
	public static Mission[] misiones_actuales = new Mission[3];
	/// <summary>
	/// Indices 0 to 2 of active slots whose mission has completed and is waiting for
	/// cleanMissionCompleted. addMission checks it so the same slot is not announced twice.
	/// </summary>
	public static List<int> misiones_cumplidas = new List<int>();

	/// <summary>
	/// Set whenever an active mission receives progress; nothing in this class resets it.
	/// </summary>
	public static bool misiones_actualizadas = false;

	/// <summary>
	/// Accumulating form: num is added to the mission's val rather than kept only when it is a new
	/// best.
	/// </summary>
	public static void addMission(string code, int num) {
		addMission(code, num, false);
	}

	/// <summary>
	/// Finds the active slot holding the catalog object for code. Mission does not override Equals,
	/// so this is a reference match against the instance in lista_misiones. num is applied as added
	/// points, or as a new best value when reset is true. If the mission is not in a slot, the call
	/// changes nothing. A completed slot is queued and its popup shown only once, because the
	/// Contains check blocks repeats while its index stays queued.
	/// </summary>
	public static void addMission(string code, int num, bool reset) {
		Mission act = null;
		int i = -1;
		for (int c = 0; c < Missions.misiones_actuales.Length; c++) {
			if (Missions.misiones_actuales[c] != null && Missions.misiones_actuales[c].Equals(lista_misiones[code])) {
				act = Missions.misiones_actuales[c];
				i = c;
				if (reset) {
					act.setPoints(num);
				}
				else {
					act.addPoints(num);
				}
				misiones_actualizadas = true;
				break;
			}
		}
		// act stays null when no slot matched, so unmatched codes never reach the queue or the
		// popup.
		if (act != null && act.isComplete() && !misiones_cumplidas.Contains(i)) {
			misiones_cumplidas.Add(i);
			GlobalData.showPopupMission(act);
		}
	}

	public static void initMisiones() {
		//Nuevo objeto en lista de misiones

		lista_misiones = new Dictionary<string, Mission>();

		//Tutorial 1
		Mission m = new Mission("create_competition", "start_competition", 1, 2, "missions/jugar_competicion"); lista_misiones.Add(m.id, m);
		// Each constructor call reads that mission's saved progress. Dictionary.Add throws
		// ArgumentException on a repeated id, so ids must stay unique.
		m = new Mission("empezar_carrera", "start_carreer", 1, 1, "missions/modo_carrera"); lista_misiones.Add(m.id, m);
		m = new Mission("friendly_match", "friendly_match", 1, 1, "missions/partido_amistoso"); lista_misiones.Add(m.id, m);
		m = new Mission("recibir_gol_1", "receive_1_goal", 1, 1, "missions/recibir_1gol"); lista_misiones.Add(m.id, m);
		m = new Mission("marcar_goles_1", "achive_1_goal", 1, 1, "missions/marcar_1gol"); lista_misiones.Add(m.id, m);
		m = new Mission("marcar_total_3", "score_3_goals", 3, 1, "missions/marcar_3goles"); lista_misiones.Add(m.id, m);
		m = new Mission("ganar_partido", "win_match", 1, 2, "missions/ganar_1partido"); lista_misiones.Add(m.id, m);
		m = new Mission("lottery_caracteristica", "lottery_caracteristica", 1, 1, "missions/lottery_caracteristica"); lista_misiones.Add(m.id, m);
		m = new Mission("jugar_1partidos", "jugar_1partidos", 1, 1, "missions/jugar_1partidos"); lista_misiones.Add(m.id, m);

		//Tutorial 2
		m = new Mission("recibir_gol_2", "receive_2_goals", 2, 1, "missions/recibir_2goles"); lista_misiones.Add(m.id, m);
		m = new Mission("amarilla", "yellow_card", 1, 1, "missions/recibir_amarilla"); lista_misiones.Add(m.id, m);
		m = new Mission("lesionado", "injuried_player", 1, 2, "missions/jugador_lesionado"); lista_misiones.Add(m.id, m);
		m = new Mission("cambiar_tactica", "change_tactic", 1, 1, "missions/cambiar_tactica"); lista_misiones.Add(m.id, m);
		
		//Tutorial 3
		m = new Mission("competition_1", "competition_1", 1, 1, "missions/competition_1"); lista_misiones.Add(m.id, m);
		m = new Mission("jugar_partido_2", "play_2_matches", 2, 2, "missions/jugar_2partidos"); lista_misiones.Add(m.id, m);
		m = new Mission("end_match_count", "end_match_count", 1, 2, "missions/end_match_count"); lista_misiones.Add(m.id, m);
		m = new Mission("marcar_total_6", "score_6_goals", 6, 2, "missions/marcar_6goles"); lista_misiones.Add(m.id, m);
		
		//Tutorial 4
		m = new Mission("buy_player", "buy_player", 1, 2, "missions/fichar_delantero"); lista_misiones.Add(m.id, m);
		m = new Mission("sancion", "sanction", 1, 1, "missions/recibir_sancion"); lista_misiones.Add(m.id, m);
		m = new Mission("ganar_partido_3", "win 3 matches", 3, 2, "missions/ganar_3partidos"); lista_misiones.Add(m.id, m);
		
		//Jugadas eficientes 1
		m = new Mission("jugar_facil", "play an easy match", 1, 1, "missions/jugar_facil"); lista_misiones.Add(m.id, m);
		m = new Mission("pases_15", "perform at least 15 passes in a match", 1, 1, "missions/hacer_15pases"); lista_misiones.Add(m.id, m);
		// With quota 2, either two addPoints(1) calls or one setPoints(2) completes this entry.
		// Which applies depends on the reset flag the caller passes to addMission.
		m = new Mission("marcar_goles_2", "score 2 goals in a match", 2, 2, "missions/marcar_2goles"); lista_misiones.Add(m.id, m);
		m = new Mission("hacer_faltas_3", "do 3 faults in total", 3, 1, "missions/hacer_3faltas"); lista_misiones.Add(m.id, m);
		m = new Mission("jugar_minutos_3", "play a 3 minute match", 1, 1, "missions/jugar_3minutos"); lista_misiones.Add(m.id, m);
		
		//Tutorial 5
		m = new Mission("jugar_partido_5", "play 5 matches", 5, 3, "missions/jugar_5partidos"); lista_misiones.Add(m.id, m);
		m = new Mission("chutar_10", "perform at least 10 shots in a match", 1, 1, "missions/chutar_10veces"); lista_misiones.Add(m.id, m);
		m = new Mission("lead_league", "lead_league", 1, 2, "missions/lead_league"); lista_misiones.Add(m.id, m);

		//Tutorial 6
		m = new Mission("carrera_5", "carreer_5", 1, 3, "missions/modo_carrera5"); lista_misiones.Add(m.id, m);
		m = new Mission("roja", "receive a red card", 1, 2, "missions/recibir_roja"); lista_misiones.Add(m.id, m);
		m = new Mission("upgrade_player", "upgrade_player", 1, 3, "missions/upgrade_player"); lista_misiones.Add(m.id, m);

		//Jugadas eficientes 2
		m = new Mission("marcar_goles_3", "score 3 goals in a match", 3, 3, "missions/marcar_3goles"); lista_misiones.Add(m.id, m);
		m = new Mission("ganar_partido_5", "win 5 matches", 5, 3, "missions/ganar_5partidos"); lista_misiones.Add(m.id, m);

		//Tutorial 7
		m = new Mission("competition_2", "competition_2", 1, 2, "missions/competition_2"); lista_misiones.Add(m.id, m);

		m = new Mission("recibir_goles_0", "receive 0 goals in a match", 1, 2, "missions/recibir_0goles"); lista_misiones.Add(m.id, m);
		m = new Mission("jugar_medio", "play a medium level match", 1, 2, "missions/jugar_medio"); lista_misiones.Add(m.id, m);
		m = new Mission("chutar_15", "perform at least 15 shots in a match", 1, 2, "missions/chutar_15veces"); lista_misiones.Add(m.id, m);
		m = new Mission("win_penalty", "win_penalty", 1, 3, "missions/win_penalty"); lista_misiones.Add(m.id, m);

		//Jugadas eficientes 3
		m = new Mission("hacer_faltas_10", "do 10 faults in total", 10, 2, "missions/hacer_10faltas"); lista_misiones.Add(m.id, m);
		m = new Mission("brive_sanction", "brive_sanction", 1, 3, "missions/brive_sanction"); lista_misiones.Add(m.id, m);
		m = new Mission("pases_30", "perform at least 30 passes in a match", 1, 2, "missions/hacer_30pases"); lista_misiones.Add(m.id, m);

		//Tutorial 8
		m = new Mission("lottery_upgrade", "lottery_upgrade", 1, 3, "missions/lottery_upgrade"); lista_misiones.Add(m.id, m);
		m = new Mission("ganar_partido_10", "win 10 matches", 10, 3, "missions/ganar_10partidos"); lista_misiones.Add(m.id, m);
		m = new Mission("perder_partido_3", "lose 3 matches", 3, 2, "missions/perder_3partidos"); lista_misiones.Add(m.id, m);

		//Jugadas eficientes 4
		m = new Mission("jugar_minutos_5", "play a 5 minute match", 1, 2, "missions/jugar_5minutos"); lista_misiones.Add(m.id, m);
		m = new Mission("lose_penalty", "lose_penalty", 1, 2, "missions/lose_penalty"); lista_misiones.Add(m.id, m);
		m = new Mission("partido_penaltis", "reach penalties in a match", 1, 2, "missions/partido_penaltys"); lista_misiones.Add(m.id, m);
		
		//Tutorial 9
		m = new Mission("marcar_total_10", "score 10 goals playing matches", 10, 3, "missions/marcar_10goles"); lista_misiones.Add(m.id, m);
		m = new Mission("chutar_20", "perform at least 20 shots in a match", 1, 3, "missions/chutar_20veces"); lista_misiones.Add(m.id, m);
		m = new Mission("competition_3", "competition_3", 1, 3, "missions/competition_3"); lista_misiones.Add(m.id, m);

		//Jugadas eficientes 5
		m = new Mission("recibir_gol_3", "receive 3 goals in a match", 3, 2, "missions/recibir_3goles"); lista_misiones.Add(m.id, m);
		m = new Mission("jugar_dificil", "play a hard match", 1, 3, "missions/jugar_dificil"); lista_misiones.Add(m.id, m);
		
		//Tutorial 10
		m = new Mission("carrera_10", "carreer_10", 1, 5, "missions/modo_carrera10"); lista_misiones.Add(m.id, m);
		m = new Mission("jugar_partido_10", "play 10 matches", 10, 3, "missions/jugar_10partidos"); lista_misiones.Add(m.id, m);
		m = new Mission("ganar_liga", "win a competition", 1, 5, "missions/ganar_competicion"); lista_misiones.Add(m.id, m);
		
		//Jugadas eficientes 6
		m = new Mission("pases_50", "perform at least 50 passes in a match", 1, 3, "missions/hacer_50pases"); lista_misiones.Add(m.id, m);
		m = new Mission("marcar_goles_5", "marcar_goles_5", 5, 5, "missions/marcar_goles_5"); lista_misiones.Add(m.id, m);
		m = new Mission("marcar_total_25", "score 25 goals in total", 25, 3, "missions/marcar_25goles"); lista_misiones.Add(m.id, m);
		
		//Tutorial 11
		m = new Mission("heal_player", "heal_player", 1, 2, "missions/heal_player"); lista_misiones.Add(m.id, m);
		m = new Mission("jugar_minutos_15", "play a 15 minute match", 1, 3, "missions/jugar_15minutos"); lista_misiones.Add(m.id, m);
		m = new Mission("ganar_champions", "win a continental cup", 1, 5, "missions/ganar_competicion"); lista_misiones.Add(m.id, m);
		
		 //DETERMINANDO MISIONES ACTUALES
		misiones_actuales = new Mission[3];
		string mis1 = string.Empty;
		string mis2 = string.Empty;
		string mis3 = string.Empty;
		// Saved ids are looked up in the fresh catalog. An empty id (written for an empty slot) or
		// an id no longer in the catalog leaves that slot null for fillActualMissions. A restored
		// mission is kept even if it is already complete.
		string str = PlayerPrefs.GetString("mission_list_actual", string.Empty);
		if (str != string.Empty) {
			Dictionary<string, System.Object> dic = (Dictionary<string, System.Object>)JsonParser.JsonDecode(str);
			if (dic["m1"] != null) mis1 = dic["m1"].ToString();
			if (dic["m2"] != null) mis2 = dic["m2"].ToString();
			if (dic["m3"] != null) mis3 = dic["m3"].ToString();
			if (lista_misiones.ContainsKey(mis1)) misiones_actuales[0] = lista_misiones[mis1];
			if (lista_misiones.ContainsKey(mis2)) misiones_actuales[1] = lista_misiones[mis2];
			if (lista_misiones.ContainsKey(mis3)) misiones_actuales[2] = lista_misiones[mis3];
		}
		// Refills empty slots, then persists the resulting ids.
		fillActualMissions();
		// Cleared here; the zero-point addMission calls at the end of this method queue completed
		// slots again.
		misiones_cumplidas = new List<int>();
		saveActualMissions();
		
		//DETERMINANDO RANKINGS
		lista_ranks = new Dictionary<int, MissionRank>();
		// Rank ids run from 0 to 15 without gaps and match their dictionary keys.
		// cleanMissionCompleted relies on this when it looks up id + 1, and loadActualRank when it
		// looks up a saved id.
		MissionRank rank = null;
		
		// Reading the table: at rank 0, three stars move the player to rank 1 and set gold_award
		// to 100. The last rank, id 15, needs 20 stars.
		rank = new MissionRank(0, "benjamin", 3, 100);       lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(1, "alevin", 3, 150);         lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(2, "cadete_b", 4, 200);       lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(3, "cadete_a", 4, 250);       lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(4, "juvenil_b", 4, 300);      lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(5, "juvenil_a", 5, 350);      lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(6, "filial", 6, 500);         lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(7, "primer_equipo", 7, 600);  lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(8, "convocado", 8, 700);      lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(9, "titular", 8, 800);        lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(10, "seleccion_nacional", 10, 900);    lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(11, "pichichi", 11, 1000);    lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(12, "bota_oro", 12, 1200);    lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(13, "balon_oro", 14, 1300);   lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(14, "rey_futbol", 15, 1500);  lista_ranks.Add(rank.id, rank);
		rank = new MissionRank(15, "astro_futbol", 20, 2000);lista_ranks.Add(rank.id, rank);

		// Must come after the rank table is built, since it indexes lista_ranks.
		loadActualRank();

		//SI CARGO EL JSON Y ALGUNA MISION YA SE COMPLETÓ
		if (misiones_actuales[0] != null) Missions.addMission(misiones_actuales[0].id, 0);
		if (misiones_actuales[1] != null) Missions.addMission(misiones_actuales[1].id, 0);
		if (misiones_actuales[2] != null) Missions.addMission(misiones_actuales[2].id, 0);
	}

	/// <summary>
	/// Fills slots in order 0, 1, 2. Each nextFreeMission call sees the slots filled before it, so
	/// no mission lands in two slots.
	/// </summary>
	public static void fillActualMissions() {
		if (misiones_actuales[0] == null) misiones_actuales[0] = nextFreeMission();
		if (misiones_actuales[1] == null) misiones_actuales[1] = nextFreeMission();
		if (misiones_actuales[2] == null) misiones_actuales[2] = nextFreeMission();		
	}
	
	/// <summary>
	/// Returns the first catalog mission that is incomplete and not in any active slot. Returns
	/// null when none is left, which leaves the slot empty.
	/// </summary>
	public static Mission nextFreeMission() {
		foreach (Mission m in lista_misiones.Values) {
			if (m.isComplete()) continue;
			if (misiones_actuales[0] != null && (misiones_actuales[0].id == m.id || m.isComplete())) continue;
			if (misiones_actuales[1] != null && (misiones_actuales[1].id == m.id || m.isComplete())) continue;
			if (misiones_actuales[2] != null && (misiones_actuales[2].id == m.id || m.isComplete())) continue;
			return m;
		}
		return null;
	}

	/// <summary>
	/// Empty slots are stored as empty strings, which initMisiones treats as not found.
	/// </summary>
	public static void saveActualMissions() {
		string mis1 = string.Empty;
		string mis2 = string.Empty;
		string mis3 = string.Empty;
		if (misiones_actuales[0] != null) mis1 = misiones_actuales[0].id;
		if (misiones_actuales[1] != null) mis2 = misiones_actuales[1].id;
		if (misiones_actuales[2] != null) mis3 = misiones_actuales[2].id;
		string str  = "{\"m1\":\""+ mis1 +"\",\"m2\":\""+ mis2 +"\",\"m3\":\""+ mis3 +"\"}";
		PlayerPrefs.SetString("mission_list_actual", str);
	}

	/// <summary>
	/// Deletes only persisted data. In-memory slots, rank and progress stay as they are until
	/// initMisiones rebuilds them. Per-mission keys are found through lista_misiones, so it must
	/// already be populated for those keys to be removed.
	/// </summary>
	public static void cleanMissions() {
		PlayerPrefs.DeleteKey("mission_list_actual");
		PlayerPrefs.DeleteKey("rank_actual");
		foreach (string k in lista_misiones.Keys) PlayerPrefs.DeleteKey("mission_"+k);
	}

	/// <summary>
	/// Must be set by loadActualRank before cleanMissionCompleted or saveActualRank runs, since
	/// both read its fields directly.
	/// </summary>
	public static MissionRank actual_rank = null;
	/// <summary>
	/// Stars gathered at the current rank; any surplus carries over after a rank-up.
	/// </summary>
	public static int actual_stars = 0;
	public static Dictionary<int, MissionRank> lista_ranks = new Dictionary<int, MissionRank>();
	/// <summary>
	/// Gold earned by the latest cleanMissionCompleted call; zero when that call caused no rank-up.
	/// </summary>
	public static int gold_award = 0;
	/// <summary>
	/// Set once a star threshold is crossed while at the last rank.
	/// </summary>
	public static bool missions_complete = false;

	/// <summary>
	/// Needs at least one queued slot index and a loaded rank. Takes the first queued slot, adds
	/// its mission's stars, and promotes at most one rank per call while carrying the surplus.
	/// Example: at rank 0 (3 stars needed) with 2 stars, a 2-star mission gives 4, so actual_stars
	/// becomes 1, gold_award 100, and the rank becomes 1. The slot is then emptied, refilled and
	/// saved. Returns the slot index it handled.
	/// </summary>
	public static int cleanMissionCompleted() {
		gold_award = 0;
		int mis = misiones_cumplidas[0];
		misiones_actuales[mis].save();
		actual_stars += misiones_actuales[mis].stars;
		if (actual_stars >= actual_rank.stars) {
			actual_stars = Mathf.Max(0, actual_stars - actual_rank.stars);
			gold_award = actual_rank.golds;
			// At the last rank (id 15, with 16 ranks) the rank does not change. The surplus and
			// gold_award are still applied on each crossing.
			if (actual_rank.id + 1 >= lista_ranks.Count) {
				print("all_missions_complete!!!");
				missions_complete = true;
			}
			else {
				actual_rank = lista_ranks[actual_rank.id + 1];
			}
		}
		misiones_actuales[mis] = null;
		fillActualMissions();
		saveActualMissions();
		saveActualRank();
		return mis;
	}

	/// <summary>
	/// Values are stored as quoted strings. missions_complete becomes True or False, which
	/// loadActualRank compares against.
	/// </summary>
	public static void saveActualRank() {
		string str = "{\"actual_rank\":\""+ actual_rank.id +"\",\"actual_stars\":\""+ actual_stars +"\",\"complete\":\""+ missions_complete +"\"}";
		PlayerPrefs.SetString("rank_actual", str);
	}
	
	/// <summary>
	/// Needs lista_ranks built first and a saved rank id from 0 to 15; otherwise the lookup throws.
	/// With no save, starts at rank 0 with 0 stars. The completion flag is restored only when the
	/// saved rank is the last one.
	/// </summary>
	public static void loadActualRank() {
		string str = PlayerPrefs.GetString("rank_actual", string.Empty);
		if (str != string.Empty) {
			Dictionary<string, System.Object> dic = (Dictionary<string, System.Object>)JsonParser.JsonDecode(str);
			if (dic["actual_stars"] != null) actual_stars = int.Parse(dic["actual_stars"].ToString());
			int rank = 0;
			if (dic["actual_rank"] != null) rank = int.Parse(dic["actual_rank"].ToString());
			actual_rank = lista_ranks[rank];
			if (actual_rank.id + 1 >= lista_ranks.Count && dic.ContainsKey("complete") && dic["complete"].ToString() == "True") {
				missions_complete = true;
			}
		}
		else {
			actual_stars = 0;
			actual_rank = lista_ranks[0];
		}
	}
}

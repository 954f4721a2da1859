/*
 * Holds writable static integer amounts that any code can reach without an instance. The class
 * only declares and initialises them, so every read or change of these values happens in callers.
 */
using UnityEngine;

public class Coins {
	public static int skip_mission_base = 100;
	public static int compra_sancion = 450;
	public static int compra_lesion = 450;
	public static int upgrade_player_base = 1250;
	public static int upgrade_player_variable = 625;
	public static int loteria = 150;
	public static int skip_career_level = 600;
	public static int compra_minutos_partido = 200;
	public static int compra_powercard_small = 200;
	public static int compra_powercard_big = 375;
	public static int award_rate_game = 100;
	public static int award_like_facebook = 100;
	public static int award_follow_twitter = 100;
}

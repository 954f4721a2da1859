/// <summary>
/// Static settings for the current career level. When a match ends, GlobalData reads the success
/// condition, the career player's id, whether a shootout win counts and goals_offset_1.
/// </summary>
public class CareerConfig
{
	public static int part = 2;
	public static int minutePart = 45;
	public static int eventType = 0;
	public static int teamDidEvent = 0;
	public static int xPosStrikerCoordinates = 0;
	public static int zPosStrikerCoordinates = 0;
	public static int goals_offset_1 = 0;
	public static int goals_offset_2 = 0;
	public static int[] redcarded_players = new int[0];
	public static CareerSuccessConditions career_success_condition = CareerSuccessConditions.Win;
	public static int career_id_player = 0;
	public static bool career_penalty_shootout = false;
}

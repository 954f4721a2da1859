/// <summary>
/// Tracks beginner tutorial progress as one static step number that only moves forward, one step at
/// a time, and gives the localized text for a step while it is the current one.
/// </summary>
public class TutorialBeginner {
	public const int TUTORIAL_WELCOME 			= 0;
	public const int TUTORIAL_CONOCER_JUGADORES = 1;
	public const int TUTORIAL_ENTRENA_HABILIDADES = 2;
	public const int TUTORIAL_TERMINAR_ENTRENO = 3;
	public const int TUTORIAL_MEJORAR_POWERUPS = 4;
	public const int TUTORIAL_POWERUP_BOTAS = 5;
	public const int TUTORIAL_MISIONES = 6;
	public const int TUTORIAL_MISIONES_COMPLETAS = 7;
	public const int TUTORIAL_PRIMER_PARTIDO = 8;
	public const int TUTORIAL_ALINEACION = 9;
	public const int TUTORIAL_TITULAR_CANSADO = 10;
	public const int TUTORIAL_LESIONADOS = 11;
	public const int TUTORIAL_INSTALACIONES = 12;
	public const int TUTORIAL_VESTUARIOS = 13;
	public const int TUTORIAL_MEJORAR_INSTALACIONES = 14;
	public const int TUTORIAL_MERCADO = 15;
	public const int TUTORIAL_ESTRELLAS = 16;
	public const int TUTORIAL_BUSCAR_JUGADOR = 17;
	public const int TUTORIAL_SUERTE = 18;
	public const int TUTORIAL_END = 19;
	
	public static int current_tutorial = TUTORIAL_WELCOME;
	
	public static void checkTutorialState(){
		// Marks the whole tutorial as finished, so getStringTutorial returns null for every step
		// unless called with always set.
		current_tutorial = TUTORIAL_END;
	}
	
	public static void successTutorialState(int state_success){
		// Only the step being shown can advance the tutorial; e.g. finishing step 0 while current
		// is 0 moves it to 1 and stores 1 under CurrentTutorialState, and repeats are ignored.
		if(state_success == current_tutorial){
			current_tutorial++;
			
			UnityEngine.PlayerPrefs.SetInt("CurrentTutorialState", current_tutorial);
		}
	}

	public static string getStringTutorial(string team, int state){
		return getStringTutorial(team,state,false);
	}
	public static string getStringTutorial(string team, int state, bool always){
		if((always) || (state == current_tutorial))
			return LocaleManager.getLiteral("tutorial_ingame_" + (state+1), "name",GlobalData.career_player_name, "team", team);

		return null;
	}
}

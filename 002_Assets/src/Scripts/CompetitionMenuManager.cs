/*
 * Drives the competition hub screen. On start it reads the saved game from the database to choose
 * where the standings button leads, loads the next unplayed fixture and the user's next match, and
 * builds the side menu. If the user is doing too well on an easier level, it also prepares a popup
 * offering a harder difficulty. The menu buttons only write GlobalData.competition_state. Each
 * frame CustomUpdate compares that state with the last one it saw and swaps the active child panel
 * through changeStateObject. CustomPostGUI handles the next button, which either advances the date
 * through playNextRound, jumps to the season end, or fills GlobalData with the teams, tactics and
 * first-leg goals before opening the match preview.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class CompetitionMenuManager : DefaultGUI {
	
	/// <summary>
	/// Panels toggled by changeStateObject, one per CompetitionState; competition_menu serves both
	/// Menu and ReloadMenu.
	/// </summary>
	public GameObject competition_menu;
	public GameObject standings;
	public GameObject groupboard;
	public GameObject finals;
	public GameObject calendar;
	public GameObject market;
	public GameObject rankings;
	/// <summary>
	/// Set on every changeStateObject call; after a switch it holds the newly shown panel, which
	/// balonesCallback forwards to.
	/// </summary>
	public GameObject selected_object;
	/// <summary>
	/// Where the standings button leads; chosen in CustomStart from the last played match or from
	/// the leagues the saved game has.
	/// </summary>
	public CompetitionState default_standings_state = CompetitionState.Standings;
	public Team teamdb;
	/// <summary>
	/// Competition of the user's next match, or of the saved game itself when none remains; a fase
	/// of 100 greys out the menu icons.
	/// </summary>
	public Competition competition_type;
	/// <summary>
	/// User's next unplayed match with both teams loaded; null once the user has none left.
	/// </summary>
	public Match next_match;
	/// <summary>
	/// Earliest unplayed match of any team in the saved game; its date is what playNextRound
	/// advances to.
	/// </summary>
	public Match next_data;
	public bool campeon;
	
	public GUIObject menu_bg;
	public GUIObject menu_home;
	public GUIObject menu_standings;
	public GUIObject menu_calendar;
    public GUIObject menu_market;
	/// <summary>
	/// Each icon has a second texture loaded in CustomStart; setTexture(1) is used for the selected
	/// section and setTexture(2) for the others.
	/// </summary>
	public GUIObject icon_home;
	public GUIObject icon_standings;
	public GUIObject icon_calendar;
    public GUIObject icon_market;
	/// <summary>
	/// Highlight bar that changeStateObject moves to the y of the current section's button.
	/// </summary>
	public GUIObject menu_selected;
	
	public GUILabel label_home;
	public GUILabel label_standings;
	public GUILabel label_calendar;
	public GUILabel label_market;
	
    /// <summary>
    /// Static but recreated in every CustomStart; while it is visible, the menu and next buttons
    /// are disabled.
    /// </summary>
    [NonSerialized]
    public static GUIPopupIAP popupBuyStarPlayer;
    
	/// <summary>
	/// Only built when the too-good condition holds in CustomStart; staying null keeps
	/// CustomPostGUI from drawing it.
	/// </summary>
	GUIPopUp toogoodPopUp = null;
	/// <summary>
	/// When true, the difficulty popup is offered below difficulty 2 regardless of
	/// GlobalData.bTooGood.
	/// </summary>
	bool toGoodDebug = false;
	/// <summary>
	/// False until the first CustomUpdate has hidden every panel and shown the current one.
	/// </summary>
	bool started;
	/// <summary>
	/// State whose panel is currently shown, compared with GlobalData.competition_state every
	/// frame.
	/// </summary>
	CompetitionState last_state = CompetitionState.Menu;
	/// <summary>
	/// Makes the next button go to season_end once the user has no match left.
	/// </summary>
	bool finished;
	
    public override void CustomStart() {

        // && binds tighter than ||, so the popup is prepared at difficulty 0 or 1 when either
        // bTooGood or the debug flag is set; at difficulty 2 there is no higher level, so the flag
        // is just cleared.
        if(GlobalData.currentcompetition.dificulty < 2 && GlobalData.bTooGood || toGoodDebug && GlobalData.currentcompetition.dificulty < 2)        
        {

            string dificultad_actual = null;
            if (GlobalData.currentcompetition.dificulty == 0) dificultad_actual = LocaleManager.getLiteral("easy");
            else if (GlobalData.currentcompetition.dificulty == 1) dificultad_actual = LocaleManager.getLiteral("medium");
            else if (GlobalData.currentcompetition.dificulty == 2) dificultad_actual = LocaleManager.getLiteral("hard");
            // Strips a leading "1. ", "2. " or "3. " from the localized level name.
            dificultad_actual = dificultad_actual.Replace("1. ", string.Empty).Replace("2. ", string.Empty).Replace("3. ", string.Empty);

            // Name of the next level up: difficulty 0 gives "medium", difficulty 1 gives "hard".
            string nueva_dificultad = null;
            if(GlobalData.currentcompetition.dificulty +1 ==0)  nueva_dificultad = LocaleManager.getLiteral("easy");
            else if (GlobalData.currentcompetition.dificulty+1 == 1) nueva_dificultad = LocaleManager.getLiteral("medium");
            else if (GlobalData.currentcompetition.dificulty+1 == 2) nueva_dificultad = LocaleManager.getLiteral("hard");
            nueva_dificultad = nueva_dificultad.Replace("1. ", string.Empty).Replace("2. ", string.Empty).Replace("3. ", string.Empty);

            // Pressing OK raises the difficulty in CustomPostGUI; the message reads toogoodtext,
            // current level, aLiteral, new level, "?".
            toogoodPopUp = new GUIPopUp(LocaleManager.getLiteral("Alert"),
                LocaleManager.getLiteral("toogoodtext")+dificultad_actual+LocaleManager.getLiteral("aLiteral")+nueva_dificultad+"?",
                LocaleManager.getLiteral("OK"), LocaleManager.getLiteral("cancel"));
        }
        else if (GlobalData.currentcompetition.dificulty == 2 && GlobalData.bTooGood) GlobalData.bTooGood = false;


		MyUnitySingleton.setBGMusic();
		GlobalData.state = GameState.Competition;
        GlobalData.setControl(GlobalData.currentcompetition.control);

        // The user team's most recent played match up to the current date decides the standings
        // view: a competition of type 1 opens the group board, anything else opens the league
        // table.
        DataTable matches = database.ExecuteQuery("select * from matches where id_saved_game="+GlobalData.currentcompetition.id+" and data<="+GlobalData.currentcompetition.data+" and played=1 and (id_team_1="+GlobalData.currentcompetition.user_team+" or id_team_2="+GlobalData.currentcompetition.user_team+") order by data desc limit 1;");
        if(matches.Rows.Count > 0) {
            Match preMatch = Match.loadMatch(matches.Rows[0]);
            int pre_competition_type = GlobalData.currentcompetition.getCompetitionType(preMatch.id_competition);
			if(pre_competition_type == 1)
				default_standings_state = CompetitionState.GroupBoard;
			else
            	default_standings_state = CompetitionState.Standings;
		}
		else if(GlobalData.currentcompetition.hasNationalLeague())
		{
			default_standings_state = CompetitionState.Standings;
		}
		else if(GlobalData.currentcompetition.hasInternationalLeague())
		{
			default_standings_state = CompetitionState.GroupBoard;
		}
		else
			default_standings_state = CompetitionState.Menu;
		
		// Once the international league's fase is above 1, the group stage is over and the finals
		// view replaces the group board.
		if(default_standings_state == CompetitionState.GroupBoard)
		{
			SavedGameCompetitions comp = GlobalData.currentcompetition.getInternationalLeague();
			if(comp.fase > 1)
				default_standings_state = CompetitionState.FinalsGames;
			
		}
        
		// Buttons stack downward, each starting at the previous one's yMax. Rect values are scaled
		// pixels, so they are divided by yp before being passed back as positions.
		menu_home = new GUIObject("newGUI/boton_menu_bn", TextAnchor.MiddleLeft, 0, headerBar1.rect.yMax / yp, null);
        menu_standings = new GUIObject("newGUI/boton_menu_bn", TextAnchor.MiddleLeft, 0, menu_home.rect.yMax / yp, null);
        menu_calendar = new GUIObject("newGUI/boton_menu_bn", TextAnchor.MiddleLeft, 0, menu_standings.rect.yMax / yp, null);
        menu_market = new GUIObject("newGUI/boton_menu_bn", TextAnchor.MiddleLeft, 0, menu_calendar.rect.yMax / yp, null);
        // Each icon sits 61 units in from the left and 8 below the top of its button.
        icon_home = new GUIObject("newGUI/icons/icon_home", TextAnchor.MiddleLeft, 61, menu_home.rect.yMin / yp+8);
        icon_standings = new GUIObject("newGUI/icons/icon_resultados", TextAnchor.MiddleLeft, 61, menu_standings.rect.yMin / yp+8);
        icon_calendar = new GUIObject("newGUI/icons/icon_calendario", TextAnchor.MiddleLeft, 61, menu_calendar.rect.yMin / yp+8);
        icon_market = new GUIObject("newGUI/icons/icon_mercado", TextAnchor.MiddleLeft, 61, menu_market.rect.yMin / yp+8);
        icon_home.loadTexture2("newGUI/icons/icon_home02");
        icon_standings.loadTexture2("newGUI/icons/icon_resultados02b");
        icon_calendar.loadTexture2("newGUI/icons/icon_calendario02b");
        icon_market.loadTexture2("newGUI/icons/icon_mercado02b");

        // Background strip runs from the top of the screen down to the footer.
        menu_bg = new GUIObject("newGUI/boton_menu_bn", TextAnchor.MiddleLeft, 0, 0, null);
        menu_bg.rect.height = Screen.height - footerBar.rect.height;
        menu_selected = new GUIObject("newGUI/boton_menu_color", TextAnchor.MiddleLeft, 0, headerBar1.rect.yMax / yp, null);
        
		// Each label fills the bottom 40% of its button: y is the button top plus 0.6 × height,
		// and the height is 0.4 × the button's height.
		label_home = new GUILabel(TextAnchor.MiddleLeft, LocaleManager.getLiteral("DASHBOARD"), "centeredlabel", menu_home.rect.x / xp, menu_home.rect.y / yp + menu_home.rect.height*0.6f/yp, menu_home.rect.width / xp, menu_home.rect.height*0.4f / yp);
        label_standings = new GUILabel(TextAnchor.MiddleLeft, LocaleManager.getLiteral("STANDINGS"), "centeredlabel", menu_standings.rect.x / xp, menu_standings.rect.y / yp + menu_standings.rect.height*0.6f / yp, menu_standings.rect.width / xp, menu_standings.rect.height*0.4f / yp);
        label_calendar = new GUILabel(TextAnchor.MiddleLeft, LocaleManager.getLiteral("CALENDAR"), "centeredlabel", menu_calendar.rect.x / xp, menu_calendar.rect.y / yp + menu_calendar.rect.height*0.6f / yp, menu_calendar.rect.width / xp, menu_calendar.rect.height*0.4f / yp);
        label_market = new GUILabel(TextAnchor.MiddleLeft, LocaleManager.getLiteral("MARKET"), "centeredlabel", menu_market.rect.x / xp, menu_market.rect.y / yp + menu_market.rect.height*0.6f / yp, menu_market.rect.width / xp, menu_market.rect.height*0.4f / yp);
		
        teamdb = Team.loadTeam(database, GlobalData.currentcompetition.user_team);
        
		next_data = null;
        // Any team's next unplayed match from today onward; no filter on the user team.
        matches = database.ExecuteQuery("select * from matches where id_saved_game="+GlobalData.currentcompetition.id+" and data>="+GlobalData.currentcompetition.data+" and played=0 order by data asc limit 1;");
        if(matches.Rows.Count > 0) next_data = Match.loadMatch(matches.Rows[0]);
        
        // The user's own next match. Both teams are loaded because the match preview reads them
        // through GlobalData.
        matches = database.ExecuteQuery("select * from matches where id_saved_game="+GlobalData.currentcompetition.id+" and data>="+GlobalData.currentcompetition.data+" and played=0 and (id_team_1="+GlobalData.currentcompetition.user_team+" or id_team_2="+GlobalData.currentcompetition.user_team+") order by data asc limit 1;");
        if(matches.Rows.Count > 0) {
			next_match = Match.loadMatch(matches.Rows[0]);
			next_match.team1 = Team.loadTeam(database, next_match.id_team_1);
            next_match.team2 = Team.loadTeam(database, next_match.id_team_2);
			competition_type = Competition.getByPK(database, next_match.id_competition, GlobalData.currentcompetition.id);
        }
		else

			competition_type = Competition.getByPK(database, GlobalData.currentcompetition.id_competition, GlobalData.currentcompetition.id); // Si no hay mas partidos (ultimo de la temporada) esta estaba a null, con lo que reventaba
		
        // Read once here; CustomPostGUI uses it to pick season_end when no match is left.
        if(GlobalData.currentcompetition.hasFinished()) finished = true;
		
		popupBuyStarPlayer = new GUIPopupIAP (this, string.Empty, string.Empty, "0", "coins", "inapp/limit_increase");
		
        gui_depth = 10f;
        hasTitle = true;
       	title = teamdb.ShortenName();
        hasFooter = true;
        has_bg = false;
        // Runs in the background; the result only lands in PlayerPrefs.
        StartCoroutine(fetchRecords());
		
		// The five *_activat flags are reset to 0 every time the hub is entered.
		GlobalData.velocitat_activat= 0;
		GlobalData.defensa_activat= 0;
		GlobalData.resistencia_activat= 0;
		GlobalData.tecnica_activat= 0;
		GlobalData.xutar_activat= 0;
		
    }
    
    public override void CustomUpdate() {
        // On the first frame every panel is hidden and every icon reset, so only the panel for the
        // current state ends up active.
        if (!started) {
			if(next_match != null)
				setBallButton();
            competition_menu.SetActive(false);
            standings.SetActive(false);
			groupboard.SetActive(false);
			finals.SetActive(false);
            calendar.SetActive(false);
            rankings.SetActive(false);
            market.SetActive(false);
            icon_home.setTexture(2);
            icon_standings.setTexture(2);
            icon_calendar.setTexture(2);
            icon_market.setTexture(2);
            last_state = GlobalData.competition_state;
            changeStateObject(GlobalData.competition_state, true);
            started = true;
        }
        
        // The old panel is deactivated before the new one is activated, so selected_object ends on
        // the new panel.
        if (last_state != GlobalData.competition_state) {
            changeStateObject(last_state, false);
            changeStateObject(GlobalData.competition_state, true);
            last_state = GlobalData.competition_state;
        }
        
    }

    /// <summary>
    /// Maps a state to its panel, moves the highlight bar and sets the icon texture, then shows or
    /// hides the panel. Standings, GroupBoard and FinalsGames all share the standings button.
    /// Rankings shares the home button, which is why leaving Menu for Rankings leaves the home icon
    /// highlighted. Any state without a case leaves obj null, so nothing is toggled.
    /// </summary>
    void changeStateObject(CompetitionState object_type, bool new_state) {
        GameObject obj = null;
        switch(object_type) {
            case CompetitionState.Menu:
                obj = competition_menu;
                menu_selected.rect.y = menu_home.rect.y;
                if (new_state) icon_home.setTexture(1);
                else if (GlobalData.competition_state != CompetitionState.Rankings) icon_home.setTexture(2);
                break;
            case CompetitionState.Standings:
				obj = standings;
                menu_selected.rect.y = menu_standings.rect.y;
                if (new_state) icon_standings.setTexture(1);
                else icon_standings.setTexture(2);
                break;
			
			case CompetitionState.GroupBoard:
				obj = groupboard;
                menu_selected.rect.y = menu_standings.rect.y;
                if (new_state) icon_standings.setTexture(1);
                else icon_standings.setTexture(2);
                break;
			
			case CompetitionState.FinalsGames:
				obj = finals;
                menu_selected.rect.y = menu_standings.rect.y;
                if (new_state) icon_standings.setTexture(1);
                else icon_standings.setTexture(2);
                break;
			
			case CompetitionState.Calendar:
				obj = calendar;
                menu_selected.rect.y = menu_calendar.rect.y;
                if (new_state) icon_calendar.setTexture(1);
                else icon_calendar.setTexture(2);
                break;
            case CompetitionState.Market:
                obj = market;
                // Market's CustomStart runs on every call, whether the panel is being shown or
                // hidden; Rankings below does the same.
                obj.GetComponent<Market>().CustomStart();
                menu_selected.rect.y = menu_market.rect.y;
                if (new_state) icon_market.setTexture(1);
                else icon_market.setTexture(2);
                break;
            case CompetitionState.Rankings:
				obj = rankings;
                obj.GetComponent<Rankings>().CustomStart();
                menu_selected.rect.y = menu_home.rect.y;
                if (!new_state) icon_home.setTexture(2);
                break;
            case CompetitionState.ReloadMenu:
				obj = competition_menu;
                menu_selected.rect.y = menu_home.rect.y;
                if (new_state) icon_home.setTexture(1);
                else if (GlobalData.competition_state != CompetitionState.Rankings) icon_home.setTexture(2);
                // ReloadMenu reloads the whole scene and resets the shared state to Menu, so the
                // reload is not repeated.
                jumpScene("competition_menu");
                GlobalData.competition_state = CompetitionState.Menu;
                break;

        }
        selected_object = obj;
        // Unity's object truth test; it is false for a null or destroyed panel.
        if (obj) obj.SetActive(new_state);
    }
    
    public override void CustomGUI() {
        // GUI stays disabled until CustomGUI re-enables it after the icons are drawn, so the
        // buttons and icons are inactive while the purchase popup is up.
        if (popupBuyStarPlayer.visible) GUI.enabled = false;
        
        menu_bg.drawFill();
        // Besides going home, this hides the tutorial arrow and marks the TUTORIAL_SUERTE step as
        // done.
        if (menu_home.button()) { 
            tutorial_state.is_tutorial_top = false;
			tutorial_state.draw_flecha = false;
			TutorialBeginner.successTutorialState(TutorialBeginner.TUTORIAL_SUERTE);        
            GlobalData.competition_state = CompetitionState.Menu;
        }
        if (menu_standings.button()) {
			
			
			GlobalData.competition_state = default_standings_state; 
			
		}
        if (menu_calendar.button()) GlobalData.competition_state = CompetitionState.Calendar;
        if (menu_market.button()) GlobalData.competition_state = CompetitionState.Market;
		
		// Only the highlight and icons are drawn disabled; the buttons above were already handled
		// this frame and the labels are drawn after GUI is re-enabled.
		if(competition_type.fase == 100)
			GUI.enabled = false;
        menu_selected.draw();
        icon_home.drawWithState();
        icon_standings.drawWithState();
        icon_calendar.drawWithState();
        icon_market.drawWithState();
        GUI.enabled = true;
        label_home.draw();
        label_standings.draw();
        label_calendar.draw();
        label_market.draw();
    }

	/// <summary>
	/// Waits one frame, then moves the saved game's date to next_data's date, saves it and reloads
	/// its competitions, and finally calls GlobalData.EndMatch. With next_data null, only EndMatch
	/// runs.
	/// </summary>
	public IEnumerator playNextRound() {
        yield return null;
		if(next_data != null) {
	        GlobalData.currentcompetition.data = next_data.data;
			GlobalData.currentcompetition.update(database);
			GlobalData.currentcompetition.loadCompetitions(database);
		}
		
		GlobalData.EndMatch();
    }
    
    public override void CustomPostGUI() {
        if (popupBuyStarPlayer.visible) GUI.enabled = false;
		
        if (botPrev.button()) goBack();

        // Both popup buttons clear the flags, so the popup closes. OK also raises the difficulty
        // by one and stores it in the database, in PlayerPrefs under "DifficultyLevel", and in the
        // active settings.
        if( GlobalData.bTooGood && toogoodPopUp != null  || toGoodDebug && toogoodPopUp != null)
        {
            toogoodPopUp.draw();
            if (toogoodPopUp.buttonNO())
            {
                GlobalData.bTooGood = false;
                toGoodDebug = false;
            }
            else if (toogoodPopUp.buttonOK())
            {
                GlobalData.bTooGood = false;
                toGoodDebug = false;
                GlobalData.currentcompetition.dificulty = GlobalData.currentcompetition.dificulty + 1;
                GlobalData.currentcompetition.save(database);
                PlayerPrefs.SetInt("DifficultyLevel", GlobalData.currentcompetition.dificulty);
                PlayerPrefs.Save();
                GlobalData.setDifficult(GlobalData.currentcompetition.dificulty);
                
            }
        }

        // Other teams play before the user does, so the next button only advances the calendar.
        // For example, with next_data on day 5 and next_match on day 7, playNextRound moves the
        // date to 5.
        if (next_data != null && next_match != null && next_data.data < next_match.data) {
			if (botNext.button()) {
				forceLoading = true;
				StartCoroutine(playNextRound());
			}
		}
		else if (next_match == null) {
			// No user match left: go to season_end if the competition has finished, otherwise keep
			// advancing the date.
			if (botNext.button()) if(finished) jumpScene("season_end"); else {
				forceLoading = true;
				StartCoroutine(playNextRound());
			}
		}
		else {
			if (botNext.button()) {
				TutorialBeginner.successTutorialState(TutorialBeginner.TUTORIAL_PRIMER_PARTIDO);
				// -1 means there is no first leg; it stays that way unless a two-legged tie finds
				// one below.
				GlobalData.goals_1_ida = -1;
				GlobalData.goals_2_ida = -1;
	            Competition comp = Competition.getByPK(database, next_match.id_competition, GlobalData.currentcompetition.id);
	            // For two-legged ties where pasarDeRonda(round + 1) holds, the first-leg score is
	            // read with its goals crossed: goals_2 goes into goals_1_ida.
	            if (comp.esEliminatoriIdaYVuelta() && comp.pasarDeRonda(next_match.round+1)) {
		            Match partidoIdaMatch = next_match.getPartidoDeIda(database);
		            if (partidoIdaMatch != null) {
						GlobalData.goals_1_ida = partidoIdaMatch.goals_2;
						GlobalData.goals_2_ida = partidoIdaMatch.goals_1;
					}
				}
				
	            // GlobalData.team1 is always the user's team. local_team records home (1) or away
	            // (2), and when the user is away, the teams and the first-leg goals are swapped to
	            // keep that order.
	            if (next_match.id_team_1 == GlobalData.currentcompetition.user_team) {
					GlobalData.local_team = 1;
					GlobalData.team1 = next_match.team1;
					GlobalData.team2 = next_match.team2;
				} else {
					GlobalData.local_team = 2;
					GlobalData.team1 = next_match.team2;
					GlobalData.team2 = next_match.team1;
					int swap_gols = GlobalData.goals_1_ida;
					GlobalData.goals_1_ida = GlobalData.goals_2_ida;
					GlobalData.goals_2_ida = swap_gols;
				}
				
				// The user's tactic comes from the "last_tactic" preference, defaulting to "343";
				// the opponent, always team2 after the swap, uses its own stored tactic.
				string l_tactic = PlayerPrefs.GetString("last_tactic", "343");
				GlobalData.TacticTeam0 = "newTactics/" + l_tactic;
				GlobalData.TacticTeam1 = "newTactics/" + GlobalData.team2.tactic;
                GlobalData.setDifficult(GlobalData.currentcompetition.dificulty);
	            GlobalData.setDuration (GlobalData.currentcompetition.match_time);
				jumpScene("match_preview");
			}
		}
        GUI.enabled = true;
        // Drawn after GUI is re-enabled so the popup itself stays clickable.
        if (popupBuyStarPlayer.draw()) {
        }
    }
    
    /// <summary>
    /// From Menu, back leaves the competition: it clears currentcompetition and returns to the
    /// saved-games scene. From any section, it returns to Menu. ReloadMenu has no case, so back
    /// does nothing there.
    /// </summary>
    public void goBackState(CompetitionState state) {
        switch(state) {
            case CompetitionState.Menu:
                GlobalData.currentcompetition = null;
                
                GlobalData.state = GameState.CompetitionCreation;
                jumpScene("create_competition");
                break;
            case CompetitionState.Standings:
                GlobalData.competition_state = CompetitionState.Menu;
                break;
			case CompetitionState.GroupBoard:
                GlobalData.competition_state = CompetitionState.Menu;
                break;
			case CompetitionState.FinalsGames:
                GlobalData.competition_state = CompetitionState.Menu;
                break;
            case CompetitionState.Calendar:
                GlobalData.competition_state = CompetitionState.Menu;
                break;
            case CompetitionState.Rankings:
                GlobalData.competition_state = CompetitionState.Menu;
                break;
            case CompetitionState.Market:
                GlobalData.competition_state = CompetitionState.Menu;
                break;
  
        }
    }
    
    public override void goBack() { goBackState(GlobalData.competition_state); }
    
    /// <summary>
    /// Requests the rankings for the competition's record_id. On an error nothing is stored;
    /// otherwise the UTF-8 body replaces "records_of_competition" in PlayerPrefs.
    /// </summary>
    public IEnumerator fetchRecords() {
        WWW www = new WWW(GlobalData.records_url + "rankings.php?id=" + GlobalData.currentcompetition.record_id);
		while (!www.isDone) yield return www;
		if (www.error != null) yield break;
		string payload = System.Text.Encoding.UTF8.GetString(www.bytes);
		PlayerPrefs.SetString("records_of_competition", payload);
    }
    
    /// <summary>
    /// Lets the active panel handle the callback before the base class does.
    /// </summary>
    public override void balonesCallback() {
        selected_object.GetComponent<DefaultGUI>().balonesCallback();
        base.balonesCallback();
    }
    
}

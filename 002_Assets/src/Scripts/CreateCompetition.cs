/*
 * Shows the saved-competitions screen with three slots, filled in query order from the saved_games
 * table. A filled slot shows the user's team and competition and can be resumed or deleted. An
 * empty slot starts a new competition whose id is one above the highest saved id. With no saved
 * games at all, the screen jumps straight to competition selection. Deletion goes through a
 * confirmation popup and then reloads this scene so the slots are rebuilt.
 */
using System;
using UnityEngine;

[Serializable]
public class CreateCompetition : DefaultGUI {
    
    /// <summary>
    /// Per-slot layout arrays, each sized maxsaved_comp.
    /// </summary>
    public GUIObject[] bar, but, del;
    public Rect[] tit, desc;
    
    public GUIObject[] guiteams;
    public DataTable saved_games;
    public Team[] teams;
    public SavedCompetition[] competitions;
    public Competition[] competition_type;

    public bool popupDeleteOn = false;    // Delete confirm
    public int idCompetitionDelete = 0;
    public GUIPopUp popDelete;
    
    /// <summary>
    /// Highest saved-game id seen; a new competition takes maxid + 1.
    /// </summary>
    public int maxid = 0;
    /// <summary>
    /// Number of slots shown.
    /// </summary>
    private int maxsaved_comp = 3;
    
    public override void CustomStart() {
        GlobalData.state = GameState.CompetitionCreation;
        GlobalData.competition_state = CompetitionState.Menu;
        saved_games = database.ExecuteQuery("select * from saved_games;");
        // No saves yet: maxid is still 0, so the new competition gets id 1 and starts on date 1.
        if(saved_games.Rows.Count == 0) {
            GlobalData.state = GameState.CompetitionCreation;
            GlobalData.currentcompetition = new SavedCompetition();
            GlobalData.currentcompetition.data = 1;
            GlobalData.currentcompetition.id = maxid + 1;
            jumpScene("select_competition");
            return;
        }
        bar = new GUIObject[maxsaved_comp];
        but = new GUIObject[maxsaved_comp];
        del= new GUIObject[maxsaved_comp];
        tit = new Rect[maxsaved_comp];
        desc = new Rect[maxsaved_comp];

        competitions = new SavedCompetition[maxsaved_comp];
        competition_type = new Competition[maxsaved_comp];
        teams = new Team[maxsaved_comp];
        guiteams = new GUIObject[maxsaved_comp];
        for(int i = 0; i < maxsaved_comp; i++) {
            // Slots are spaced 120 units apart, centred at y = -150, -30 and 90.
            bar[i] = new GUIObject("newGUI/pastilla_cargar_partida", TextAnchor.MiddleCenter, -30, -150+i*120);
            but[i] = new GUIObject("newGUI/boton_next", TextAnchor.MiddleCenter, 240, -150+i*120);
            tit[i] = new Rect(bar[i].rect.xMin + 90 * xp, bar[i].rect.yMin + 5 * yp, 310 * xp, 40 * yp);
            desc[i] = new Rect(bar[i].rect.xMin + 90 * xp, bar[i].rect.yMin + 47 * yp, 410 * xp, 40 * yp);
        }
        // Slots past the row count keep a null competition and are drawn as empty slots.
        for(int i = 0; i < saved_games.Rows.Count; i++) {
            competitions[i] = SavedCompetition.loadCompetition(saved_games.Rows[i]);
			if(competitions[i].id > maxid) maxid = competitions[i].id;
            // Loads the competition and the team for this save by id, using the first row of each
            // query.
            DataTable saved_data = database.ExecuteQuery("select * from competitions where id = " + competitions[i].id_competition + ";");
			competition_type[i] = Competition.loadCompetition(saved_data[0]);
            saved_data = database.ExecuteQuery("select * from teams where id = " + competitions[i].user_team + ";");
			teams[i] = Team.loadTeam(saved_data[0]);
			// The crest is placed 15 units in from the slot's corner and 10 down, then moved 30 up
			// and 30 left.
			guiteams[i] = new GUIObject(teams[i].getEscudoURL(), TextAnchor.MiddleLeft, bar[i].rect.xMin / xp + 15 - 30, bar[i].rect.yMin / yp + 10 - 30);
            del[i] = new GUIObject("newGUI/boton_borrar", TextAnchor.MiddleCenter, 164, -150+i*120);
		}
		
		popDelete = new GUIPopUp(LocaleManager.getLiteral("Delete_saved_competition"),
            LocaleManager.getLiteral("Sure_to_delete_competition"),
            LocaleManager.getLiteral("YES"),
            LocaleManager.getLiteral("NO"));
        title = LocaleManager.getLiteral("Saved_competitions");
        has_bg = true;
        title_anim = true;
        has_home_button = true;
        hasFooter = true;
    }
    
    public override void startAnimUpdate(float size) {
    }
    
    public override void CustomUpdate() {
    }
    
    public override void CustomGUI() {
        if (jumpingScene) return;
        // While the delete popup is open, the slot buttons are disabled.
        if (popupDeleteOn) GUI.enabled = false;
        for(int i = 0; i < maxsaved_comp; i++) {
            bar[i].draw();
            if (competitions[i] != null) {
                GUI.Label(tit[i], teams[i].name, "leftlabelwhite");
                GUI.Label(desc[i], competition_type[i].name, "leftlabelblack");
                guiteams[i].drawShrink(30);
                // Only remembers which slot to delete; the deletion itself waits for confirmation
                // in CustomPostGUI.
                if (del[i].button()) {    // Delete competition
                    popupDeleteOn = true;
                    idCompetitionDelete = i;
				}
				
                // Resuming loads that save's competitions before entering the hub and marks the
                // welcome tutorial step as done.
                if (but[i].buttonShrink(5)) {
					GlobalData.state = GameState.Competition;
					GlobalData.currentcompetition = competitions[i];
					GlobalData.currentcompetition.loadCompetitions(database);
					TutorialBeginner.successTutorialState(TutorialBeginner.TUTORIAL_WELCOME);
					jumpScene("competition_menu");	
				}
			}
            else {
                GUI.Label(tit[i], LocaleManager.getLiteral("Empty_slot"), "leftlabelwhite");
                GUI.Label(desc[i], LocaleManager.getLiteral("Create_new_competition"), "leftlabelblack");
                if (but[i].buttonShrink(5)) {
                    GlobalData.state = GameState.CompetitionCreation;
                    GlobalData.currentcompetition = new SavedCompetition();
                    GlobalData.currentcompetition.data = 1;
                    GlobalData.currentcompetition.id = maxid + 1;
                    jumpScene("select_competition");
				}
            }
        }
    }
    
    public override void CustomPostGUI() {
        if (botPrev.button()) goBack();
        GUI.enabled = true;
        if (popupDeleteOn) {
            popDelete.draw();
            if(popDelete.buttonOK()) {
                // Reloading the scene rebuilds every slot from the database.
                competitions[idCompetitionDelete].delete(database);
                jumpScene("create_competition");
			}
            if(popDelete.buttonNO()) popupDeleteOn = false;
		}
    }
    
    public override void goBack() {
        fireButtonAnim("prev", botPrev.rect);
        jumpScene("main_menu");
        GlobalData.state = GameState.Main;
    }
}

/// <summary>
/// Shows up to three saved-competition slots read from saved_games, each with its team crest, team
/// and competition names, a continue button and a delete button; empty slots offer to create a new
/// competition. With no saves at all it skips the screen and opens competition creation. Deleting
/// goes through a confirmation popup drawn in CustomPostGUI, after which the scene is jumped to
/// again to rebuild the slots. maxid, the highest saved id, gives new competitions the id maxid+1.
/// </summary>
public class testclick : DefaultGUI {
  public DefaultGUI.GUIObject[]  bar;
  public DefaultGUI.GUIObject[]  but;
  public DefaultGUI.GUIObject[]  del;
  public UnityEngine.Rect[]      tit;
  public UnityEngine.Rect[]      desc;
  public DefaultGUI.GUIObject[]  guiteams;

  public DataTable            saved_games;
  public Team[]               teams;
  public SavedCompetition[]   competitions;
  public Competition[]        competition_type;
  public bool                 popupDeleteOn = false;
  public int                  idCompetitionDelete;
  public DefaultGUI.GUIPopUp  popDelete;
  public int                  maxid = 0;

  /// <summary>
  /// Number of slots; every per-slot array is sized to it.
  /// </summary>
  private int                 maxsaved_comp = 3;
  
  public override void CustomStart(){
    GlobalData.state = GameState.CompetitionCreation;
    GlobalData.competition_state = CompetitionState.Menu;
    
    saved_games = database.ExecuteQuery("select * from saved_games;");
    
    // No saves: maxid is still 0 here, so the new competition gets id 1.
    if(saved_games.Rows.Count == 0){
      GlobalData.state = GameState.CompetitionCreation;
      GlobalData.currentcompetition = new SavedCompetition();
      GlobalData.currentcompetition.data = 1;
      GlobalData.currentcompetition.id = maxid+1;
      jumpScene("select_competition");
    }else{
      bar = new DefaultGUI.GUIObject[maxsaved_comp];
      but = new DefaultGUI.GUIObject[maxsaved_comp];
      del = new DefaultGUI.GUIObject[maxsaved_comp];
      tit = new UnityEngine.Rect[maxsaved_comp];
      desc = new UnityEngine.Rect[maxsaved_comp];
      
      competitions = new SavedCompetition[maxsaved_comp];
      competition_type = new Competition[maxsaved_comp];
      teams = new Team[maxsaved_comp];
      guiteams = new DefaultGUI.GUIObject[maxsaved_comp];

      int i;
      for(i = 0; i < maxsaved_comp; i++){
        // Rows are 120 apart, centred at y -150, -30 and 90 for the three slots.
        bar[i] = new DefaultGUI.GUIObject("newGUI/pastilla_cargar_partida", UnityEngine.TextAnchor.MiddleCenter, -30,  -150 + i*120, null);
        but[i] = new DefaultGUI.GUIObject("newGUI/boton_next",              UnityEngine.TextAnchor.MiddleCenter, 240,-150 + i*120, null);
        // Title and description sit inside the bar, offset 90 scaled pixels from its left edge.
        tit[i]   = new UnityEngine.Rect(bar[i].rect.xMin+90*xp, bar[i].rect.yMin+5 *yp, 310*xp, 40*yp);
        desc[i]  = new UnityEngine.Rect(bar[i].rect.xMin+90*xp, bar[i].rect.yMin+47*yp, 410*xp, 40*yp);
      }
      
      for(i = 0; i < saved_games.Rows.Count; i++){
        // Rows fill slots in query order; slots with no row stay null and are drawn as empty.
        competitions[i] = SavedCompetition.loadCompetition(saved_games.Rows[i]);
        if(competitions[i].id > maxid) maxid = competitions[i].id;
        
        DataTable tmp   = database.ExecuteQuery("select * from competitions where id = " + competitions[i].id_competition + ";");
        competition_type[i]   = Competition.loadCompetition(tmp[0]);

        tmp   = database.ExecuteQuery("select * from teams where id = " + competitions[i].user_team + ";");
        teams[i] = Team.loadTeam(tmp[0]);

        // Bar coordinates are divided by xp and yp back into unscaled units before the 15-30 and
        // 10-30 offsets.
        guiteams[i]  = new DefaultGUI.GUIObject(teams[i].getEscudoURL(), UnityEngine.TextAnchor.UpperLeft, (bar[i].rect.xMin/xp)+15-30, (bar[i].rect.yMin/yp)+10-30, null);
        
        // Delete buttons exist only for filled slots, matching CustomGUI, which calls del[i] only
        // when competitions[i] is set.
        del[i] = new DefaultGUI.GUIObject("newGUI/boton_borrar", UnityEngine.TextAnchor.MiddleCenter, 164, -150 + i*120, null);
      }
      
      popDelete = new DefaultGUI.GUIPopUp(LocaleManager.getLiteral("Delete_saved_competition"), LocaleManager.getLiteral("Sure_to_delete_competition"), LocaleManager.getLiteral("YES"), LocaleManager.getLiteral("NO"), false);

      // Used for standard setup
      title = LocaleManager.getLiteral("Saved_competitions");
      has_bg = true;
      title_anim = true;
      has_home_button = true;
      hasFooter = true;
    }
  }
  
  public override void startAnimUpdate (float size) {
  }

  public override void CustomUpdate (){
    
  }
  
  public override void CustomGUI(){
    if (jumpingScene)
        return;
        
    // While the popup is up, slot buttons are disabled; CustomPostGUI re-enables GUI before
    // drawing the popup so its buttons still work.
    if(popupDeleteOn)
      UnityEngine.GUI.enabled = false;
    
    int i;
    for(i = 0; i < maxsaved_comp; i++){
      bar[i].draw();
      if(competitions[i] != null){
        UnityEngine.GUI.Label(tit[i], teams[i].name, "leftlabelwhite");
        UnityEngine.GUI.Label(desc[i], competition_type[i].name, "leftlabelblack");
        guiteams[i].drawShrink(30);
        if(del[i].button()){
          popupDeleteOn = true;
          // Remembers the slot index, not the competition id; the popup deletes competitions at
          // this index.
          idCompetitionDelete = i;
        }
        
        if(but[i].buttonShrink(5)){
          GlobalData.state = GameState.Competition;
          GlobalData.currentcompetition = competitions[i];
          GlobalData.currentcompetition.loadCompetitions(database);
          // Advances the tutorial only if it is still on the welcome step.
          TutorialBeginner.successTutorialState(TutorialBeginner.TUTORIAL_WELCOME);
          jumpScene("competition_menu");
        }
      }else{
        UnityEngine.GUI.Label(tit[i], LocaleManager.getLiteral("Empty_slot"), "leftlabelwhite");
        UnityEngine.GUI.Label(desc[i], LocaleManager.getLiteral("Create_new_competition"), "leftlabelblack");
        if(but[i].buttonShrink(5)){
          GlobalData.state = GameState.CompetitionCreation;
          GlobalData.currentcompetition = new SavedCompetition();
          GlobalData.currentcompetition.data = 1;
          GlobalData.currentcompetition.id = maxid+1;
          jumpScene("select_competition");
        }
      }
    }
  }

  public override void CustomPostGUI(){
    UnityEngine.GUI.enabled = true;
    if(popupDeleteOn){
      popDelete.draw();
      if(popDelete.buttonOK()){
        competitions[idCompetitionDelete].delete(database);
        // Jumping to the testclick scene again rebuilds the slots from the updated saved_games
        // table.
        jumpScene("testclick");
      }
      if(popDelete.buttonNO()) popupDeleteOn = false;
    }
  }

  public override void goBack(){
    fireButtonAnim("prev", botPrev.rect);
    jumpScene("main_menu");
    GlobalData.state = GameState.Main;
  }
}

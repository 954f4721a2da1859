/*
 * Shows the league table for the current saved game and competition as a vertically scrolling list
 * of rows. CustomStart loads the teams and competitions, lays out the scroll area and column
 * headers, and then calls getStandings, which runs the sorted query and builds one set of labels
 * and a crest per row. CustomUpdate turns mouse drags into a scroll offset with decaying momentum.
 * CustomGUI draws the rows inside a scroll view, then the fixed headers and, when both league
 * kinds exist, two buttons that switch the global competition state.
 */
using UnityEngine;
using System;

[Serializable]
public class Standings : DefaultGUI {
	
	/// <summary>
	/// Row pitch in unscaled units: row i sits at height * i and its labels at 5 + height * i, and
	/// the highlight and stripes multiply it by yp.
	/// </summary>
	public float height = 50;
	public Team team;
	
	public Competition league;
	public Competition league_champions;
	
	/// <summary>
	/// Row index of the user's team once getStandings has run, or -1 when no row matches; CustomGUI
	/// places the highlight band at this index, so -1 puts it above the first row, outside the
	/// content.
	/// </summary>
	public int my_team = -1;
	public DefaultGUI.GUIObject [] escudo;
	
	private DefaultGUI.GUIObject boton_league;
	private DefaultGUI.GUIObject boton_champions;
	
	/// <summary>
	/// Competition state that the international button switches to; CustomStart changes it to
	/// FinalsGames once the international league's fase is past 1.
	/// </summary>
	private CompetitionState default_standings_state = CompetitionState.GroupBoard;
	
	private DefaultGUI.GUILabel[] tit_pos;
	private DefaultGUI.GUILabel[] tit_team;
	private DefaultGUI.GUILabel[] tit_points;
	private DefaultGUI.GUILabel[] tit_gp;
	private DefaultGUI.GUILabel[] tit_gw;
	private DefaultGUI.GUILabel[] tit_gd;
	private DefaultGUI.GUILabel[] tit_gl;
	private DefaultGUI.GUILabel[] tit_gs;
	private DefaultGUI.GUILabel[] tit_ga;
	
	private DefaultGUI.GUILabel nameTH;
	private DefaultGUI.GUILabel pointsTH;
	private DefaultGUI.GUILabel gpTH;
	private DefaultGUI.GUILabel gwTH;
	private DefaultGUI.GUILabel gdTH;
	private DefaultGUI.GUILabel glTH;
	private DefaultGUI.GUILabel gsTH;
	private DefaultGUI.GUILabel gaTH;
	
	private DataTable standings;
	
	public Vector2 scrollPositionY = Vector2.zero;
	/// <summary>
	/// Mouse y minus the scroll offset, captured at press, so dragging continues from the current
	/// offset instead of jumping to the pointer.
	/// </summary>
	public float scrollStartY;
	
	bool scrollingY;
		
	/// <summary>
	/// Vertical scroll velocity in pixels per second, kept after release as momentum.
	/// </summary>
	float scroll_speedY = 0;
	
	Rect scrollRectY;
	/// <summary>
	/// Scroll content rectangle; it stays zero-sized until getStandings sets its height from the
	/// row count.
	/// </summary>
	Rect scrollRectY2 = new Rect(0, 0, 0, 0);
	
	/// <summary>
	/// One marker per qualifying place, drawn behind the top rows only.
	/// </summary>
	DefaultGUI.GUIObject [] linia_champions;
	
	public override void  CustomStart (){

		GlobalData.currentcompetition.loadCompetitions(database);

		has_home_button = false;
		has_bg		 = true;
		
		team = Team.loadTeam(database, GlobalData.currentcompetition.user_team);
		team.loadAllPlayers(database, GlobalData.currentcompetition.id);
		
		league = Competition.getByPK (database, GlobalData.currentcompetition.id_competition);
		// The international competition is only loaded when the league names a parent; otherwise
		// league_champions stays null.
		if (league.parent_competition > 0){
			league_champions = Competition.getByPK (database, league.parent_competition);
		}
		
		boton_league = new DefaultGUI.GUIObject (LocaleManager.getLiteral("national"), TextAnchor.UpperLeft, competition_menu_width + 200, headerBar1.rect.yMax / yp + competition_menu_margin / 2, default_skin.GetStyle("buttontactic_select"));
		// The international button is placed to the right of the national one, at the same top, so
		// the national one must be built first.
		boton_champions = new DefaultGUI.GUIObject (LocaleManager.getLiteral("international"), TextAnchor.UpperLeft, boton_league.rect.xMax/ xp + competition_menu_margin, boton_league.rect.yMin / yp, default_skin.GetStyle("buttontactic"));
		
		// Sized by the number of teams that qualify, so only rows with an index below that count
		// get a marker.
		linia_champions = new DefaultGUI.GUIObject[league.number_classified_teams];

		// The scroll area starts below the buttons and ends above the footer, so both buttons must
		// exist first; getStandings and the headers read its width, so it must be set before them.
		scrollRectY = new Rect((competition_menu_width + competition_menu_margin) * xp, boton_champions.rect.yMax + (competition_menu_margin * 2) * yp , Screen.width - (competition_menu_width + (competition_menu_margin*2))*xp, Screen.height - boton_champions.rect.yMax - footerBar.rect.height - (competition_menu_margin * 3)*yp);

		getStandings();

		// Headers are drawn outside the scroll view, so their x adds scrollRectY.xMin, while row
		// labels inside the view measure from zero; the fractions .525 to .885 in steps of .06
		// must match those in getStandings to keep the columns aligned.
		nameTH = new DefaultGUI.GUILabel (TextAnchor.UpperLeft, LocaleManager.getLiteral(league.name).ToUpper(), "leftlabelred", (scrollRectY.xMin / xp) + 15, (scrollRectY.yMin/yp) - competition_menu_margin * 2, 195, 35);
		gpTH = new DefaultGUI.GUILabel (TextAnchor.UpperLeft, LocaleManager.getLiteral("gp"), "centeredlabelred",((scrollRectY.xMin + (scrollRectY.width * .525f)) / xp), nameTH.rect.yMin / yp, 50, 35);
		gwTH = new DefaultGUI.GUILabel (TextAnchor.UpperLeft, LocaleManager.getLiteral("gw"), "centeredlabelred",((scrollRectY.xMin+(scrollRectY.width * .585f)) / xp), nameTH.rect.yMin / yp, 50, 35);
		gdTH = new DefaultGUI.GUILabel (TextAnchor.UpperLeft, LocaleManager.getLiteral("gd"), "centeredlabelred",((scrollRectY.xMin + (scrollRectY.width * .645f)) / xp), nameTH.rect.yMin / yp, 50, 35);
		glTH = new DefaultGUI.GUILabel (TextAnchor.UpperLeft, LocaleManager.getLiteral("gl"), "centeredlabelred",((scrollRectY.xMin + (scrollRectY.width * .705f)) / xp), nameTH.rect.yMin / yp, 50, 35);
		gsTH = new DefaultGUI.GUILabel (TextAnchor.UpperLeft, LocaleManager.getLiteral("gs"), "centeredlabelred",((scrollRectY.xMin + (scrollRectY.width * .765f)) / xp), nameTH.rect.yMin / yp, 50, 35);
		gaTH = new DefaultGUI.GUILabel (TextAnchor.UpperLeft, LocaleManager.getLiteral("ga"), "centeredlabelred",((scrollRectY.xMin + (scrollRectY.width * .825f)) / xp), nameTH.rect.yMin / yp, 50, 35);
		pointsTH = new DefaultGUI.GUILabel (TextAnchor.UpperLeft, LocaleManager.getLiteral("pts"), "centeredlabelred",((scrollRectY.xMin + (scrollRectY.width * .885f)) / xp), nameTH.rect.yMin / yp, 50, 35);

		// Both buttons are kept only when the saved game has both a national and an international
		// league; otherwise they are nulled and CustomGUI skips them.
		if (GlobalData.currentcompetition.hasNationalLeague() && GlobalData.currentcompetition.hasInternationalLeague()){
			
			SavedGameCompetitions sgc = GlobalData.currentcompetition.getInternationalLeague();
			if (sgc.fase > 1){
				default_standings_state = CompetitionState.FinalsGames;
			}
			
		}else{
			boton_league = null;
			boton_champions = null;
		}

	}
	
	public override void  CustomUpdate (){
		//Scroll
		if (Input.GetMouseButtonDown(0)) {
			
			scrollingY = true;
			scrollStartY = Input.mousePosition.y - scrollPositionY.y;
		}
		
		if (scrollingY) {
			if (Input.GetMouseButton(0)) {				
				float prev_scrollpos = scrollPositionY.y;
				scrollPositionY.y = Input.mousePosition.y - scrollStartY;
				// Velocity is the change since the last frame divided by frame time; for example,
				// a 10 pixel move over a 0.02 second frame gives 500.
				scroll_speedY = (scrollPositionY.y - prev_scrollpos)/Time.deltaTime;
			} else
				scrollingY = false;
		} else {
				
			if (Mathf.Abs(scroll_speedY) > 0.01f){
				
				// After release the speed falls by a tenth each frame while the offset keeps
				// moving, for example 500, 450, 405; below 0.01 it snaps to zero.
				scroll_speedY *= .9f;
				scrollPositionY.y += scroll_speedY * Time.deltaTime;	
				
			} else {
				scroll_speedY = 0;
			}
				
		}
		
	}
	
	public override void  CustomGUI (){

		// Everything drawn until EndScrollView uses content coordinates shifted by
		// scrollPositionY.
		scrollPositionY = GUI.BeginScrollView (scrollRectY, scrollPositionY, scrollRectY2);
		if (standings != null){

			Color color = Color.green;
			color.a = 0.3f;
			// Translucent green band over the user's team row, starting two units above the row
			// top, like the stripes.
			DefaultGUI.drawPijama(0, (height*my_team -2)*yp, scrollRectY.width, 50 * yp, color);

			for (  int i = 0; i < standings.Rows.Count; i ++ ){

				// Even rows get a background stripe so that alternate rows stand out.
				if ( i % 2 == 0) DefaultGUI.drawPijama(0, (height*i-2)*yp, scrollRectY.width, height*yp);
				
				if(i < linia_champions.Length) linia_champions[i].draw();
				
				escudo[i].drawShrink(49);
				
				tit_pos[i].draw();
				tit_team[i].draw();
				tit_points[i].draw();
				tit_gp[i].draw();
				tit_gw[i].draw();
				tit_gd[i].draw();
				tit_gl[i].draw();
				tit_gs[i].draw();
				tit_ga[i].draw();
				
			}

		}
		// Headers and buttons are drawn after EndScrollView so they stay fixed while the rows
		// scroll.
		GUI.EndScrollView();

		//CABECERA
		nameTH.draw();
		pointsTH.draw();

		gpTH.draw();
		gwTH.draw();
		gdTH.draw();
		glTH.draw();
		gsTH.draw();
		gaTH.draw();
		
		if (boton_league != null){

			// The national button returns to the Standings state; the international one uses
			// default_standings_state.
			if(boton_league.button())
				GlobalData.competition_state = CompetitionState.Standings;
			if(boton_champions.button())
				GlobalData.competition_state = default_standings_state;

		}
		
	}
	
	void  getStandings (){

		// Row order gives the position: points first, then goal difference, then goals scored, all
		// descending. For example, two teams on 30 points with differences of +5 and +3 rank in
		// that order.
		standings = database.ExecuteQuery("select * from league_groups where id_saved_game="+GlobalData.currentcompetition.id + " and id_competition="+GlobalData.currentcompetition.id_competition+" order by points desc, (goals_favour-goals_against) desc, goals_favour desc;");
	
		// Every per-row array is sized by the row count, so CustomGUI can index all of them with
		// the same row index.
		escudo = new DefaultGUI.GUIObject[standings.Rows.Count];
		
		tit_pos = new DefaultGUI.GUILabel [standings.Rows.Count];
		tit_team = new DefaultGUI.GUILabel [standings.Rows.Count];
		tit_points = new DefaultGUI.GUILabel[standings.Rows.Count];;
		tit_gp = new DefaultGUI.GUILabel [standings.Rows.Count];
		tit_gw = new DefaultGUI.GUILabel [standings.Rows.Count];
		tit_gd = new DefaultGUI.GUILabel [standings.Rows.Count];
		tit_gl = new DefaultGUI.GUILabel [standings.Rows.Count];
		tit_gs= new DefaultGUI.GUILabel [standings.Rows.Count];
		tit_ga= new DefaultGUI.GUILabel [standings.Rows.Count];
		
		Team temp = null;
		for( int i = 0 ; i < standings.Rows.Count; i ++ ){
			
			if(i < linia_champions.Length){
				// The marker image path is built from the international competition's icon.
				linia_champions[i] = new DefaultGUI.GUIObject ("newGUI/linia_"+league_champions.icon, TextAnchor.MiddleLeft, 0, height * i, null); 
			}
			
			// Each row's team is loaded by its id to get its name and crest.
			temp = Team.loadTeam(database, int.Parse(standings.Rows[i]["id_team"].ToString()));
			
			if(temp.id == GlobalData.currentcompetition.user_team) my_team = i;
			
			// The crest sits 40 units above the row line and 5 units left of the content edge.
			escudo[i] = new DefaultGUI.GUIObject(temp.getEscudoURL(),TextAnchor.MiddleLeft, -5, -40 + height * i, null);

			//TITOLS
			tit_pos[i] = new DefaultGUI.GUILabel (TextAnchor.MiddleLeft,(i+1)+string.Empty, "centeredlabel",((scrollRectY.width * .01f )) / xp, 5+height * i, 35, 35);
			tit_team[i] = new DefaultGUI.GUILabel (TextAnchor.MiddleLeft,temp.name, "leftlabelblack", (scrollRectY.width*0.12f) /xp, 5+height * i, 250, 35);

			tit_gp[i] = new DefaultGUI.GUILabel (TextAnchor.MiddleLeft, standings.Rows[i]["played_games"], "centeredlabel", ((scrollRectY.width * .525f)) / xp, 5+height*i, 50, 35);
			tit_gw[i] = new DefaultGUI.GUILabel (TextAnchor.MiddleLeft, standings.Rows[i]["won_games"], "centeredlabel", ((scrollRectY.width * .585f))/ xp, 5+height*i,50 ,35 );
			tit_gd[i] = new DefaultGUI.GUILabel (TextAnchor.MiddleLeft, standings.Rows[i]["draw_games"], "centeredlabel", ((scrollRectY.width *.645f)) /xp, 5+height*i, 50 ,35 );
			tit_gl[i] = new DefaultGUI.GUILabel (TextAnchor.MiddleLeft, standings.Rows[i]["losed_games"], "centeredlabel", ((scrollRectY.width * .705f)) / xp, 5+height*i ,50 , 35);
			tit_gs[i] = new DefaultGUI.GUILabel (TextAnchor.MiddleLeft, standings.Rows[i]["goals_favour"], "centeredlabel", ((scrollRectY.width * .765f)) / xp, 5+height*i , 50 , 35);
			tit_ga[i] = new DefaultGUI.GUILabel (TextAnchor.MiddleLeft, standings.Rows[i]["goals_against"], "centeredlabel", ((scrollRectY.width * .825f)) / xp ,5 + height*i , 50 , 35);
			tit_points[i] = new DefaultGUI.GUILabel (TextAnchor.MiddleLeft, standings.Rows[i]["points"], "centeredlabelred", ((scrollRectY.width * .885f)) /xp, 5+height*i , 50 , 35);
						
		}
		
		// Content height covers every row plus 20 pixels, which bounds how far the view can
		// scroll; for example, 20 rows at height 50 give 1000 * yp + 20.
		scrollRectY2 = new Rect(0, 0, scrollRectY.width, height * standings.Rows.Count * yp + 20);
	}
}

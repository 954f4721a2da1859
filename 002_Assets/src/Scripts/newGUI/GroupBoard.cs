/*
 * Shows a group-stage table for a competition that is split into groups. It shows one group's
 * standings at a time, plus the current round's fixtures while fase is 1. CustomStart first
 * resolves which competition to show. It then runs one standings query per group and, in fase 1,
 * one matches query per group. It preloads every Team and crest into arrays indexed by [group,
 * row]. CustomGUI then draws only the entries of currentGroup each frame; the ball buttons and the
 * previous/next arrows only change currentGroup and swap ball textures.
 */
using System;
using UnityEngine;

[Serializable]
public class GroupBoard : DefaultGUI
{
	public GUIObject box1;
	public GUIObject box2;

	/// <summary>
	/// Crest objects indexed [group, standings row]; guiteamsgames is indexed [group, match*2 +
	/// side], where side 0 is id_team_1 and side 1 is id_team_2.
	/// </summary>
	public GUIObject[,] guiteams;
	public GUIObject[,] guiteamsgames;

	public Rect[] tit;

	public GUIObject[] names;

	public GUIObject[] bolas;

	private GUIObject boton_league;
	private GUIObject boton_champions;

	/// <summary>
	/// Passed to every drawShrink call and also folded into crest positions. With 45, a standings
	/// crest sits 25 units right of box1's left edge, and fixture crests sit 5 units left of box2's
	/// edge and 315 units right of it.
	/// </summary>
	private float shrink = 45;
	public Rect tit1;
	public Rect tit2;

	public Rect[] rows;
	public Rect[] games;

	/// <summary>
	/// Index of the group being shown; it starts at the user's group, or stays 0 if the user's team
	/// is in no group.
	/// </summary>
	private int currentGroup;

	/// <summary>
	/// Letters name groups by index, so only eight groups can be labelled. colspos holds the x
	/// offsets of the name, pts, gp, gw, gd, gl, gs and ga columns; colspos2 holds the fixture
	/// columns, of which indices 0 and 2 are read.
	/// </summary>
	private string[] grnames = new string[] {"A", "B", "C", "D", "E", "F", "G", "H"};
	private int[] colspos = new int[] {60,340,390,440,490,540,590,640};
	private int[] colspos2 = new int[] {90,300,410,620};
	public GUIObject bprev;
	public GUIObject bnext;

	private Competition competition;
	
	/// <summary>
	/// One DataTable per group; gamesdat entries are filled only when fase is 1.
	/// </summary>
	private DataTable[] standings;
	private DataTable[] gamesdat;

	/// <summary>
	/// Same [group, row] layout as guiteams and guiteamsgames.
	/// </summary>
	private Team[,] teams;
	private Team[,] teamsgames;
	
	
		
	public override void CustomStart(){
		has_home_button = false;
		has_bg = true;
				
		competition = Competition.getByPK(database,GlobalData.currentcompetition.id_competition, GlobalData.currentcompetition.id);
		
		// A single-group competition has no group board, so the first competition of the same
		// saved game with more than one group is loaded instead. If there is none, a jump to the
		// competition menu is requested and setup still carries on.
		if(competition.league_groups == 1){
			DataTable auxtable = database.ExecuteQuery("select * from competitions c, saved_games_competitions sgc where c.league_groups>1 and c.id=sgc.id_competition and sgc.id_saved_game="+GlobalData.currentcompetition.id+";");
			if(auxtable.Rows.Count > 0){
				competition = Competition.getByPK(database,Convert.ToInt32(auxtable.Rows[0]["id_competition"]),GlobalData.currentcompetition.id);
			}
			else{
				jumpScene("competition_menu");
			}
		}
		
		
		standings = new DataTable [competition.league_groups];
		gamesdat = new DataTable [competition.league_groups];

		boton_league = new GUIObject(LocaleManager.getLiteral("national"), TextAnchor.UpperLeft, competition_menu_width+200, headerBar1.rect.yMax/yp+competition_menu_margin/2, default_skin.GetStyle("buttontactic"));
		// The international tab uses the selected style because its click leads to this same
		// GroupBoard state.
		boton_champions = new GUIObject(LocaleManager.getLiteral("international"), TextAnchor.UpperLeft, boton_league.rect.xMax/xp+competition_menu_margin, boton_league.rect.yMin/yp, default_skin.GetStyle("buttontactic_select"));

		box1 = new GUIObject("newGUI/pastilla_partidos",TextAnchor.UpperLeft,competition_menu_width+competition_menu_margin, boton_champions.rect.yMax/yp+competition_menu_margin*0, null);
		box2 = new GUIObject("newGUI/pastilla_results",TextAnchor.UpperLeft,competition_menu_width+competition_menu_margin+35, boton_champions.rect.yMax/yp+competition_menu_margin*0+240, null);
		
		tit1 = new Rect (box1.rect.xMin + colspos[0]*xp, box1.rect.yMin + 0*yp, 310*xp, 40*yp);
		tit2 = new Rect (box2.rect.xMin + 20*xp, box2.rect.yMin + 4*yp, 310*xp, 40*yp);
		
		bolas = new GUIObject[competition.league_groups];
		
		int i;
		for (i= 0; i < competition.league_groups; i++){
			// Rows come back ranked by points, then goal difference, then goals scored, so a row's
			// index is its table position.
			standings[i] = database.ExecuteQuery("select * from league_groups where group_number="+i+" and id_saved_game="+GlobalData.currentcompetition.id+" and id_competition="+competition.id+" order by points desc, (goals_favour-goals_against) desc, goals_favour desc;");
			
			// Balls are centred under box1 at offsets groups*-10 + 20*i; with 8 groups these are
			// -80, -60, ..., +60.
			bolas[i] = new GUIObject("newGUI/bola_blanca",TextAnchor.UpperLeft, (box1.rect.xMin+box1.rect.width/2)/xp+(competition.league_groups*-10+20*i), (box1.rect.yMax)/yp + 0, null);
			bolas[i].loadTexture2("newGUI/bola_roja");
		}

		// The arrows flank the ball row: with 8 groups, prev sits at -138 and next at +82 from
		// box1's centre.
		bprev = new GUIObject("newGUI/boton_previous_petit",TextAnchor.UpperLeft,(box1.rect.xMin+box1.rect.width/2)/xp+(competition.league_groups*-10-40)-18, (box1.rect.yMax)/yp-20, null);
		bnext = new GUIObject("newGUI/boton_next_petit",TextAnchor.UpperLeft,(box1.rect.xMin+box1.rect.width/2)/xp+(competition.league_groups*10+20)-18, (box1.rect.yMax)/yp-20, null);
		
		// Every per-group array is sized from group 0's row count, so no group may have more teams
		// than group 0.
		rows = new Rect[standings[0].Rows.Count];
		for (i= 0; i < rows.Length; i++)
			rows[i] = new Rect (box1.rect.xMin + colspos[0]*xp, box1.rect.yMin + 40*yp+i*45*yp, 310*xp, 40*yp);
		
		teams = new Team[competition.league_groups,standings[0].Rows.Count];
		teamsgames = new Team[competition.league_groups,standings[0].Rows.Count];
		guiteams = new GUIObject[competition.league_groups,standings[0].Rows.Count];
		guiteamsgames = new GUIObject[competition.league_groups,standings[0].Rows.Count];

		for (i= 0; i < competition.league_groups; i++){
			int j;
			for (j= 0; j < standings[i].Rows.Count; j++){
				teams[i,j] = Team.loadTeam(database,Convert.ToInt32(standings[i].Rows[j]["id_team"]));
				guiteams[i,j] = new GUIObject(teams[i,j].getEscudoURL(),TextAnchor.UpperLeft,(box1.rect.xMin)/xp-(shrink-70),(box1.rect.yMin)/yp+j*45-(shrink-40),null);
				if(teams[i,j].id == GlobalData.currentcompetition.user_team) currentGroup = i;
			}

			// Each match row j fills slots j*2 and j*2+1, so a group holds at most half its team
			// count in matches for the round. Fixture rows are spaced 42 units apart, against 45
			// in the standings.
			if(competition.fase == 1){
				gamesdat[i] = database.ExecuteQuery("select * from matches where group_number="+i+" and id_saved_game="+GlobalData.currentcompetition.id+" and round="+competition.round+" and id_competition="+competition.id+";");
				for(j= 0; j < gamesdat[i].Rows.Count; j++){
					teamsgames[i,j*2] = Team.loadTeam(database,Convert.ToInt32(gamesdat[i].Rows[j]["id_team_1"]));
					teamsgames[i,j*2+1] = Team.loadTeam(database,Convert.ToInt32(gamesdat[i].Rows[j]["id_team_2"]));
					guiteamsgames[i,j*2] = new GUIObject(teamsgames[i,j*2].getEscudoURL(),TextAnchor.UpperLeft,(box2.rect.xMin)/xp-(shrink-40),(box2.rect.yMin)/yp+j*42-(shrink-48),null);
					guiteamsgames[i,j*2+1] = new GUIObject(teamsgames[i,j*2+1].getEscudoURL(),TextAnchor.UpperLeft,(box2.rect.xMin)/xp-(shrink-360),(box2.rect.yMin)/yp+j*42-(shrink-48),null);
				}
			}
		}
		
		if(competition.fase == 1){
			// Fixture rectangles use group 0's match count for every group.
			games = new Rect[gamesdat[0].Rows.Count];
			for (i= 0; i < games.Length; i++){
				games[i] = new Rect (box2.rect.xMin + colspos2[0]*xp, box2.rect.yMin + 48*yp+i*42*yp, 310*xp, 40*yp);
			}
		}

		
		
		// Texture 2 marks the selected group's ball, and texture 1 marks the others.
		bolas[currentGroup].setTexture(2);
		
		// The tabs are kept only when the saved game has both a national and an international
		// league; otherwise they are nulled, and CustomGUI skips them.
		if(GlobalData.currentcompetition.hasNationalLeague() && GlobalData.currentcompetition.hasInternationalLeague()) return;
		
		boton_league = null;
		boton_champions = null;
		
	}

	public override void CustomUpdate(){ }
	
	public override void CustomGUI(){
		//Labels superiores
		tit1.xMin = box1.rect.xMin + colspos[0]*xp;
		tit1.xMax = box1.rect.xMax;
		
		GUI.Label (tit1, LocaleManager.getLiteral("Group") + " " + grnames[currentGroup],"leftlabelred");
		
		tit1.xMin = box1.rect.xMin + colspos[1]*xp;
		GUI.Label (tit1, LocaleManager.getLiteral("pts"),"leftlabelred");
		tit1.xMin = box1.rect.xMin + colspos[2]*xp;
		GUI.Label (tit1, LocaleManager.getLiteral("gp"),"leftlabelred");
		
		tit1.xMin = box1.rect.xMin + colspos[3]*xp;
		GUI.Label (tit1, LocaleManager.getLiteral("gw"),"leftlabelred");
		tit1.xMin = box1.rect.xMin + colspos[4]*xp;
		GUI.Label (tit1, LocaleManager.getLiteral("gd"),"leftlabelred");
		tit1.xMin = box1.rect.xMin + colspos[5]*xp;
		GUI.Label (tit1, LocaleManager.getLiteral("gl"),"leftlabelred");
		tit1.xMin = box1.rect.xMin + colspos[6]*xp;
		GUI.Label (tit1, LocaleManager.getLiteral("gs"),"leftlabelred");
		tit1.xMin = box1.rect.xMin + colspos[7]*xp;
		GUI.Label (tit1, LocaleManager.getLiteral("ga"),"leftlabelred");

		if(competition.fase == 1) GUI.Label (tit2, LocaleManager.getLiteral("Round") + " " + competition.round,"leftlabelred");

		int i;
		for(i= 0; i < standings[currentGroup].Rows.Count; i++){
			// xMin is moved to each stat column below, so it must be reset every frame. The name
			// starts 60 units right of colspos[0] to leave room for the crest.
			rows[i].xMin = box1.rect.xMin +60*xp+ colspos[0]*xp;
			rows[i].xMax = box1.rect.xMax;
			
			// The user's row gets a translucent green band first, so that an even-row stripe draws
			// on top of it.
			if(teams[currentGroup,i].id == GlobalData.currentcompetition.user_team){
				Color col = Color.green;
				col.a = 0.3f;
				drawPijama(rows[i].xMin-65*xp,rows[i].yMin-4*xp,rows[i].width+20*xp,45*yp,col);
			}
			if(i%2 == 0)drawPijama(rows[i].xMin-65*xp,rows[i].yMin-4*xp,rows[i].width+20*xp,45*yp);
			
			GUI.Label (rows[i], teams[currentGroup,i].name, (teams[currentGroup,i].id != GlobalData.currentcompetition.user_team ? "leftlabelblack":"leftlabelblack"));

			rows[i].xMin = box1.rect.xMin +colspos[1]*xp;
			GUI.Label (rows[i], Convert.ToString(standings[currentGroup].Rows[i]["points"]),"leftlabelblack");
			rows[i].xMin = box1.rect.xMin +colspos[2]*xp;
			GUI.Label (rows[i], Convert.ToString(standings[currentGroup].Rows[i]["played_games"]),"leftlabelblack");
			
			rows[i].xMin = box1.rect.xMin +colspos[3]*xp;
			GUI.Label (rows[i], Convert.ToString(standings[currentGroup].Rows[i]["won_games"]),"leftlabelblack");
			rows[i].xMin = box1.rect.xMin +colspos[4]*xp;
			GUI.Label (rows[i], Convert.ToString(standings[currentGroup].Rows[i]["draw_games"]),"leftlabelblack");
			rows[i].xMin = box1.rect.xMin +colspos[5]*xp;
			GUI.Label (rows[i], Convert.ToString(standings[currentGroup].Rows[i]["losed_games"]),"leftlabelblack");
			
			rows[i].xMin = box1.rect.xMin +colspos[6]*xp;
			GUI.Label (rows[i], Convert.ToString(standings[currentGroup].Rows[i]["goals_favour"]),"leftlabelblack");
			rows[i].xMin = box1.rect.xMin +colspos[7]*xp;
			GUI.Label (rows[i], Convert.ToString(standings[currentGroup].Rows[i]["goals_against"]),"leftlabelblack");
						
			guiteams[currentGroup,i].drawShrink(shrink);
		}
		
		
		
		// Clicking a ball deselects the old ball, switches to that group and selects its ball.
		for (i= 0; i < competition.league_groups; i++)
			if(bolas[i].button()){
				bolas[currentGroup].setTexture(1);
				currentGroup = i;
				bolas[currentGroup].setTexture(2);
			}
	


		
		if(competition.fase == 1){
			for (i= 0; i < games.Length; i++){
				// The home name sits at colspos2[0] and the away name at colspos2[2]; the left
				// edge is reset each frame because it is moved for the away column.
				games[i].xMin = box2.rect.xMin + colspos2[0]*xp;
				games[i].xMax = box2.rect.xMax;

				GUI.Label (games[i], teamsgames[currentGroup,i*2].name, (teamsgames[currentGroup,i*2].id != GlobalData.currentcompetition.user_team ? "leftlabelblack":"leftlabelblack"));

				games[i].xMin = box2.rect.xMin + colspos2[2]*xp;
				GUI.Label (games[i], teamsgames[currentGroup,i*2+1].name, (teamsgames[currentGroup,i*2+1].id != GlobalData.currentcompetition.user_team ? "leftlabelblack":"leftlabelblack"));
				
				guiteamsgames[currentGroup,i*2].drawShrink(shrink);
				guiteamsgames[currentGroup,i*2+1].drawShrink(shrink);
			}
		}
		
		
		// The arrows wrap around: with 8 groups, prev from group 0 goes to 7, and next from 7 goes
		// to 0.
		if(bprev.button()){
				bolas[currentGroup].setTexture(1);
				if(currentGroup > 0)currentGroup--;
				else currentGroup = competition.league_groups-1;
				bolas[currentGroup].setTexture(2);
		}
		if(bnext.button()){
				bolas[currentGroup].setTexture(1);
				if(currentGroup < competition.league_groups-1)currentGroup++;
				else currentGroup = 0;
				bolas[currentGroup].setTexture(2);
		}


		// Both tabs exist together or neither does, so checking one is enough; each tab only sets
		// GlobalData.competition_state.
		if(boton_league != null){
				if(boton_league.button()){
					GlobalData.competition_state = CompetitionState.Standings;		
				}
				if(boton_champions.button()){
					GlobalData.competition_state = CompetitionState.GroupBoard;		
				}
		}
		
		
	}
	
	public override void goBack(){ }
}

/*
 * Lists the teams of the current competition in a horizontal scroller and shows details for the
 * centred team. When the scroll position changes, CustomGUI loads that team's captain costume,
 * star ratings, best player and other competition. A tap on the centred team counts only when the
 * pointer is still inside the centre square. It then picks a next scene and GlobalData fields
 * according to GlobalData.state. The row order from the team query is shared by guiteams,
 * guiteamscost and the scroll index, so all three must stay aligned.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityScript.Lang;

[Serializable]
public class SelectTeam :  DefaultGUI{
	public DefaultGUI.GUIObject bar;
	public DefaultGUI.GUIObject map;
	public DefaultGUI.GUIObject sel;
	public DefaultGUI.GUIObject efe;
	public DefaultGUI.GUIObject player;	
	public DefaultGUI.GUIObject[] guiteams;
	public DefaultGUI.GUIGoldCost[] guiteamscost;
	public DefaultGUI.GUIObject selectedTeam;
	/// <summary>
	/// Starts at -1 so the first CustomGUI pass always loads the centred team.
	/// </summary>
	public int lastSelection=-1;
	public float alpharik=1;
	public  DataTable teams;
	public string sel_label;
	public Rect rtitle;
	
	
	public Player captain;
	public PlayerCustomization custome;
	public GameObject textgen;


	
	private string best_player="-";
	private string other_competition="-";
	private Rect rect_selected;
	private Rect textAttack;
	private Rect textDefense;
	private Rect textOverall;
	private Rect textBest;
	private Rect textOther;
	private Rect textComp;
		
	private GUILabel team_name_label;
	
	
	private GUIStars attackbar;
	private GUIStars defensebar;
	private GUIStars overallbar;

	public override void CustomStart() {
		// Teams are ordered by name; int.Parse throws if GlobalData.competition is not an integer
		// string.
		teams=database.ExecuteQuery("select * from teams where id in "+
		"(select id_team from competition_teams where id_competition="+
		int.Parse(GlobalData.competition)+") order by name;");

		Competition comp=Competition.getByPK(database,int.Parse(GlobalData.competition));
	
		// Costumes are applied to the scene object named "player 1".
		custome=new PlayerCustomization(textgen,GameObject.Find("player 1"));
		
		footerBar.setTexture(2);
		// Each scroll slot is 170 units wide, one per team row.
		scrollWidth = 170;
		scrollCount = teams.Rows.Count;
		bar = new DefaultGUI.GUIObject ("newGUI/menu_banderes_xs",TextAnchor.LowerCenter,0,74,null,960);
		team_name_label = new DefaultGUI.GUILabel (TextAnchor.UpperCenter,"","centeredlabelwhite", 0,bar.rect.yMin/yp-50, 300,60);
		team_name_label.has_shadow=true;
		// A square as tall as the bar, centred horizontally; its y is flipped from the bar's GUI y
		// because Input.mousePosition counts from the screen bottom.
		rect_selected=new Rect(
		(Screen.width-bar.rect.height)/2,
		Screen.height- (bar.rect.y)-bar.rect.height,
		bar.rect.height,bar.rect.height);

		guiteams = new DefaultGUI.GUIObject[teams.Rows.Count];
		guiteamscost = new DefaultGUI.GUIGoldCost[teams.Rows.Count];
		for (int i=0; i < teams.Rows.Count; i++) {
			// Icon i sits at i*170+18 across and is centred vertically in the bar, shifted down 15
			// units.
			guiteams[i] = new DefaultGUI.GUIObject ("teams/"+teams.Rows[i]["icon"], TextAnchor.UpperLeft, i*scrollWidth+18, 0+bar.rect.height/(2*yp) - scrollWidth/2+15, null);
			// Teams whose open column is "0" are dimmed to 0.3 alpha and later refuse selection.
			if(teams.Rows[i]["open"].ToString()=="0")
			guiteams[i].alpha=0.3f;
			
			
			int cost=int.Parse(teams.Rows[i]["ia"].ToString())-80;
			if (cost<0) cost=0;
			
			if (GlobalData.state!=GameState.Editor && GlobalData.state!=GameState.CompetitionCreation)
			cost=0;
			
				int v_purchased=PlayerPrefs.GetInt("team"+teams.Rows[i]["id"],0);
			
			if (v_purchased>0) cost=0;
			
			cost=0;
			
			// The badge shows cost times 200 and sits 30 units left of and 18 units above the
			// icon's lower-right corner.
			guiteamscost[i]=new DefaultGUI.GUIGoldCost(cost*200,TextAnchor.UpperLeft,
			i*scrollWidth+18+guiteams[i].rect.width/xp-30, 
			0+bar.rect.height/(2*yp) - scrollWidth/2+15+guiteams[i].rect.height/yp -18);
			if (cost>0 ) guiteams[i].alpha=0.3f;
		
		}
		// Friendly and CompetitionCreation ask for the user's team, Friendly2 for the opponent;
		// any other state uses a generic title.
		if (GlobalData.state == GameState.Friendly || GlobalData.state == GameState.CompetitionCreation) 
			title = LocaleManager.getLiteral ("Select_your_team");
		else if ( GlobalData.state == GameState.Friendly2 ) 
			title = LocaleManager.getLiteral ("Select_opponent");
		else 
			title = LocaleManager.getLiteral ("Select_team");

		has_bg = true;
		title_anim = true;
		has_home_button = true;
		hasFooter=true;
		//1st area
		sel = new DefaultGUI.GUIObject ("newGUI/menu_jugador_seleccio", TextAnchor.UpperRight, 0, 2, null );
		sel.st.normal.textColor=Color.white;
		// Padding is scaled by the screen factors so the title text keeps its place at any
		// resolution.
		sel.st.padding.top=(int)(22*yp);
		sel.st.padding.left=(int)(28*xp);
		efe = new DefaultGUI.GUIObject ("newGUI/efecte_bandera" , TextAnchor.LowerCenter, 0, 60, null);
		map = new DefaultGUI.GUIObject ("competitions/"+comp.icon, TextAnchor.UpperLeft, -40, -10, null);
		player=new DefaultGUI.GUIObject(TextAnchor.UpperCenter,-20,-90,300,600,false);
		
		iTween.ValueTo(this.gameObject,new Hashtable{{"from",0.0f},{"to",1.0f},{"onupdate","startAnimUpdate"},{"time",1},{"easetype","easeOutCubic"}});
		
		has_scrolling = true;
		sel_label=LocaleManager.getLiteral("Team level");

		rtitle = new Rect(sel.rect.xMin+30*xp, sel.rect.yMin+12*yp, 300*xp, 44*yp);
		scrollRect=bar.rect;
		
		// Six text rows start 80 units below the panel top and are 36 units apart: attack,
		// defense, overall, best player, other competitions label, competition name.
		textAttack= new Rect(sel.rect.xMin+60*xp, sel.rect.yMin+80*yp, 400*xp, 36*yp);
		textDefense= new Rect(sel.rect.xMin+60*xp, sel.rect.yMin+80*yp+36*yp, 400*xp, 36*yp);
		textOverall= new Rect(sel.rect.xMin+60*xp, sel.rect.yMin+80*yp+36*2*yp, 400*xp, 36*yp);
		
		
		textBest=new Rect(sel.rect.xMin+60*xp, sel.rect.yMin+80*yp+36*3*yp, 400*xp, 36*yp);
		textOther=new Rect(sel.rect.xMin+60*xp, sel.rect.yMin+80*yp+36*4*yp, 400*xp, 36*yp);
		textComp=new Rect(sel.rect.xMin+60*xp, sel.rect.yMin+80*yp+36*5*yp, 400*xp, 36*yp);
		
		
	}
	public void loadNewTeam(Team team)
	{
		// Subquery picking the team's 11 strongest players by the sum of their five stats; the
		// ratings below average only these.
		string players_list = "select id from players where id_team="+team.id+" order by (technique+defense+strength+shoot+speed) desc  limit 11";
		
		// Ratings are scaled averages: for example avg(shoot+technique)=5 gives round(6)/2 = 3
		// attack stars, and avg(defense)=5 gives round(7) = 7.
		DataTable stars_table=database.ExecuteQuery("select " +
						"round(1.15*avg(technique+defense+strength+shoot+speed))/5 as media,"+
						"round(1.2*avg(shoot+technique))/2 as attack,"+
						"round(1.4*avg(defense)) as defense "+
						"from players where id in("+players_list+")");

		// Each star bar sits 130 units right of its label; Rows[0] must exist, since the aggregate
		// query returns a single row.
		attackbar=new GUIStars(TextAnchor.UpperLeft,textAttack.xMin/xp+130,textAttack.yMin/yp+5,float.Parse(stars_table.Rows[0]["attack"].ToString()));
		defensebar=new GUIStars(TextAnchor.UpperLeft,textDefense.xMin/xp+130,textDefense.yMin/yp+5,float.Parse(stars_table.Rows[0]["defense"].ToString()));
		overallbar=new GUIStars(TextAnchor.UpperLeft,textOverall.xMin/xp+130,textOverall.yMin/yp+5,float.Parse(stars_table.Rows[0]["media"].ToString()));


	
	// The best player uses the same stat sum; a team with no players leaves no row and Rows[0]
	// throws.
	DataTable players_table=database.ExecuteQuery("select name from players where id_team="+team.id+" order by (technique+defense+strength+shoot+speed) desc  limit 1;");
	best_player=Player.ShortenName(players_table.Rows[0]["name"].ToString());
	
	// Looks for a competition the team belongs to besides the current one; with none found the
	// text falls back to "-".
	DataTable comps_table=database.ExecuteQuery("select * from competitions where id = (select id_competition from competition_teams where id_team="+team.id+" and id_competition!="+int.Parse(GlobalData.competition)+");");
	if (comps_table.Rows.Count>0)
	 other_competition=comps_table.Rows[0]["name"].ToString();
	else
	  other_competition="-";
	
   }
	public override void startAnimUpdate(float size)
	{
		bar.animAlpha (size);
		sel.animAppearRight(size);
		sel.animAlpha (size);
		map.animAppearLeft(size);
		map.animAlpha (size);
		efe.animAppearBottom(size);
		efe.animAlpha (size);
		botNext.animAppearRight(size);
		botNext.animAlpha(size);
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
	}
	
	
	public override void CustomUpdate () {
	
	}

	public override void CustomGUI()
	{
		sel.draw();
		map.drawShrink(90);
		
		// The scroll selection is used as an absolute value, and the reload below runs only when
		// that index changes.
		if (lastSelection!=Mathf.Abs(scrollCurrentSelection) )
		{
			lastSelection=Mathf.Abs(scrollCurrentSelection);
			team_name_label.text=teams.Rows[lastSelection]["name"].ToString();
			
			if(teams.Rows[lastSelection]["open"].ToString()=="0")
			team_name_label.text+=" (not allowed)";
			
			selectedTeam=guiteams[lastSelection];
			Team newTeam=Team.loadTeam(teams.Rows[lastSelection]);
			
			captain=Player.loadCaptain(database,newTeam.id);
			
			// Shirt 0 is forced, and the last argument tells the costume code whether the captain
			// id is 0.
			newTeam.selected_shirt=0;
			custome.setPlayerCostume(captain,newTeam,0,captain.id==0);
			
			loadNewTeam(newTeam);
			
			fireButtonAnim("team" ,guiteams[lastSelection].rect);
		}
		GUI.Label(textAttack,LocaleManager.getLiteral("Attack")+": ","leftlabelblack");
		GUI.Label(textDefense,LocaleManager.getLiteral("Defense")+": ","leftlabelblack");
		GUI.Label(textOverall,LocaleManager.getLiteral("Overall")+": ","leftlabelblack");
		
        GUI.Label(textBest,LocaleManager.getLiteral("Best_player")+": "+best_player,"leftlabelblack");
		GUI.Label(textOther,LocaleManager.getLiteral("Other_competitions")+": ","leftlabelblack");
		// The competition name is passed through the locale lookup before display.
		GUI.Label(textComp,"    "+LocaleManager.getLiteral(other_competition),"leftlabelblack");

		attackbar.draw();
		defensebar.draw();
		overallbar.draw();
				
		bar.draw();		
		efe.draw();
		player.draw();
		
				
				GUI.Label(rtitle,sel_label);
		startScroll();
		
		for ( var i=0; i < teams.Rows.Count; i++) {
			// Only the centred team acts as a button; the others are drawn shrunk below.
			if (i==Mathf.Abs(scrollCurrentSelection)  )
			{
				if (guiteams[i].buttonShrink(0))
				if (rect_selected.Contains(Input.mousePosition) && scrollDist<10)
				{
					fireButtonAnim("next" ,botNext.rect);
					// lastSelection equals i here because the change check above already ran this
					// frame; closed teams only get the button animation.
					if (teams.Rows[lastSelection]["open"].ToString()!="0")
					{
					var is_team_free=! 	 (guiteamscost[i].image!=null && guiteamscost[i].cost!="0");
					// Clears the flag so the match preview builds a fresh lineup for the new team.
					MatchPreview.myAutoLineupDone=false;
					if ( GlobalData.state ==GameState.Friendly ) {
						jumpScene("match_preview");
						GlobalData.state = GameState.Friendly;
						GlobalData.team1 = Team.loadTeam(database,int.Parse(teams[lastSelection]["id"].ToString()));
					}
					else if ( GlobalData.state ==GameState.Editor ) {
						
						if (is_team_free) {
							GlobalData.team1 = Team.loadTeam(database,int.Parse(teams[lastSelection]["id"].ToString()));
							jumpScene("team_edit");
						}
						else 
							popupBalones(UnityBuiltins.parseInt(guiteamscost[i].cost),"select_team",int.Parse(teams[lastSelection]["id"].ToString()));
					}
					else if ( GlobalData.state == GameState.Friendly2 ){
						// Choosing the opponent fills team2 and its tactic, applies the saved
						// difficulty (default 0) and duration (default 1), gives the user team the
						// 433 tactic, and returns the state to Friendly.
						jumpScene("match_preview");
						GlobalData.state = GameState.Friendly;
						GlobalData.team2 = Team.loadTeam(database,int.Parse(teams[lastSelection]["id"].ToString()));
						GlobalData.TacticTeam1="newTactics/"+GlobalData.team2.tactic;
						int dif=PlayerPrefs.GetInt("DifficultyLevel",0);
						int dur=PlayerPrefs.GetInt("Duration",1);
						GlobalData.setDifficult(dif);
						GlobalData.setDuration(dur);
						GlobalData.TacticTeam0="newTactics/433";
						
					}
					
					else if ( GlobalData.state == GameState.CompetitionCreation ){
						// In competition setup the chosen id becomes the user's team before the
						// options screen.
						if (is_team_free) {
							jumpScene("match_options");
							GlobalData.currentcompetition.user_team = int.Parse(teams[lastSelection]["id"].ToString());
						}
						else 
							popupBalones(UnityBuiltins.parseInt(guiteamscost[i].cost),"select_team",int.Parse(teams[lastSelection]["id"].ToString()));
					}
					}
				}
				// Cost badges appear only in Editor and CompetitionCreation, and only where the
				// badge has an image.
				if (GlobalData.state ==GameState.CompetitionCreation ||
				GlobalData.state ==GameState.Editor)
				if (	 guiteamscost[i].image!=null)
				guiteamscost[i].draw();
			} 
			else {
				guiteams[i].drawShrink(20);
			}
		}
		endScroll();
		team_name_label.draw();
		
	}

		public override void CustomPostGUI () {
		if (botPrev.button()) goBack();
	}

	
	public override void goBack(){
		fireButtonAnim ("prev",botPrev.rect);

		if (GlobalData.state ==GameState.Friendly ||
		GlobalData.state ==GameState.Editor )
		jumpScene("select_competition");
		else if (GlobalData.state == GameState.Friendly2)
		{
		// Going back from opponent choice reopens this screen in Friendly state, so it asks for
		// the user's team again.
		jumpScene("select_team");
		GlobalData.state =GameState.Friendly;
		}
		else if (GlobalData.state ==GameState.CompetitionCreation )
		jumpScene("select_competition");
	}

		public override void buttonUpdate(Rect r)
	{
		base.buttonUpdate(r);
	}
}

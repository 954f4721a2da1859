/*
 * Shows a scrollable ranking table from JSON stored in PlayerPrefs, with the local player's own
 * entry pinned below it. CustomStart computes the table area and the column headers. It then loads
 * all competitions and teams into lookup tables before calling fetchRecords, which needs them to
 * turn each record's ids into crests and names. fetchRecords builds every cell up front into
 * parallel arrays, and CustomGUI only draws them. CustomUpdate moves scrollPositionY by mouse drag
 * and keeps it gliding after release.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Rankings : DefaultGUI {
	
	public float shrink= 50;
	public Vector2 scrollPositionY;
	public float scrollStartY;
	
	/// <summary>
	/// True while the button that started a drag is held. scroll_speedY is the last drag speed in
	/// pixels per second, carried into the glide.
	/// </summary>
	private bool scrollingY;
	private float scroll_speedY;
	
	private Rect scrollRectY;
	private Rect scrollRectY2;
	/// <summary>
	/// Row height in unscaled units; row i's cells sit at 5 + 50*i inside the scroll content.
	/// </summary>
	private int yp2=50;
	
	private GUILabel[] player;
	private GUILabel[] level;
	private GUILabel[] team;
	private GUIObject[] team_logo;
	private GUIObject[] competition;
	private GUILabel[] seasons;
	private GUILabel[] points;

	private GUILabel playerTH;
	private GUILabel levelTH;
	private GUILabel teamTH;
	private GUILabel seasonsTH;
	private GUILabel pointsTH;
	
	private GUIObject pijama_me;
	private GUILabel player_me;
	private GUILabel level_me;
	private GUILabel team_me;
	private GUIObject team_logo_me;
	private GUIObject competition_me;
	private GUILabel seasons_me;
	private GUILabel points_me;
	
	/// <summary>
	/// records is the list under "lista" in the stored JSON. my_position is the whole parsed
	/// object, set to null when it has no id so the pinned row is skipped.
	/// </summary>
	private UnityScript.Lang.Array records;
	private Hashtable my_position;
	/// <summary>
	/// Stays false until fetchRecords has filled the cell arrays that CustomGUI loops over.
	/// </summary>
	private bool SHOW_RECORDS=false;
	
 	public Hashtable leagues;
	public Hashtable teams;
	/// <summary>
	/// Becomes true once a drag has moved more than 20 pixels from where it started, and false
	/// again on release.
	/// </summary>
	public bool isMovingScroll = false;
	public float startScrollPosition = 0.0f;
	
	public override void CustomStart () {
		// The table area starts right of the competition menu and below the header. Its height
		// leaves room for the header, the footer, margins and a further 100 scaled units, and
		// fetchRecords places the pinned row just below it.
		scrollRectY = new Rect((competition_menu_width+competition_menu_margin)*xp,(headerBar1.rect.height+3*competition_menu_margin*yp),(Screen.width-(competition_menu_width+competition_menu_margin*2)*xp),(Screen.height-(headerBar1.rect.height+footerBar.rect.height+3*competition_menu_margin*yp+100*yp)));
		
		// Headers sit competition_menu_margin*2 units above the table, at fixed unscaled offsets
		// from its left edge.
		playerTH = new GUILabel (TextAnchor.UpperLeft, LocaleManager.getLiteral("usuario"), "centeredlabelred", scrollRectY.xMin/xp+15,scrollRectY.yMin/yp-competition_menu_margin*2, 150, 40);
		levelTH = new GUILabel (TextAnchor.UpperLeft, LocaleManager.getLiteral("level_may"), "centeredlabelred", scrollRectY.xMin/xp+180,scrollRectY.yMin/yp-competition_menu_margin*2, 150, 40);
		teamTH = new GUILabel (TextAnchor.UpperLeft, LocaleManager.getLiteral("TEAM"), "centeredlabelred", scrollRectY.xMin/xp+390,scrollRectY.yMin/yp-competition_menu_margin*2, 150, 40);
		seasonsTH = new GUILabel (TextAnchor.UpperLeft, LocaleManager.getLiteral("seasons"), "centeredlabelred", scrollRectY.xMin/xp+540,scrollRectY.yMin/yp-competition_menu_margin*2, 150, 40);
		pointsTH = new GUILabel (TextAnchor.UpperLeft, LocaleManager.getLiteral("points"), "centeredlabelred", scrollRectY.xMin/xp+610,scrollRectY.yMin/yp-competition_menu_margin*2, 150, 40);

		// The order matters: fetchRecords looks up competitions and teams in leagues and teams.
		getLeagues();
		getTeams();
		fetchRecords();

		back_button="main_menu";
		has_competition_button=true;
	}
	
	public override void startAnimUpdate(float size){
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
	}
	
	public override void CustomUpdate () {
		// Pressing stores the offset between the mouse and the content, so the content then moves
		// exactly with the mouse. E.g. a press at y 300 with position 100 stores 200, and moving
		// to 340 sets the position to 140.
		if(Input.GetMouseButtonDown (0)){
			scrollingY=true;
			scrollStartY=Input.mousePosition.y-scrollPositionY.y;
			startScrollPosition = scrollPositionY.y;
		}
		if(scrollingY){
			if(Input.GetMouseButton(0)){
				float past=scrollPositionY.y;
				scrollPositionY.y=Input.mousePosition.y-scrollStartY;
				// Speed in pixels per second from this frame's change, kept for the glide after
				// release.
				scroll_speedY=(scrollPositionY.y-past)/Time.deltaTime;
				if (Mathf.Abs(startScrollPosition - scrollPositionY.y) > 20) {
					isMovingScroll = true;
				}
			}else{
				scrollingY=false;
				isMovingScroll = false;
				startScrollPosition = 0;
			}
		}else{
			// After release the speed drops by 10% per frame, e.g. 1000, 900, 810. It is applied
			// scaled by deltaTime and set to zero once its size is 0.01 or less.
			if(Mathf.Abs(scroll_speedY)>0.01f){
				scroll_speedY*=0.9f;
				scrollPositionY.y+=scroll_speedY*Time.deltaTime;
			}else scroll_speedY=0;
		}
	}
	
	public override void CustomGUI () {
		playerTH.draw();
		levelTH.draw();
		teamTH.draw();
		seasonsTH.draw();
		pointsTH.draw();
		
		if (SHOW_RECORDS) {
			scrollPositionY = GUI.BeginScrollView(scrollRectY, scrollPositionY, scrollRectY2);
			for(int i=0;i<records.Count;i++) {
				// Every even row gets a background stripe that starts 2 units above the row and is
				// one row high.
				if (i % 2 == 0)
					drawPijama(0,(yp2*i-2)*yp,scrollRectY.width,yp2*yp);
				player[i].draw();
				level[i].draw();
				team[i].draw();
				team_logo[i].drawShrink(49);
				competition[i].drawShrink(186);
				seasons[i].draw();
				points[i].draw();
			}
			GUI.EndScrollView();
		}
		
		// The pinned row is drawn outside the scroll view, so it stays in place while the list
		// scrolls.
		if(my_position!=null){
			pijama_me.drawFill();
			player_me.draw();
			level_me.draw();
			competition_me.drawShrink(186);
			team_logo_me.drawShrink(49);
			team_me.draw();
			seasons_me.draw();
			points_me.draw();
		}
	}
	
	public void getLeagues() {
		// Each competition row becomes a Competition keyed by the value of its id column. getTeams
		// below does the same for teams.
		DataTable data = database.ExecuteQuery("select * from competitions;");
		leagues = new Hashtable();
		for (int i = 0; i < data.Rows.Count; i++) {
			leagues[data.Rows[i]["id"]] = Competition.loadCompetition(data.Rows[i]);
		}	
	}
	
	public void getTeams() {
		DataTable data = database.ExecuteQuery("select * from teams;");
		teams = new Hashtable();
		for (int i = 0; i < data.Rows.Count; i++) {
			teams[data.Rows[i]["id"]] = Team.loadTeam(data.Rows[i]);
		}
	}
	
	public void fetchRecords(){
		// An empty stored string means no rankings: no pinned row and zero table rows.
		string my_record_json = PlayerPrefs.GetString ("records_of_competition", "");
		if(my_record_json==""){
			my_position = null;
			records = new UnityScript.Lang.Array();
		}else{
			// The parsed object holds the list under "lista" and the player's own entry at top
			// level. Without an id only the pinned row is dropped, and the list is still shown.
			my_position=(Hashtable)JSONParse.JSONParse(my_record_json);
			records= my_position["lista"] as UnityScript.Lang.Array;
			if(my_position["id"]==null || my_position["id"].ToString()=="")
				my_position=null;
		}
		
		// There is one array per column, each with one slot per record, filled at the same index
		// in the loop below.
		player=new GUILabel[records.Count];
		level=new GUILabel[records.Count];
		team=new GUILabel[records.Count];
		team_logo=new GUIObject[records.Count];
		competition=new GUIObject[records.Count];
		seasons=new GUILabel[records.Count];
		points=new GUILabel[records.Count];
		
		int i=0;
		Competition comp = null;
		Team tmpteam = null;
		string plevel = null;
		foreach(Hashtable record in records){
			comp=leagues[record["comp"].ToString()] as Competition;
			tmpteam=teams[record["team"].ToString()] as Team;
			// The record's level is parsed as an integer index into Missions.lista_ranks, and that
			// rank's name is localized.
			plevel=LocaleManager.getLiteral(Missions.lista_ranks[UnityScript.Lang.UnityBuiltins.parseInt(record["level"].ToString())].name);
			// Cells sit at fractions of the table width, converted back to unscaled units: name
			// 2%, level 27%, team name 57%, points 75% and seasons 82%. The rank number comes from
			// list order, starting at 1.
			player[i] = new GUILabel(TextAnchor.UpperLeft, ""+(i+1)+". "+record["name"], "leftlabelblack", scrollRectY.width*0.02f/xp, 5+yp2*i, 250, 35);
			level[i] = new GUILabel(TextAnchor.UpperLeft,plevel, "leftlabelblack", scrollRectY.width*0.27f/xp, 5+yp2*i, 250, 35);
			// The crest images get horizontal offsets of -186 and -49, the same sizes passed to
			// drawShrink in CustomGUI.
			competition[i]=new GUIObject(comp.getEscudoURL(),TextAnchor.UpperLeft,-186+scrollRectY.width*0.47f/xp,-180+yp2*i,null);
			team_logo[i]=new GUIObject(tmpteam.getEscudoURL(),TextAnchor.UpperLeft,-49+scrollRectY.width*0.52f/xp,-44+yp2*i,null);
			team[i] = new GUILabel(TextAnchor.UpperLeft, tmpteam.ShortenName(), "leftlabelblack", scrollRectY.width*0.57f/xp, 5+yp2*i, 250, 35);
			seasons[i] = new GUILabel (TextAnchor.UpperLeft, (string)record["temp"], "leftlabelblack", scrollRectY.width*0.82f/xp, 5+yp2*i, 250, 35);
			points[i] = new GUILabel (TextAnchor.UpperLeft, formatNumber((string)record["points"]), "centeredlabel", scrollRectY.width*0.75f/xp, 5+yp2*i, 250, 35);
			i++;
		}
		// The content height is one row per record plus 20 pixels, e.g. 10 records give 500*yp +
		// 20.
		scrollRectY2= new Rect(0,0,scrollRectY.width,yp2*i*yp+20);
		SHOW_RECORDS=true;
		
		if(my_position!=null){
			comp=leagues[my_position["competition"].ToString()] as Competition;
			tmpteam=teams[my_position["team"].ToString()] as Team;
			plevel=LocaleManager.getLiteral(Missions.lista_ranks[UnityScript.Lang.UnityBuiltins.parseInt(my_position["level"].ToString())].name);
			// The pinned row starts one margin below the table area. Its background is as wide as
			// the table and one row plus 10 units tall, and its cells sit 10 units lower.
			float cpos=scrollRectY.yMax/yp+competition_menu_margin;
			float cposw=scrollRectY.xMin/xp;
			pijama_me=new GUIObject("newGUI/pijama_row",TextAnchor.UpperLeft,cposw,cpos,null);
			pijama_me.rect.width=scrollRectY.width;
			pijama_me.rect.height=(yp2 + 10)*yp;
			cpos+=10;
			// Unlike the list rows, this row takes its rank from the stored posicion value and
			// shows the team's full name.
			player_me=new GUILabel(TextAnchor.UpperLeft, ""+my_position["posicion"]+". "+my_position["name"], "leftlabelblack", cposw+scrollRectY.width*0.02f/xp, cpos, 250, 35);
			level_me=new GUILabel(TextAnchor.UpperLeft,plevel, "leftlabelblack", cposw+scrollRectY.width*0.27f/xp, cpos, 250, 35);
			competition_me=new GUIObject(comp.getEscudoURL(),TextAnchor.UpperLeft,cposw-186+scrollRectY.width*0.47f/xp,cpos-186,null);
			team_logo_me=new GUIObject(tmpteam.getEscudoURL(),TextAnchor.UpperLeft,cposw-49+scrollRectY.width*0.52f/xp,cpos-49,null);
			team_me = new GUILabel(TextAnchor.UpperLeft, tmpteam.name, "leftlabelblack", cposw+scrollRectY.width*0.57f/xp, cpos, 250, 35);
			seasons_me = new GUILabel (TextAnchor.UpperLeft, (string)my_position["seasons"], "leftlabelblack", cposw+scrollRectY.width*0.82f/xp, cpos, 250, 35);
			points_me = new GUILabel (TextAnchor.UpperLeft, formatNumber((string)my_position["points"]), "centeredlabel", cposw+scrollRectY.width*0.75f/xp, cpos, 250, 35);
		}
	}
}

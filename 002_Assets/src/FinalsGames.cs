/*
 * Shows the knockout stage of the international competition as a two-legged bracket spread over
 * three pages: the left half, the final and the right half. CustomStart queries each round's
 * matches from the database and orders them so that consecutive rows are the two legs of one tie.
 * While loading, it builds one crest object per team id, reached through dict, and picks the page
 * to open on. CustomGUI redraws the current page each frame, calling showPartido once per tie. The
 * next and previous buttons move between pages 0, 1 and 2.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FinalsGames : DefaultGUI
{
	public GUIObject boxq1;
	public GUIObject boxq2;
	public GUIObject boxq3;
	public GUIObject boxresult;
	public GUIObject bnext;
	public GUIObject bprev;
	public GUILabel tit;
	public GUILabel label;
	public GUILabel labelres;
	public GUILabel labelteamfinal;
	public GUILabel labelrestot;
	
	
	/// <summary>
	/// Next free slot in guiteamsgames while matches load; showPartido and CustomGUI later
	/// overwrite it as a scratch index, so all loading in CustomStart must finish before any
	/// drawing.
	/// </summary>
	public int lastescut;
	/// <summary>
	/// Crest objects, one per registered team id; CustomStart sizes this to 16 slots.
	/// </summary>
	public GUIObject[] guiteamsgames;
	/// <summary>
	/// Team id to slot in guiteamsgames. Only team1 of each loaded match is added, so a team has a
	/// crest once it has been the first team of any loaded match.
	/// </summary>
	public Dictionary<int, int> dict;
	
	/// <summary>
	/// Values handed to drawShrink and used in the crest offsets: shrink for bracket rows, shrink2
	/// for the final page.
	/// </summary>
	private float shrink = 50;
	private float shrink2 = 10;
	/// <summary>
	/// Legs of each round in query order (eliminatoria, then round, then id), so indices 2k and
	/// 2k+1 are the first and second leg of the same tie.
	/// </summary>
	private Match[] matches8;
	private Match[] matches4;
	private Match[] matches2;
	private Match match_final;
	/// <summary>
	/// Page shown: 0 is the left half (first half of each round array), 1 is the final, 2 is the
	/// right half.
	/// </summary>
	private int state;
	
	private GUIObject boton_league;
	private GUIObject boton_champions;
	
	public GUIObject logo_comp;
	public GUIObject fondo_result1;
	public GUIObject fondo_result2;
	
	public override void CustomStart () 
	{
		SavedGameCompetitions comp = GlobalData.currentcompetition.getInternationalLeague();
	
		dict = new Dictionary<int,int>();
		guiteamsgames = new GUIObject[16];
		boxq1 = new GUIObject("newGUI/pastilla_qualifying01",TextAnchor.MiddleCenter, 0,0, null);
		boxq2 = new GUIObject("newGUI/pastilla_qualifying02",TextAnchor.MiddleCenter, 0,0, null);
		boxq3 = new GUIObject("newGUI/fondo_box_final",TextAnchor.UpperCenter,competition_menu_width/2, 170, null);
		boxresult = new GUIObject("newGUI/fondo_box_final",TextAnchor.MiddleCenter, 0,0, null);

		fondo_result1 = new GUIObject("newGUI/fondo_resultado_summary",TextAnchor.UpperCenter,competition_menu_width/2-100, 265, null);
		fondo_result2 = new GUIObject("newGUI/fondo_resultado_summary",TextAnchor.UpperCenter,competition_menu_width/2+100, 265, null);
		logo_comp = new GUIObject(comp.competition.getEscudoURL(),TextAnchor.UpperCenter,competition_menu_width/2, 80, null);
		
		bnext = new GUIObject("newGUI/boton_next_petit",TextAnchor.UpperRight, 10, 265, null);
		bprev = new GUIObject("newGUI/boton_previous_petit",TextAnchor.UpperLeft,competition_menu_width+competition_menu_margin-10, 265, null);
		tit = new GUILabel(TextAnchor.MiddleCenter, " ", "leftlabelwhite", 0, 0, 195,35);
		label = new GUILabel(TextAnchor.MiddleCenter, " ", "leftlabelblack", 0, 0, 195,35);
		labelres = new GUILabel(TextAnchor.MiddleCenter, " ", "centeredlabel", 0, 0, 26,35);
		labelteamfinal = new GUILabel(TextAnchor.MiddleCenter, " ", "centeredlabel", 0, 0, 200,35);
		labelrestot = new GUILabel(TextAnchor.MiddleCenter, " ", "centeredlabelwhite", 0, 0, 26,35);
		
		has_bg = true;
		has_home_button = false;
		
		// Rounds 7 and 8 are the two legs of the first knockout round; sorting by eliminatoria
		// before round keeps each tie's legs adjacent.
		DataTable matches = database.ExecuteQuery("select * from matches where id_saved_game="+GlobalData.currentcompetition.id+" and round in (7,8) and id_competition="+comp.id_competition + " order by eliminatoria,round,id;");				
	
		matches8 = getMatchesArray(matches);	
		// The user's team in one of the first 8 legs opens the left page, any later leg opens the
		// right page; if it is absent, state keeps its default 0.
		for (int i = 0; i < matches8.Length; i++)
		{
			if (matches8[i].id_team_1 == GlobalData.currentcompetition.user_team ||
			matches8[i].id_team_2 == GlobalData.currentcompetition.user_team)
			{
				if (i < 8)
					state = 0;
				else
					state = 2;
			}
		}
		matches = database.ExecuteQuery("select * from matches where id_saved_game="+GlobalData.currentcompetition.id+" and round in (9,10) and id_competition="+comp.id_competition + " order by eliminatoria,round,id;");				
		matches4 = getMatchesArray(matches);	
		matches = database.ExecuteQuery("select * from matches where id_saved_game="+GlobalData.currentcompetition.id+" and round in (11,12) and id_competition="+comp.id_competition + " order by eliminatoria,round,id;");				
		matches2 = getMatchesArray(matches);
		// The final is the single round 13. If it exists, state becomes 1, overriding the choice
		// above so the final page opens first.
		matches = database.ExecuteQuery("select * from matches where id_saved_game="+GlobalData.currentcompetition.id+" and round in (13) and id_competition="+comp.id_competition + " order by eliminatoria,round,id;");				
		if (matches.Rows.Count > 0)
		{
			match_final = getMatchesArray(matches)[0];
			state = 1;
		}
		else
			match_final = null;
		
		// With both leagues present, tabs are built and the buttons and result backgrounds move 45
		// units down to leave room for them.
		if (GlobalData.currentcompetition.hasNationalLeague() && GlobalData.currentcompetition.hasInternationalLeague())
		{			
			boton_league = new GUIObject(LocaleManager.getLiteral("national"),TextAnchor.UpperLeft,competition_menu_width+200,headerBar1.rect.yMax/yp+competition_menu_margin/2,default_skin.GetStyle("buttontactic"));
			boton_champions = new GUIObject(LocaleManager.getLiteral("international"),TextAnchor.UpperLeft,boton_league.rect.xMax/xp+competition_menu_margin,boton_league.rect.yMin/yp,default_skin.GetStyle("buttontactic_select"));							
		
			bnext.rect.y+=45*yp;
			bprev.rect.y+=45*yp;		
			boxresult.rect.y+=45*yp;
			fondo_result1.rect.y+=45*yp;
			fondo_result2.rect.y+=45*yp;
		}
		else
		{
			boton_league = null;
			boton_champions = null;		
		}
	}
	
	/// <summary>
	/// Turns each row, in row order, into a Match with its teams loaded and registers a crest for
	/// any first team not yet in dict. An empty table gives an empty array.
	/// </summary>
	public Match[] getMatchesArray(DataTable matches)
	{
		Match[] matchesa = new Match[matches.Rows.Count];
		int i = 0; 
		foreach (DataRow row in matches.Rows)
		{
			matchesa[i]=Match.loadMatch(row);
			matchesa[i].loadTeams(database);
			if (!dict.ContainsKey(matchesa[i].team1.id))
			{
				guiteamsgames[lastescut] = new GUIObject(matchesa[i].team1.getEscudoURL(),TextAnchor.MiddleCenter, 0,0, null);
				dict[matchesa[i].team1.id] = lastescut;
				lastescut ++;
			}
			i++;
		}	
		return matchesa;
	}
	
	/// <summary>
	/// Draws one tie at (x, y) in unscaled units. Type 0 draws the localized title and starts the
	/// rows 32 units down; type 1 starts them 6 units down. A null match2 means a single match;
	/// otherwise match1 and match2 are the two legs.
	/// </summary>
	public void showPartido(Match match1, Match match2, GUIObject basebox, float x, float y, int type, string title)
	{				
		
		basebox.rect.x = x*xp;
		basebox.rect.y = y*yp;
		basebox.draw();
		
		float dx1 = (x+40)*xp;
		float dx2 = (x+216)*xp;
		float dx3 = (x+243)*xp;
		float dx4 = (x+272)*xp;


		float dy1;
		
		if (type == 0)
		{
			tit.rect.x = (x+15)*DefaultGUI.xp;
			tit.rect.y = (y)*DefaultGUI.yp;	
			tit.text = LocaleManager.getLiteral(title);
			tit.draw();
			dy1 = (y+32)*DefaultGUI.yp;
		}
		else
		{
			dy1 = (y+6)*DefaultGUI.yp;
		}
		float dy2 = dy1 + 32*DefaultGUI.yp;
		
		// Rounds not yet created are passed as null, which draws only the empty box and title.
		if (match1 == null)
			return;
				
		// Tints the row of the user's team, 32 units high, in translucent green.
		Color c = Color.green;
		if (match1.id_team_1 == GlobalData.currentcompetition.user_team)
		{
			c.a = 0.3f;
			DefaultGUI.drawPijama(basebox.rect.x+2*xp, dy1, basebox.rect.width -85*xp, 32*yp, c);
		}
					
		if (match1.id_team_2 == GlobalData.currentcompetition.user_team)
		{
			c.a = 0.3f;
			DefaultGUI.drawPijama(basebox.rect.x+2*xp, dy2, basebox.rect.width -85*xp, 32*yp, c);
		}			
		label.rect.x = dx1;
		label.rect.y = dy1;
		label.text = match1.team1.short_name;
		label.draw();
		label.rect.y = dy2;
		label.text = match1.team2.short_name;			
		label.draw();		

		// Single match: only the total column at dx4 is filled, with "-" until played.
		if (match2 == null)
		{			
			labelrestot.rect.x = dx4;
			labelrestot.rect.y = dy1;
			labelrestot.text = match1.played != 0 ?  "" + match1.goals_1 : "-";
			labelrestot.draw();
			
			labelrestot.rect.x = dx4;
			labelrestot.rect.y = dy2;
			labelrestot.text = match1.played != 0 ?  "" + match1.goals_2 : "-";
			labelrestot.draw();		
		}
		else
		{
			// In the second leg the sides are swapped, so match1's first team is match2's second
			// team. For example, legs 2-1 and 3-1 (match2.goals_1 = 3) give the top row 2, 1,
			// total 3 and the bottom row 1, 3, total 4.
			labelres.rect.x = dx2;
			labelres.rect.y = dy1;
			labelres.text = match1.played != 0 ?  "" + match1.goals_1 : "-";
			labelres.draw();
			
			labelres.rect.x = dx3;
			labelres.text = match2.played != 0 ?  "" + match2.goals_2 : "-";		
			labelres.draw();		
			
			labelrestot.rect.x = dx4;
			labelrestot.rect.y = dy1;
			// Aggregates show "-" until the second leg has been played, even if the first has.
			labelrestot.text = match2.played != 0 ?  "" + (match1.goals_1 + match2.goals_2) : "-";
			labelrestot.draw();
			
			labelres.rect.x = dx2;
			labelres.rect.y = dy2;
			labelres.text = match1.played != 0 ?  "" + match1.goals_2 : "-";
			labelres.draw();
			
			labelres.rect.x = dx3;
			labelres.text = match2.played != 0 ?  "" + match2.goals_1 : "-";		
			labelres.draw();		
			
			labelrestot.rect.x = dx4;
			labelrestot.rect.y = dy2;
			labelrestot.text = match2.played != 0 ?  "" + (match2.goals_1 + match1.goals_2) : "-";
			labelrestot.draw();
		}
		
		// Crests sit left of the box on each row; a team without a dict entry gets none.
		if (dict.ContainsKey(match1.team1.id))
		{
			lastescut = dict[match1.team1.id];		
			guiteamsgames[lastescut].rect.x = basebox.rect.x-shrink*DefaultGUI.xp+4*xp;
			guiteamsgames[lastescut].rect.y = dy1 - shrink*yp;
			guiteamsgames[lastescut].drawShrink(shrink);
		}
				
		if (dict.ContainsKey(match1.team2.id))
		{
			lastescut = dict[match1.team2.id];		
			guiteamsgames[lastescut].rect.x = basebox.rect.x-shrink*DefaultGUI.xp+4*xp;
			guiteamsgames[lastescut].rect.y = dy2 - shrink*yp;
			guiteamsgames[lastescut].drawShrink(shrink);
		}		
	}
	
	/// <summary>
	/// Lays out the page picked by state, starting right of the competition menu and below the
	/// header, and handles the page buttons.
	/// </summary>
	public override void CustomGUI () 
	{
		float x = competition_menu_width+competition_menu_margin;		
		float y = (headerBar1.rect.yMax)/yp + competition_menu_margin;		
	
		if (boton_league != null)
		{
			// The tabs take up two margins of height; national switches to the standings view.
			y+=competition_menu_margin*2;
			if (boton_league.button())
				GlobalData.competition_state = CompetitionState.Standings;
			if (boton_champions.button())
				GlobalData.competition_state = CompetitionState.FinalsGames;		
		}	
		if (state == 0)
		{
			// Needs at least 8 legs in matches8. The four ties sit at offsets 0, 115, 230 and 317;
			// only the first box is type 0 with the title.
			showPartido(matches8[0], matches8[1],boxq1, x,y, 0, LocaleManager.getLiteral("1/8 finals"));
			showPartido(matches8[2], matches8[3],boxq2, x, y+(115),1,"");
			showPartido(matches8[4], matches8[5],boxq2, x, y+(115*2),1,"");
			showPartido(matches8[6], matches8[7],boxq2, x, y+(115*2+87),1,"");	
			
			// Once any quarter-final exists, at least 4 legs are read; otherwise empty placeholder
			// boxes are drawn in the same spots.
			if (matches4.Length > 0)
			{
				showPartido(matches4[0], matches4[1],boxq1, x+(316),y+(44),0, LocaleManager.getLiteral("1/4 finals"));
				showPartido(matches4[2], matches4[3],boxq2, x+(316), y+(268),1,"");
			}
			else
			{
				showPartido(null,null,boxq1, x+(316),y+(44),0, "1/4 finals");
				showPartido(null,null,boxq2, x+(316), y+(268),1,"");
			}
			
			// The left semi-final is the first tie of matches2, drawn 400 units right of the first
			// column.
			if (matches2.Length > 0)
				showPartido(matches2[0], matches2[1],boxq1, x+(400), y+(155),0, LocaleManager.getLiteral("Semi finals"));
			else
				showPartido(null,null,boxq1, x+(400), y+(155),0, LocaleManager.getLiteral("Semi finals"));
			if (bnext.button())
				state = 1;
		}
		else if (state == 1)
		{
			// The button is checked before drawing, so a click takes effect on the next frame.
			if (bnext.button())
				state = 2;
			boxq3.draw();
			tit.rect.x = boxq3.rect.x+ 15*DefaultGUI.xp;
			tit.rect.y = boxq3.rect.y+ 5*DefaultGUI.yp;
			tit.text = LocaleManager.getLiteral("Final");
			tit.draw();
			
			fondo_result1.draw();
			fondo_result2.draw();
			
			logo_comp.drawShrink(150);
			
			if (match_final != null)
			{
				if (dict.ContainsKey(match_final.team1.id))
				{
					lastescut = dict[match_final.team1.id];		
					guiteamsgames[lastescut].rect.x = boxq3.rect.x-shrink2*DefaultGUI.xp+30*xp;
					guiteamsgames[lastescut].rect.y = boxq3.rect.y+80*yp - shrink2*yp;
					guiteamsgames[lastescut].drawShrink(shrink2);
				}
						
				if (dict.ContainsKey(match_final.team2.id))
				{
					lastescut = dict[match_final.team2.id];		
					guiteamsgames[lastescut].rect.x = boxq3.rect.xMax-158*xp+shrink2*DefaultGUI.xp;
					guiteamsgames[lastescut].rect.y = boxq3.rect.y+80*yp - shrink2*yp;
					guiteamsgames[lastescut].drawShrink(shrink2);
				}	
				
				// Centers the wider team label under its result background by moving it left by
				// half the difference in width.
				labelteamfinal.rect.x = fondo_result1.rect.xMin - (labelteamfinal.rect.width - fondo_result1.rect.width)/2;
				labelteamfinal.rect.y = fondo_result1.rect.yMax+20*DefaultGUI.yp;
				labelteamfinal.text = match_final.team1.name;
				labelteamfinal.draw();					

				labelteamfinal.rect.x = fondo_result2.rect.xMin - (labelteamfinal.rect.width - fondo_result2.rect.width)/2;
				labelteamfinal.text = match_final.team2.name;
				labelteamfinal.draw();
				
				// Goals are shown in the large style only when the final is marked played (1);
				// otherwise the backgrounds stay empty.
				if (match_final.played == 1)
				{
					GuiStaticFunctions.default_anchor = TextAnchor.MiddleCenter;
					GuiStaticFunctions.showLabel(fondo_result1.rect.x,fondo_result1.rect.y,fondo_result1.rect.width,fondo_result1.rect.height,70,""+match_final.goals_1,true,GuiStaticFunctions.style_70);	
				
					GuiStaticFunctions.default_anchor = TextAnchor.MiddleCenter;
					GuiStaticFunctions.showLabel(fondo_result2.rect.x,fondo_result2.rect.y,fondo_result2.rect.width,fondo_result2.rect.height,70,""+match_final.goals_2,true,GuiStaticFunctions.style_70);	
				}																
			}

			
			
			if (bprev.button())
				state = 0;
		}
		else if (state == 2)
		{
			// Mirror of page 0: the first column is right-aligned to finalw, with later rounds
			// placed leftward. It uses the second half of each round array, so matches8 must hold
			// 16 legs.
			x = finalw - competition_menu_margin - boxq1.rect.width/xp;
			showPartido(matches8[8], matches8[9],boxq1, x,y, 0, LocaleManager.getLiteral("1/8 finals"));
			showPartido(matches8[10], matches8[11],boxq2, x, y+(115),1,"");
			showPartido(matches8[12], matches8[13],boxq2, x, y+(115*2),1,"");
			showPartido(matches8[14], matches8[15],boxq2, x, y+(115*2+87),1,"");
			
			if (matches4.Length > 0)
			{
				showPartido(matches4[4], matches4[5],boxq1, x-(316),y+(44),0, LocaleManager.getLiteral("1/4 finals"));
				showPartido(matches4[6], matches4[7],boxq2, x-(316), y+(268),1,"");
			}
			else
			{
				showPartido(null,null,boxq1, x-(316),y+(44),0,  LocaleManager.getLiteral("1/4 finals"));
				showPartido(null,null,boxq2, x-(316), y+(268),1,"");
			}
			
			if (matches2.Length > 0)
				showPartido(matches2[2], matches2[3],boxq1, (x-(400)), y+(155),0, LocaleManager.getLiteral("Semi finals"));
			else
				showPartido(null,null,boxq1, (x-(400)), y+(155),0, LocaleManager.getLiteral("Semi finals"));
			// Back goes to the final page, not to page 0.
			if (bprev.button())
				state = 1;
		}
	}
	
	
	/// <summary>
	/// Plays the previous-button animation and returns to the create_competition scene.
	/// </summary>
	public override void goBack() 
	{	
		fireButtonAnim("prev",botPrev.rect);
		jumpScene("create_competition");
	}
}

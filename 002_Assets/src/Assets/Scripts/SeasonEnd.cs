/*
 * Builds and runs the end-of-season screen. CustomStart loads the user's team, then lays out one
 * 155-unit row for each competition of the current season. Multi-group competitions show their
 * champion, and single-group ones show the teams that qualified for international play. CustomGUI
 * draws that layout and greys it out while the confirmation popup is open. CustomPostGUI handles
 * the previous and next buttons, and confirming starts a new year seeded with the team ids kept in
 * winners, then returns to the competition menu.
 */
using UnityEngine;

[System.Serializable]
public class SeasonEnd : DefaultGUI {
	
	public DefaultGUI.GUIObject box;
	public Team teamdb;
	
	public DefaultGUI.GUIObject[] escudo_comp;
	public DefaultGUI.GUILabel[] comp_name;
	public DefaultGUI.GUILabel[] comp_desc;
	
	public TeamWithLogo winner_team;
	/// <summary>
	/// Only one winner and one qualified list are kept. With several competitions of a kind, later
	/// rows replace earlier ones, and every row of that kind draws the last set.
	/// </summary>
	public TeamWithLogo[] class_teams;
	
	public DefaultGUI.GUILabel menu_title;
	public DefaultGUI.GUIPopUp popupConfirm;
	public bool popupConfirmOn;
	public bool hasEnoughMoney;
	
	/// <summary>
	/// These hold the id of the last competition of each kind seen in CustomStart. They stay -1
	/// when the season has no competition of that kind.
	/// </summary>
	public int international_competition = -1;
	public int national_competition = -1;
	public int[] winners;
	
	public override void CustomStart () {
		teamdb = Team.loadTeam (database,GlobalData.currentcompetition.user_team);
		
		popupConfirmOn = false;
		
		hasTitle = true;
		title = teamdb.ShortenName ();
		hasFooter = true;
		has_bg = true;
		
		hasEnoughMoney = true;
		
		popupConfirm = new DefaultGUI.GUIPopUp(LocaleManager.getLiteral("End of season"),LocaleManager.getLiteral("Sure_to_go_to_next_season"),LocaleManager.getLiteral("YES"),LocaleManager.getLiteral("NO"),false);
		
		box =  new DefaultGUI.GUIObject ("newGUI/fons_matchstats", TextAnchor.UpperCenter, 0, headerBar1.rect.yMax/yp+competition_menu_margin, null);
		menu_title = new DefaultGUI.GUILabel (TextAnchor.UpperLeft, LocaleManager.getLiteral("End of season"), "leftlabelwhite",box.rect.x/xp+20,box.rect.y/yp+2,400,38);
		
		escudo_comp = new DefaultGUI.GUIObject[GlobalData.currentcompetition.competitions.Length];
		comp_name = new DefaultGUI.GUILabel[GlobalData.currentcompetition.competitions.Length];
		comp_desc = new DefaultGUI.GUILabel[GlobalData.currentcompetition.competitions.Length];
		
		for (var i =0;i<escudo_comp.Length;i++) {
			GlobalData.currentcompetition.competitions[i].competition.fase = 100;
			// Rows are 155 units apart. For the second competition (i = 1) the name sits at 155 +
			// 34 = 189, and the description and teams sit 35 and 70 units lower.
			comp_name[i] = new DefaultGUI.GUILabel(TextAnchor.UpperLeft,GlobalData.currentcompetition.getEndPosition(GlobalData.currentcompetition.competitions[i].competition),"leftlabelblack",box.rect.x/xp+competition_menu_margin+160,box.rect.y/yp+competition_menu_margin+155*i+34,600,40);
			escudo_comp[i] = new DefaultGUI.GUIObject("competitions/"+GlobalData.currentcompetition.competitions[i].competition.icon,TextAnchor.UpperLeft,box.rect.x/xp+competition_menu_margin-128,box.rect.y/yp+competition_menu_margin+155*i-128+34, null);
			if (GlobalData.currentcompetition.competitions[i].competition.league_groups > 1) {
				comp_desc[i] = new DefaultGUI.GUILabel(TextAnchor.UpperLeft,LocaleManager.getLiteral("Winner"),"leftlabelblack",box.rect.x/xp+competition_menu_margin+160,box.rect.y/yp+competition_menu_margin+155*i+34+35,500,40);
				var winner_id = GlobalData.currentcompetition.getWinnersChampions (GlobalData.currentcompetition.competitions[i].competition);
				winner_team = new TeamWithLogo(TextAnchor.UpperLeft,winner_id,database,box.rect.x/xp+competition_menu_margin+160,box.rect.y/yp+competition_menu_margin+155*i+34+70);
				international_competition = GlobalData.currentcompetition.competitions[i].competition.id;
			}
			else {
				comp_desc[i] = new DefaultGUI.GUILabel(TextAnchor.UpperLeft,LocaleManager.getLiteral("Classified for international competition"),"leftlabelblack",box.rect.x/xp+competition_menu_margin+160,box.rect.y/yp+competition_menu_margin+155*i+34+35,500,40);
				class_teams = new TeamWithLogo[GlobalData.currentcompetition.competitions[i].competition.number_classified_teams];
				winners = GlobalData.currentcompetition.getWinnersLeague(GlobalData.currentcompetition.competitions[i].competition,GlobalData.currentcompetition.competitions[i].competition.number_classified_teams);
				// Qualified teams fill two columns 260 apart and rows 35 apart. For example, j = 3
				// goes to column 3 % 2 = 1 and row 3 / 2 = 1.
				for (var j=0;j<winners.Length;j++)
					class_teams[j] = new TeamWithLogo (TextAnchor.UpperLeft, winners[j],database,box.rect.x/xp+competition_menu_margin+160+(j%2)*260,box.rect.y/yp+competition_menu_margin+155*i+34+70+(j/2)*35);
				national_competition = GlobalData.currentcompetition.competitions[i].competition.id;
			}
		}
	}
	
	public override void CustomGUI () {
		
		// While the popup is open, the content drawn here does not react to clicks. CustomPostGUI
		// turns GUI back on before drawing the popup.
		if (popupConfirmOn)
			GUI.enabled = false;
		
		box.draw();
		menu_title.draw ();
		
		for (var i =0;i<escudo_comp.Length;i++) {
			escudo_comp[i].drawShrink(128);
			comp_name[i].draw();
			comp_desc[i].draw();
			if (GlobalData.currentcompetition.competitions[i].competition.league_groups > 1) {
				winner_team.draw ();
			}
			else {
				for (var j =0;j<class_teams.Length;j++) {
					class_teams[j].draw ();
				}
			}
		}
		
	}
	
	public override void CustomPostGUI () {
		if (botPrev.button())
			goBack ();
		// Next only opens the popup. The season changes only when OK is pressed.
		if (botNext.button())
			popupConfirmOn = true;
		
		if (popupConfirmOn) {
			GUI.enabled = true;
			popupConfirm.draw();
			
			if (popupConfirm.buttonOK()){
				if (hasEnoughMoney) {
					// The next season is cleared first, then createYear builds the new year from
					// winners, and the result is saved before loadCompetitions runs and the menu
					// opens.
					GlobalData.currentcompetition.cleanNextSeason(database);
					GlobalData.currentcompetition.data = 1;
					GlobalData.currentcompetition.createYear(database,true,winners);
					GlobalData.currentcompetition.save(database);
					GlobalData.currentcompetition.loadCompetitions(database);
					
					GlobalData.competition_state = CompetitionState.Menu;
					
					jumpScene ("competition_menu");
				}
				else {
					// Without enough money, the player is sent to the store with type 6 and
					// sub-type 0 preselected. lastSceneStore records this scene's name.
					Store.selected_sub_type = 0;
					Store.selected_type = 6;
					lastSceneStore = Application.loadedLevelName;
					jumpScene ("store");
				}
			}
			if (popupConfirm.buttonNO()){
				// NO just closes the popup, so the content is enabled again on the next CustomGUI
				// pass.
				popupConfirmOn = false;
			}
			
			
		}
		
	}
	
	/// <summary>
	/// Leaving returns to the competition menu without touching season data.
	/// </summary>
	public override void goBack () {
		GlobalData.competition_state = CompetitionState.Menu;
		jumpScene ("competition_menu");
	}
	
	
	[System.Serializable]
	public class TeamWithLogo {
		public DefaultGUI.GUIObject escudo;
		public DefaultGUI.GUILabel name;
		
		public TeamWithLogo (TextAnchor anchor, int id_team,SqliteDatabase database,float offx,float offy) {
			var team = Team.loadTeam (database,id_team);
			name = new DefaultGUI.GUILabel(anchor,team.name,"leftlabelblack",(40+offx),0+offy,500,40);
			escudo = new DefaultGUI.GUIObject (team.getEscudoURL(),anchor,offx-49,offy-49, null);
		}
		
		public virtual void draw () {
			name.draw ();
			escudo.drawShrink (49);
		}
		
	}
	
}

/*
 * Menu listing every competition that has teams in competition_teams, one button per row, inside a
 * centred box that fades in. Choosing a competition stores its id in GlobalData.competition and,
 * during competition creation, in the save being built. Then the scene goes to team selection. The
 * back button picks its target scene from the game state.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class SelectCompetition :  DefaultGUI{

	public DefaultGUI.GUIObject box;
	public DefaultGUI.GUIObject[] botons;
	public DataTable competitions;
	public Rect rtitle;

	public override void CustomStart() {

		// Button i stands for row i, which is why the click handler reads the id from the same row
		// index.
		competitions=database.ExecuteQuery("select * from competitions where id in (select id_competition from competition_teams) order by id;");

		title = LocaleManager.getLiteral ("Select_competition");
		has_bg = true;
		title_anim = true;
		has_home_button = true;
		hasFooter=true;
		box = new DefaultGUI.GUIObject ("newGUI/menu_tactics", TextAnchor.MiddleCenter, 0, 0, null);
		rtitle = new Rect (box.rect.xMin, box.rect.yMin+5*yp,box.rect.width,40*yp);

		botons=new DefaultGUI.GUIObject[competitions.Rows.Count];
		float sx=box.rect.xMin/xp+76;
		float sy=box.rect.yMin/yp+54;
		for (int i=0;i<competitions.Rows.Count;i++)
			botons[i]=new DefaultGUI.GUIObject (LocaleManager.getLiteral(competitions.Rows[i]["name"]),TextAnchor.UpperLeft,sx,sy+i*50,default_skin.GetStyle("buttontactic") );

		// iTween calls startAnimUpdate with values from 0 to 1 over one second, fading the box in.
		iTween.ValueTo(this.gameObject,new Hashtable{{"from",0.0f},{"to",1.0f},{"onupdate","startAnimUpdate"},{"time",1},{"easetype","easeOutCubic"}});
	}

	public override void startAnimUpdate(float size)
	{
		box.animAlpha (size);
	}

	public override void CustomGUI()
	{
		box.draw();
		GUI.Label(rtitle,LocaleManager.getLiteral("Competitions"),"centeredlabelwhite");
		for (int i=0;i<botons.Length;i++)
			if (botons[i].button())
			{
				GlobalData.competition=competitions.Rows[i]["id"];
				if (GlobalData.state==GameState.CompetitionCreation)
					GlobalData.currentcompetition.id_competition=int.Parse(GlobalData.competition);
				fireButtonAnim ("next",botNext.rect);
				jumpScene ("select_team");
			}
	}

	public override void CustomPostGUI () {
		if (botPrev.button()) goBack();
	}

	public override void goBack(){
		fireButtonAnim ("prev",botPrev.rect);

		// Friendly2 is reset to Friendly before the match preview reopens.
		if (GlobalData.state==GameState.Friendly || GlobalData.state==GameState.Friendly2) {
			GlobalData.state=GameState.Friendly;
			jumpScene ("match_preview");
		}
		else if (GlobalData.state==GameState.Editor)
			jumpScene ("main_menu");
		else if (database.ExecuteQuery("select * from saved_games;").Rows.Count > 0)
			jumpScene ("create_competition");
		else {
			// Reached only when no saved game exists. With at least one saved game,
			// create_competition opens instead.
			GlobalData.state=GameState.Main;
			jumpScene ("main_menu");
		}
	}
}

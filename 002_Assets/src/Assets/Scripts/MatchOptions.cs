/*
 * Options screen with three selectors for difficulty, match duration and control mode. Outside a
 * competition their starting indexes come from PlayerPrefs; in competition state they come from
 * the current competition. Confirming always saves the selections through saveState and then
 * routes by GlobalData.state, and competition creation also configures, creates and reloads the
 * competition. In competition state the static bFromComp chooses between returning to the
 * competition menu and going to the match preview, and it is cleared whenever it is used.
 */
using UnityEngine;
using System;


[System.Serializable]
public class MatchOptions : DefaultGUI {
	
	public GUIObject bar;
	public Rect rtitle;
	public GUISelect dificultat;
	public GUISelect duracion;
	public GUISelect control;
	public GUIObject bot_restore;
	public GUIObject bot_editor;
	[System.NonSerialized] public static bool bFromComp;
		
	static MatchOptions()  { }
	
	public override void CustomStart() {
		
		title=LocaleManager.getLiteral("Options");
		title_anim=true;
		
		this.bar = new GUIObject("newGUI/fondo_box",TextAnchor.MiddleCenter,0,-50);
		rtitle = new Rect(160 * xp, 0 * yp + bar.rect.yMin, 600 * xp, 40 * yp);
		
		// Defaults when nothing is stored: easy, the second duration option (5 minutes) and normal
		// control.
		int pos_dificultad = PlayerPrefs.GetInt("DifficultyLevel", 0);

		int pos_duracion = PlayerPrefs.GetInt("Duration", 1);
		
		int pos_control = PlayerPrefs.GetInt("Control", 0);

		// Vertical offsets of the three selectors below the top of the box, 60 units apart.
		float ypr = 60;
		float ypi = 120;
		float yps = 180;
		dificultat = new GUISelect(new Rect(220 * xp, bar.rect.yMin + ypr*yp, 500 * xp, 220 * yp),
			new string[] { LocaleManager.getLiteral("easy"), LocaleManager.getLiteral("medium"), LocaleManager.getLiteral("hard") },
			GlobalData.state != GameState.Competition ? pos_dificultad : GlobalData.currentcompetition.dificulty, LocaleManager.getLiteral("Difficulty"));
		// The stored value is the option index 0 to 3, not the number of minutes.
		duracion = new GUISelect(new Rect(220 * xp, bar.rect.yMin + ypi*yp, 500 * xp, 220 * yp),
			new string[] { LocaleManager.getLiteral("num_minutes","num","3") ,LocaleManager.getLiteral("num_minutes","num","5") ,LocaleManager.getLiteral("num_minutes","num","10") ,LocaleManager.getLiteral("num_minutes","num","15")},
			GlobalData.state != GameState.Competition ? pos_duracion : GlobalData.currentcompetition.match_time, LocaleManager.getLiteral("Match duration"));
		control = new GUISelect(new Rect(220 * xp,  bar.rect.yMin + yps*yp, 500 * xp, 220 * yp),
			new string[] { LocaleManager.getLiteral("Normal"), LocaleManager.getLiteral("Kids mode")},
			GlobalData.state != GameState.Competition ? pos_control : GlobalData.currentcompetition.control, LocaleManager.getLiteral("Game control"));
		
		// Tweens a value from 0 to 1 over one second into startAnimUpdate, fading in the box.
		iTween.ValueTo(gameObject,iTween.Hash("from",0.0f,"to",1f,"onupdate","startAnimUpdate","time",1,"easetype","easeOutCubic"));
		has_home_button = true;
		hasFooter = true;
		has_bg=true;
		
	}
	
	public override void startAnimUpdate(float size){
		bar.animAlpha(size);		
	}
	
	public override void CustomUpdate() { }
	
	public override void CustomGUI() {
		bar.draw();
		GUI.Label(rtitle,LocaleManager.getLiteral("Options"),"centeredlabelwhite");
		this.dificultat.draw();
		this.duracion.draw();
		this.control.draw();
	}
	
	public override void CustomPostGUI() {
		if (botPrevCancel.button()) goBack();
		if (botNextOK.button()) {
			// saveState runs before routing, so PlayerPrefs and the global settings change in
			// every state, including competitions.
			saveState();
			fireButtonAnim("next", botNext.rect);
			if (GlobalData.state == GameState.Friendly) {
				jumpScene("match_preview");
			} else if (GlobalData.state == GameState.Options) {
				jumpScene("main_menu");
				GlobalData.state = GameState.Main;
			} else if (GlobalData.state  == GameState.CompetitionCreation) {
				// The chosen settings and season 0 are set before createYear, the result is saved
				// and reloaded, and the state switches to Competition before jumping to its menu.
				Missions.addMission(Missions.create_competition, 1);
				GlobalData.currentcompetition.dificulty = dificultat.selectval;
				GlobalData.currentcompetition.match_time = duracion.selectval;
				GlobalData.currentcompetition.control = control.selectval;
				GlobalData.currentcompetition.season = 0;
				GlobalData.currentcompetition.createYear(database, true, null);
				GlobalData.currentcompetition.save(database);
				GlobalData.currentcompetition.loadCompetitions(database);
				GlobalData.state = GameState.Competition;
				TutorialBeginner.successTutorialState(TutorialBeginner.TUTORIAL_WELCOME);
				jumpScene("competition_menu");	
			} else if (GlobalData.state == GameState.Competition) {
				// Only in this path are the competition's settings overwritten; otherwise the
				// competition keeps its stored values and the screen goes to the match preview.
				if(bFromComp){
					GlobalData.currentcompetition.dificulty = dificultat.selectval;
					GlobalData.currentcompetition.match_time = duracion.selectval;
					GlobalData.currentcompetition.control = control.selectval;
					GlobalData.currentcompetition.save(database);
					bFromComp = false;
					jumpScene("competition_menu");	
				}else{
					jumpScene("match_preview");		
				}					
			}
		}
	}
	
	/// <summary>
	/// Back saves only in Options state; elsewhere the selections are dropped, apart from clearing
	/// bFromComp.
	/// </summary>
	public override void goBack() {
		fireButtonAnim("prev", botPrev.rect);
		if (GlobalData.state == GameState.Friendly) {
		 jumpScene("match_preview");
		} else if (GlobalData.state == GameState.Options) {
			jumpScene("main_menu");	
			saveState();
			GlobalData.state = GameState.Main;
		} else if (GlobalData.state == GameState.Competition) {
			if(bFromComp){
				bFromComp = false;
				jumpScene("competition_menu");	
			}else{
				jumpScene("match_preview");		
			}			
		}else if (GlobalData.state == GameState.CompetitionCreation) {			
			jumpScene("select_team");		
		}
	}
	
	/// <summary>
	/// Writes the same PlayerPrefs keys CustomStart reads, flushes them with Save and passes the
	/// indexes to GlobalData.
	/// </summary>
	public void saveState() {
		PlayerPrefs.SetInt("DifficultyLevel", this.dificultat.selectval);
		PlayerPrefs.SetInt("Duration", this.duracion.selectval);
		PlayerPrefs.SetInt("Control", this.control.selectval);
		PlayerPrefs.Save();
		GlobalData.setDifficult(this.dificultat.selectval);
		GlobalData.setDuration(this.duracion.selectval);
		GlobalData.setControl(this.control.selectval);
	}
}

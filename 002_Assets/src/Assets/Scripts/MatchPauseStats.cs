/*
 * Shows a pause or end-of-match screen with both teams' crests and names over either a statistics
 * table (state 0) or a goal timeline (state 1), switched by two tab buttons. CustomStart lays out
 * every element relative to the background box, CustomGUI draws the content each GUI pass, and
 * CustomPostGUI draws the footer buttons and the end-match confirmation popup on top. Decisions
 * leave the screen through GlobalData flags such as pause_menu_continue, pause_menu_cancel,
 * closeGame and endCloseGameState, and CustomUpdate changes scene once closeGame and gameClosed
 * are both set. Buying extra time opens a popup whose purchase callback, balonesCallback, sets
 * extraTimeState.
 */
using UnityEngine;

[System.Serializable]
public class MatchPauseStats : DefaultGUI {
	public GUIObject box;
	public GUIObject[] guiteams;
	
	public GUIObject escudo1;
	public GUIObject escudo2;
	
	/// <summary>
	/// Rects for the team name labels, placed above the box on the left and right sides.
	/// </summary>
	public Rect local_team_rect;
	public Rect visit_team_rect;
	
	/// <summary>
	/// Centre column of statistic captions; the nine rows start at -70 and step down by 30 to 170,
	/// relative to the box top.
	/// </summary>
	public Rect goles_rect;
	public Rect tiros_rect;
	public Rect pases_rect;
	public Rect fuera_juego_rect;
	public Rect corners_rect;
	public Rect faltas_rect;
	public Rect tarj_amarillas_rect;
	public Rect tarj_rojas_rect;
	public Rect posesion_rect;
	
	/// <summary>
	/// Local team values sit in the same nine rows as the captions, 240 units to the left of the
	/// caption column.
	/// </summary>
	public Rect goles_local_rect;
	public Rect tiros_local_rect;
	public Rect pases_local_rect;
	public Rect fuera_juego_local_rect;
	public Rect corners_local_rect;
	public Rect faltas_local_rect;
	public Rect tarj_amarillas_local_rect;
	public Rect tarj_rojas_local_rect;
	public Rect posesion_local_rect;
	
	/// <summary>
	/// Visiting team values sit in the same rows, 240 units to the right of the caption column.
	/// </summary>
	public Rect goles_visit_rect;
	public Rect tiros_visit_rect;
	public Rect pases_visit_rect;
	public Rect fuera_juego_visit_rect;
	public Rect corners_visit_rect;
	public Rect faltas_visit_rect;
	public Rect tarj_amarillas_visit_rect;
	public Rect tarj_rojas_visit_rect;
	public Rect posesion_visit_rect;
	
	public GUIObject botongoals;
	public GUIObject botonstats;
	public GUIObject botonmore;
	
	public GUIPopUp popSell;
	/// <summary>
	/// Static, so the open state of the confirmation popup is shared by every instance; CustomStart
	/// resets it to false.
	/// </summary>
	[System.NonSerialized]
	public static bool sellPopupOn = false;
	
	public float shrink = 50;
	/// <summary>
	/// Only the x, width and height of these three rects are fixed; CustomGUI rewrites y for each
	/// goal row.
	/// </summary>
	public Rect res_rect;
	public Rect goal_local_rect;
	public Rect goal_visit_rect;
	
	/// <summary>
	/// 0 draws the statistics table and 1 draws the goal list; any other value draws only the
	/// header and the buttons.
	/// </summary>
	public int state;
	public GUIObject botRestart;
	
	/// <summary>
	/// CustomStart creates a first popup, so CustomGUI can read visible and call draw before any
	/// extra-time purchase; pressing botonmore replaces it.
	/// </summary>
	private GUIPopupIAP popupExtraTime;

	[System.NonSerialized]
	protected static GUIObject goldenBallIcon;
	[System.NonSerialized]
	protected static GUILabel goldenBall;

	public override void CustomStart() {
		// Reset so that a choice from an earlier pause is not read again on this screen.
		sellPopupOn = false;
		
		GlobalData.pause_menu_cancel = false;
		GlobalData.pause_menu_continue = false;
		
        has_home_button=false;
		hasFooter=true;
		
		box = new GUIObject("newGUI/fons_matchstats", TextAnchor.MiddleCenter, 0, -30);
		
		// box.rect.yMin is divided by yp here, while the other rects below add offsets multiplied
		// by yp.
		escudo1 = new GUIObject(GlobalData.team1.getEscudoURL(), TextAnchor.UpperCenter, -285, box.rect.yMin/yp - 45);
		escudo2 = new GUIObject(GlobalData.team2.getEscudoURL(), TextAnchor.UpperCenter, 285, box.rect.yMin/yp - 45);
		
		local_team_rect = new Rect(box.rect.xMin + 110*xp, box.rect.yMin+ -128.0f*yp, 300*xp, 300*yp);
		visit_team_rect = new Rect(box.rect.xMax - 410*xp, box.rect.yMin+ -128.0f*yp, 300*xp, 300*yp);
		
		goles_rect = new Rect(box.rect.xMin+220*xp, box.rect.yMin + -70.0f*yp, 250*xp, 300*yp);
		tiros_rect = new Rect(box.rect.xMin+220*xp, box.rect.yMin + -40.0f*yp, 250*xp, 300*yp);
		pases_rect = new Rect(box.rect.xMin+220*xp, box.rect.yMin + -10.0f*yp, 250*xp, 300*yp);
		fuera_juego_rect = new Rect(box.rect.xMin+220*xp, box.rect.yMin + 20.0f*yp, 250*xp, 300*yp);
		corners_rect = new Rect(box.rect.xMin+220*xp, box.rect.yMin + 50.0f*yp, 250*xp, 300*yp);
		faltas_rect = new Rect(box.rect.xMin+220*xp, box.rect.yMin + 80.0f*yp, 250*xp, 300*yp);
		tarj_amarillas_rect = new Rect(box.rect.xMin+220*xp, box.rect.yMin + 110.0f*yp, 250*xp, 300*yp);
		tarj_rojas_rect = new Rect(box.rect.xMin+220*xp, box.rect.yMin + 140.0f*yp, 250*xp, 300*yp);
		posesion_rect = new Rect(box.rect.xMin+220*xp, box.rect.yMin + 170.0f*yp, 250*xp, 300*yp);
		
		goles_local_rect = new Rect(box.rect.xMin-20*xp, box.rect.yMin + -70.0f*yp, 250*xp, 300*yp);
		tiros_local_rect = new Rect(box.rect.xMin-20*xp, box.rect.yMin + -40.0f*yp, 250*xp, 300*yp);
		pases_local_rect = new Rect(box.rect.xMin-20*xp, box.rect.yMin + -10.0f*yp, 250*xp, 300*yp);
		fuera_juego_local_rect = new Rect(box.rect.xMin-20*xp, box.rect.yMin + 20.0f*yp, 250*xp, 300*yp);
		corners_local_rect = new Rect(box.rect.xMin-20*xp, box.rect.yMin + 50.0f*yp, 250*xp, 300*yp);
		faltas_local_rect = new Rect(box.rect.xMin-20*xp, box.rect.yMin + 80.0f*yp, 250*xp, 300*yp);
		tarj_amarillas_local_rect = new Rect(box.rect.xMin-20*xp, box.rect.yMin + 110.0f*yp, 250*xp, 300*yp);
		tarj_rojas_local_rect = new Rect(box.rect.xMin-20*xp, box.rect.yMin + 140.0f*yp, 250*xp, 300*yp);
		posesion_local_rect = new Rect(box.rect.xMin-20*xp, box.rect.yMin + 170.0f*yp, 250*xp, 300*yp);
		
		goles_visit_rect = new Rect(box.rect.xMin+460*xp, box.rect.yMin + -70.0f*yp, 250*xp, 300*yp);
		tiros_visit_rect = new Rect(box.rect.xMin+460*xp, box.rect.yMin + -40.0f*yp, 250*xp, 300*yp);
		pases_visit_rect = new Rect(box.rect.xMin+460*xp, box.rect.yMin + -10.0f*yp, 250*xp, 300*yp);
		fuera_juego_visit_rect = new Rect(box.rect.xMin+460*xp, box.rect.yMin + 20.0f*yp, 250*xp, 300*yp);
		corners_visit_rect = new Rect(box.rect.xMin+460*xp, box.rect.yMin + 50.0f*yp, 250*xp, 300*yp);
		faltas_visit_rect = new Rect(box.rect.xMin+460*xp, box.rect.yMin + 80.0f*yp, 250*xp, 300*yp);
		tarj_amarillas_visit_rect = new Rect(box.rect.xMin+460*xp, box.rect.yMin + 110.0f*yp, 250*xp, 300*yp);
		tarj_rojas_visit_rect = new Rect(box.rect.xMin+460*xp, box.rect.yMin + 140.0f*yp, 250*xp, 300*yp);
		posesion_visit_rect = new Rect(box.rect.xMin+460*xp, box.rect.yMin + 170.0f*yp, 250*xp, 300*yp);
	
		// The stats tab starts with the selected style, to match state 0.
		botonstats = new GUIObject(LocaleManager.getLiteral("STATS"), TextAnchor.UpperCenter, -100, box.rect.yMin/yp - 45, default_skin.GetStyle("buttontactic_select"));
		botongoals = new GUIObject(LocaleManager.getLiteral("GOALS"), TextAnchor.UpperCenter, 100, box.rect.yMin/yp - 45, default_skin.GetStyle("buttontactic" ));
		botonmore = new GUIObject( LocaleManager.getLiteral("extra_time"), TextAnchor.UpperCenter, 0, box.rect.yMax/yp + 20, default_skin.GetStyle("buttontactic") );

		// res_rect shares its x with the caption column, so the running score appears in the
		// centre.
		res_rect = new Rect(box.rect.xMin+220*xp, box.rect.yMin + -70.0f*yp, 250*xp, 300*yp);
		goal_local_rect = new Rect(box.rect.xMin+10*xp, box.rect.yMin + -70.0f*yp, 250*xp, 300*yp);
		goal_visit_rect = new Rect(box.rect.xMin+430*xp, box.rect.yMin + -70.0f*yp, 250*xp, 300*yp);
		
		popSell = new GUIPopUp ( LocaleManager.getLiteral ("End_match"), LocaleManager.getLiteral("Sure_to_delete_game"), LocaleManager.getLiteral("YES"), LocaleManager.getLiteral("NO"), false );

		botRestart = new GUIObject("newGUI/boto_return", TextAnchor.LowerLeft, 95, 10);

		// The first popup has empty texts and a price of "0".
		popupExtraTime = new GUIPopupIAP(this, string.Empty, string.Empty, "0", "coins", "inapp/editor");

		goldenBallIcon = new GUIObject("newGUI/fondo_balones", TextAnchor.UpperRight, 8, 15);
		// The label is placed from userBarGoldenBallIcon's rect, not from goldenBallIcon; its text
		// is refreshed on every pass in CustomGUI.
		goldenBall = new GUILabel( TextAnchor.UpperLeft, formatNumber(string.Empty + GlobalData.golden_balls), "rightlabelblack", userBarGoldenBallIcon.rect.xMin/xp, userBarGoldenBallIcon.rect.yMin/yp + 2, userBarGoldenBallIcon.rect.width/xp-45, userBarGoldenBallIcon.rect.height/yp);
	}

	public override void CustomUpdate() {
		// The jumpingScene check stops jumpScene from being called again on later frames while the
		// scene change is under way.
		if (GlobalData.closeGame && GlobalData.gameClosed && !jumpingScene)
			jumpScene("select_cards");
	}

	public override void CustomGUI(){
		if(jumpingScene)
			return;

		// While the extra-time popup is open, every widget drawn before GUI.enabled is reset near
		// the end is inactive.
		if(popupExtraTime.visible)
			GUI.enabled = false;

		// endCloseGameState is set by the next button in CustomPostGUI once the match has ended,
		// and from then on only the loading view is drawn.
		if(GlobalData.endCloseGameState)
			showLoading();
		else{
			box.draw();

			// Disables the widgets under the confirmation popup that CustomPostGUI draws.
			if(sellPopupOn)
				GUI.enabled = false;

			escudo1.drawShrink(25);
			escudo2.drawShrink(25);
	
			GUI.Label(local_team_rect, GlobalData.team1.name, "leftlabelwhite");
			GUI.Label(visit_team_rect, GlobalData.team2.name, "rightlabelwhite");
			
			if( state == 0 ) {
				GUI.Label(goles_rect, LocaleManager.getLiteral("Goals"), "centeredlabel");
				GUI.Label(tiros_rect, LocaleManager.getLiteral("Shots"), "centeredlabel");
				GUI.Label(pases_rect, LocaleManager.getLiteral("Passes_completed"), "centeredlabel");
				GUI.Label(fuera_juego_rect, LocaleManager.getLiteral("Offsides"), "centeredlabel");
				GUI.Label(corners_rect, LocaleManager.getLiteral("Corners"), "centeredlabel");
				GUI.Label(faltas_rect, LocaleManager.getLiteral("Faults"), "centeredlabel");
				GUI.Label(tarj_amarillas_rect, LocaleManager.getLiteral("Yellow_cards"), "centeredlabel");
				GUI.Label(tarj_rojas_rect, LocaleManager.getLiteral("Red_cards"), "centeredlabel");
				GUI.Label(posesion_rect, LocaleManager.getLiteral("Possession"), "centeredlabel");
				
				// Possession becomes rounded percentages of the combined total, for example 30 and
				// 10 give 75% and 25%; it falls back to 50/50 when the sum is zero or either value
				// is negative.
				float sum_possession = GlobalData.team1.possession+GlobalData.team2.possession;
				float team1_possession = 50, team2_possession = 50;
				
				if( sum_possession > 0 && GlobalData.team1.possession >= 0 && GlobalData.team2.possession >= 0  ) {
					team1_possession = Mathf.Round( GlobalData.team1.possession*100/sum_possession );
					team2_possession = Mathf.Round( GlobalData.team2.possession*100/sum_possession );
				}
				

				GUI.Label(goles_local_rect, GlobalData.team1.goals+"", "centeredlabel");
				// Shots are shown as gateShots/totalShots.
				GUI.Label(tiros_local_rect, GlobalData.team1.gateShots+"/"+GlobalData.team1.totalShots, "centeredlabel");
				GUI.Label(pases_local_rect, GlobalData.team1.successfullPasses+"", "centeredlabel");
				GUI.Label(fuera_juego_local_rect, GlobalData.team1.outsides+"", "centeredlabel");
				GUI.Label(corners_local_rect, GlobalData.team1.corners+"", "centeredlabel");
				GUI.Label(faltas_local_rect, GlobalData.team1.faults+"", "centeredlabel");
				GUI.Label(tarj_amarillas_local_rect, GlobalData.team1.yellowCards+"", "centeredlabel");
				GUI.Label(tarj_rojas_local_rect, GlobalData.team1.redCards+"", "centeredlabel");
				GUI.Label(posesion_local_rect, team1_possession + "%", "centeredlabel");

				GUI.Label(goles_visit_rect, GlobalData.team2.goals+"", "centeredlabel");
				GUI.Label(tiros_visit_rect, GlobalData.team2.gateShots+"/"+GlobalData.team2.totalShots, "centeredlabel");
				GUI.Label(pases_visit_rect, GlobalData.team2.successfullPasses+"", "centeredlabel");
				GUI.Label(fuera_juego_visit_rect, GlobalData.team2.outsides+"", "centeredlabel");
				GUI.Label(corners_visit_rect, GlobalData.team2.corners+"", "centeredlabel");
				GUI.Label(faltas_visit_rect, GlobalData.team2.faults+"", "centeredlabel");
				GUI.Label(tarj_amarillas_visit_rect, GlobalData.team2.yellowCards+"", "centeredlabel");
				GUI.Label(tarj_rojas_visit_rect, GlobalData.team2.redCards+"", "centeredlabel");
				GUI.Label(posesion_visit_rect, team2_possession + "%", "centeredlabel");
			} else if (state == 1) {
				int i;
				// res keeps the running score as goals are replayed in order, for example teams
				// [1,0] give rows "0-1" then "1-1".
				int[] res = new int[2]; res[0] = 0; res[1] =0;
				// The loop length comes from stats_goals_minutes and indexes stats_goals_teams and
				// stats_goals_player with the same i, so these arrays must be at least as long.
				for( i = 0; i < GlobalData.stats_goals_minutes.Length; i++) {
					res[GlobalData.stats_goals_teams[i]]++;
					// Each goal gets its own row, 30 units lower than the last, starting at the
					// same -70 offset as the statistics rows.
					res_rect.y = box.rect.yMin+(-70 + 30*i)*yp;
					goal_local_rect.y = res_rect.y;
					goal_visit_rect.y = res_rect.y;
					GUI.Label(res_rect, res[0] + "-" + res[1], "centeredlabel");
					string name = string.Empty, own_goal = string.Empty;
					// A non-negative player value indexes the scoring team's players; a negative
					// value marks an own goal, and its negation indexes the other team's players,
					// for example -3 for team 0 names team2.players[3].
					if ( GlobalData.stats_goals_teams[i] == 0 ) {
						if(GlobalData.stats_goals_player[i]>=0)
							name = GlobalData.team1.players[GlobalData.stats_goals_player[i]].name;
						else {
							own_goal = " ("+LocaleManager.getLiteral("own_goal")+")";
							name = GlobalData.team2.players[-GlobalData.stats_goals_player[i]].name;
						}
						// The stored time is divided by 60 and shown with a minute mark.
						GUI.Label(goal_local_rect, Player.ShortenName(name) + own_goal + " ("+ (GlobalData.stats_goals_minutes[i]/60)+"')", "centeredlabel");
					} else{
						if(GlobalData.stats_goals_player[i]>=0)
							name = GlobalData.team2.players[GlobalData.stats_goals_player[i]].name;
						else {
							own_goal = " ("+LocaleManager.getLiteral("own_goal")+")";
							name = GlobalData.team1.players[-GlobalData.stats_goals_player[i]].name;
						}
						GUI.Label(goal_visit_rect, Player.ShortenName(name) + own_goal + " ("+ (GlobalData.stats_goals_minutes[i]/60)+"')", "centeredlabel");
					}
				}
			}
	
			// The tab buttons are drawn after the content, so a change of state shows from the
			// next GUI pass on.
			if( botongoals.button() ) {
				state = 1;
				botonstats.st = default_skin.GetStyle("buttontactic");
				botongoals.st = default_skin.GetStyle("buttontactic_select");
			}
			if( botonstats.button() ) {
				state = 0;
				botonstats.st = default_skin.GetStyle("buttontactic_select");
				botongoals.st = default_skin.GetStyle("buttontactic");
			}


			// Extra time is offered only after the match has ended and while the local team is not
			// ahead.
			if (GlobalData.endGameState && GlobalData.team1.goals <= GlobalData.team2.goals)
				if (botonmore.button())
					popupExtraTime = popupBalonesRich( Coins.compra_minutos_partido, "compra_minutos_partido", 0, "coins", "inapp/extratime", string.Empty);

			goldenBallIcon.draw();
			goldenBall.text = formatNumber(string.Empty + GlobalData.golden_balls);
			goldenBall.draw();

			// Re-enabled before the popup is drawn, so the popup itself stays usable while it
			// disables everything behind it.
			GUI.enabled = true;
		
			popupExtraTime.draw();
		}
	}

	public override void CustomPostGUI(){
		if(jumpingScene)
			return;

		// While the confirmation is open, the footer buttons are disabled; a continue request made
		// elsewhere closes it.
		if(sellPopupOn) {
			GUI.enabled = false;
			if(GlobalData.pause_menu_continue)
				sellPopupOn = false;
		}

		// Cancel and restart are offered only while the match is still running, and restart only
		// in competition mode; closeGame is what CustomUpdate waits for, together with gameClosed.
		if (!GlobalData.endGameState) {
			if (botPrevCancel.button())
				sellPopupOn = true;

			if( GlobalData.state == GameState.Competition)
				if(botRestart.button())
					GlobalData.closeGame = true;
		}

		// The button is drawn before pauseState is checked, so it appears even when a click on it
		// does nothing.
		if (botNext.button() && GlobalData.pauseState) {
			if (GlobalData.endGameState) {
				// After the match has ended, continuing switches CustomGUI to the loading view on
				// the next pass.
				GlobalData.endCloseGameState = true;
				showLoading();
			}

			GlobalData.pause_menu_continue = true;
			sellPopupOn = false;
		}
		
		if( sellPopupOn ) {
			// Re-enabled so the popup stays clickable over the disabled footer.
			GUI.enabled = true;
			popSell.draw();
			// Confirming sets pause_menu_cancel and forceLoading but leaves sellPopupOn set.
			if ( popSell.buttonOK() ) {
				GlobalData.pause_menu_cancel = true;
				forceLoading = true;
			}
            if ( popSell.buttonNO() )
                sellPopupOn = false;
		}
	}

	public override void buttonUpdate(Rect r){
		base.buttonUpdate(r);
	}

	/// <summary>
	/// Empty, so a back action does nothing on this screen.
	/// </summary>
	public override void goBack() {
	}

	public void extraTime() {
		// Only sets the flag; this class shows no code that reads it.
		GlobalData.extraTimeState = true;
	}

	public override void balonesCallback(){
		// Only the extra-time purchase grants extra time here; the base callback still runs for
		// every referer.
		if (referer_popGoldenBalls == "compra_minutos_partido")
			extraTime();

		base.balonesCallback();
	}
}

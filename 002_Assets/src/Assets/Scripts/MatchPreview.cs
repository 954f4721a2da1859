/*
 * Builds the pre-match screen for two teams. CustomStart loads and orders both squads, picks which
 * team sits on the left, caches a rendered face for players, and creates the widgets and the
 * games-left badge. CustomUpdate dresses the two captain models once. CustomGUI draws the matchup
 * and routes the tactic, lineup, options, shirt and quick-result buttons. CustomPostGUI handles
 * back and next, the games-left countdown and the buy-matches popup. Fields such as team1, team2,
 * lineup_ok and popupGames are filled in CustomStart and read by every later call, so it must run
 * first.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class MatchPreview : DefaultGUI {

	public GUIObject logo;
	public GUIObject banda;
	public GUIObject bandera1;
	public GUIObject bandera2;
	public GUIObject player1;
	public GUIObject bot_tactic;
	public GUIObject bot_lineup;
	public GUIObject bot_options;
	public GUIObject p1_next;
	public GUIObject p1_prev;
	public GUIObject p2_next;
	public GUIObject p2_prev;

	/// <summary>
	/// Captain models of the displayed teams; custome1 and custome2 dress them on the "player 1"
	/// and "player 2" objects, while custome3 on "player 3" is used here only to render faces in
	/// CustomStart.
	/// </summary>
	public Player captain1;
	public Player captain2;
	public PlayerCustomization custome1;
	public PlayerCustomization custome2;
	public PlayerCustomization custome3;
	public GUIObject p1_shirt;
	public GUIObject p2_shirt;
	public GUIObject change1;
	public GUIObject change2;
	public GUILabel team1_name;
	public GUILabel team2_name;
	public GUILabel vs_name;
	public GUILabel	avg_name;
	public GUIStars	starsaverage;
	public GUILabel	avg_name2;
	public GUIStars	starsaverage2;

	public GameObject textgen;
	public GUIObject modo_resultado;

	/// <summary>
	/// Sub-rectangles of the games-left badge for the count, the title and the countdown, placed in
	/// CustomStart by fixed fractions of games_left.rect.
	/// </summary>
	Rect games_left_num_rect;
	Rect games_left_tit_rect;
	Rect games_left_time_rect;
	GUIObject games_left;
	/// <summary>
	/// Local copy of the available games; the countdown in CustomPostGUI increments it and saves it
	/// under "GamesLeftNum", while spending in CustomGUI goes through GlobalData.
	/// </summary>
	int games_left_num;

	int games_left_limit = GlobalData.default_games_left_limit;
	string games_left_last_time = string.Empty;
	/// <summary>
	/// Start of the current 1800-second refill period, parsed from "GamesLeftLastTime" and reset
	/// each time a game is added.
	/// </summary>
	DateTime last_time;

	bool repairPopupOn = false;
	public GUIPopUp popRepair;
	bool lineup_ok = false;
	bool started = false;

	/// <summary>
	/// Static, so it outlives this screen: outside competitions both teams are auto-ordered only on
	/// the first start until something clears the flag.
	/// </summary>
	[System.NonSerialized]
	public static bool myAutoLineupDone = false;

	Team team1, team2;
	/// <summary>
	/// First-leg goals in display order; -1 means no count is appended to the team name label.
	/// </summary>
	int goals_1_ida, goals_2_ida;

	Texture2D faceTexture;
	public GameObject cameraFace;
	GUIPopupBuyMatches popupGames;

	public override void  CustomStart ()
	{
		started = false;
		// Competition data is keyed by the competition id; every other mode uses 0.
		int compid = (GlobalData.state == GameState.Competition ? GlobalData.currentcompetition.id : 0);
		GlobalData.team1.loadPlayers(database, compid);
		GlobalData.team2.loadPlayers(database, compid);

		// The saved tactic value is used as an index into the array from loadTactics to pick the
		// formation for ordering team1.
		int tactic = PlayerPrefs.GetInt("TacticSelected", 0);
		Tactic[] tactics = Tactic.loadTactics();

		if(GlobalData.state == GameState.Competition)
		{
			// A first player with lineup 0 is taken to mean no lineup is stored for this
			// competition yet, so team1 is ordered by the chosen tactic and saved; team2 is
			// reordered on every start.
			if(GlobalData.team1.players[0].lineup == 0)
			{
				GlobalData.team1.orderPlayersTactic(database, GlobalData.currentcompetition.id, tactics[tactic].name);
				SelectLineup.saveLineup(database, GlobalData.team1);
			}
			GlobalData.team2.orderPlayersTactic(database, GlobalData.currentcompetition.id);
		}
		else if(!myAutoLineupDone)
		{
			GlobalData.team1.orderPlayersTactic(database, -1, tactics[tactic].name);
			GlobalData.team2.orderPlayersTactic(database, -1);
			myAutoLineupDone = true;
		}

		// When local_team is 1, GlobalData.team1 is shown on the left as team1; otherwise the
		// teams and their first-leg goals swap sides, so goals 2 and 0 with local_team 2 display
		// as 0 on the left and 2 on the right.
		if(GlobalData.local_team == 1)
		{
			team1 = GlobalData.team1;
			team2 = GlobalData.team2;
			goals_1_ida = GlobalData.goals_1_ida;
			goals_2_ida = GlobalData.goals_2_ida;
		}
		else
		{
			team2 = GlobalData.team1;
			team1 = GlobalData.team2;
			goals_1_ida = GlobalData.goals_2_ida;
			goals_2_ida = GlobalData.goals_1_ida;
		}

		GlobalData.last_winner = 0;
		// lineup_ok checks GlobalData.team1, not the displayed team1, and drives the pulsing
		// lineup button and the repair popup.
		lineup_ok = GlobalData.team1.checkPlayersCanPlay();
		captain1 = Player.loadCaptain(database, team1.id);
		captain2 = Player.loadCaptain(database, team2.id);
		custome1 = new PlayerCustomization(textgen, GameObject.Find("player 1"));
		custome2 = new PlayerCustomization(textgen, GameObject.Find("player 2"));
		custome3 = new PlayerCustomization(textgen, GameObject.Find("player 3"));

		int skin_id;
		skin_id = (GlobalData.state == GameState.Competition ? GlobalData.currentcompetition.id : 0);

		// Faces are baked here: each player is dressed on custome3, cameraFace renders into its
		// target texture, ReadPixels copies the active render texture into faceTexture, and the
		// result is cached under the player id and skin id. The active render texture and ambient
		// light are saved first and restored after both loops.
		faceTexture = new Texture2D(128,128);
		RenderTexture saveActive = RenderTexture.active;

		Color saveAmb = RenderSettings.ambientLight;

		RenderTexture.active = cameraFace.GetComponent<Camera>().targetTexture;

		// For team1 every entry of all_players is cached; for team2 only the players array.
		for(int i=0;i<GlobalData.team1.all_players.Length;i++)
		{
			custome3.setPlayerCostume(GlobalData.team1.all_players[i], GlobalData.team1, skin_id, false);
			cameraFace.GetComponent<Camera>().Render();
			faceTexture.ReadPixels(new Rect(0, 0, cameraFace.GetComponent<Camera>().targetTexture.width, cameraFace.GetComponent<Camera>().targetTexture.height), 0, 0);
			faceTexture.Apply();
			TextureFaceGen.setCachedTexture(GlobalData.team1.all_players[i].id,skin_id,faceTexture);
		}

		for(int i=0;i<GlobalData.team2.players.Length;i++)
		{
			custome3.setPlayerCostume(GlobalData.team2.players[i], GlobalData.team2, skin_id, false);
			cameraFace.GetComponent<Camera>().Render();
			faceTexture.ReadPixels(new Rect(0, 0, cameraFace.GetComponent<Camera>().targetTexture.width, cameraFace.GetComponent<Camera>().targetTexture.height), 0, 0);
			faceTexture.Apply();
			TextureFaceGen.setCachedTexture(GlobalData.team2.players[i].id,skin_id,faceTexture);
		}

		RenderTexture.active = saveActive;
		RenderSettings.ambientLight = saveAmb;

		logo = new GUIObject("newGUI/logo_striker_soccer",TextAnchor.UpperCenter,0,10,null); 
		banda = new GUIObject("newGUI/pastilla_tria_camisetas",TextAnchor.MiddleCenter,0,0,null,960); 
		bandera1 = new GUIObject(team1.getEscudoURL(),TextAnchor.MiddleLeft,260,-80,null);
		bandera2 = new GUIObject(team2.getEscudoURL(),TextAnchor.MiddleRight,260,-80,null);
		player1 = new GUIObject(TextAnchor.MiddleLeft,-140,0,1200,600,true);
		p1_shirt = new GUIObject("newGUI/boton_shirt_petit",TextAnchor.MiddleLeft,30,-50,null);
		p2_shirt = new GUIObject("newGUI/boton_shirt_petit",TextAnchor.MiddleRight,30,-50,null);

		// Friendly matches offer a change button per team; other modes show each team's average as
		// stars instead, parsed to an int.
		if(GlobalData.state == GameState.Friendly)
		{
			change1 = new GUIObject(LocaleManager.getLiteral("Change"),TextAnchor.MiddleLeft,250,65,default_skin.GetStyle("buttontactic"));
			change2 = new GUIObject(LocaleManager.getLiteral("Change"),TextAnchor.MiddleRight,250,65,default_skin.GetStyle("buttontactic"));
		}
		else
		{
			avg_name = new GUILabel(LocaleManager.getLiteral("Avg"),"leftlabelblack",-265,30,50,20);
			starsaverage = new GUIStars(TextAnchor.MiddleCenter,-150,40,UnityScript.Lang.UnityBuiltins.parseInt(team1.average));
			avg_name2 = new GUILabel(LocaleManager.getLiteral("Avg"),"leftlabelblack",220,30,50,20);
			starsaverage2 = new GUIStars(TextAnchor.MiddleCenter,125,40,UnityScript.Lang.UnityBuiltins.parseInt(team2.average));
		}

		// With goals_1_ida 3 the left label reads the short name, a newline and "(3)".
		team1_name = new GUILabel(team1.short_name +
			(goals_1_ida != -1 ? "\n("+goals_1_ida+")" : ""),
			"centeredlabel",-225,-20,140,30);

		team2_name = new GUILabel(team2.short_name +
			(goals_2_ida != -1 ? "\n("+goals_2_ida+")" : ""),
			"centeredlabel",85,-20,140,30);

		vs_name = new GUILabel("VS","leftlabelblack",0,-50,120,30);

		// Fades the flags and band in: iTween calls startAnimUpdate with values from 0 to 1 over
		// one second.
		iTween.ValueTo(gameObject, iTween.Hash("from",0f,"to",1f,"onupdate","startAnimUpdate","time", 1f, "easetype", "easeOutCubic"));
		back_button = "main_menu";
		bot_tactic = new GUIObject(LocaleManager.getLiteral("Tactic"),TextAnchor.LowerCenter,-200,90,default_skin.GetStyle("buttontactic"));
		// While the lineup is invalid the lineup button uses the "_select" style variant.
		bot_lineup = new GUIObject(LocaleManager.getLiteral("Lineup"),TextAnchor.LowerCenter,0,90,default_skin.GetStyle("buttontactic" + (!lineup_ok ? "_select" : "")));
		bot_options = new GUIObject(LocaleManager.getLiteral("Options"),TextAnchor.LowerCenter,200,90,default_skin.GetStyle("buttontactic"));
		// When the teams are similar the right team switches to its second shirt.
		if(team1.similarTo(team2)) team2.selected_shirt = 1;
		setBallButton();
		popRepair = new GUIPopUp(LocaleManager.getLiteral("Alert"),LocaleManager.getLiteral("Players_lineup_cant_play"),LocaleManager.getLiteral("OK"),LocaleManager.getLiteral("Lineup"),false);
		modo_resultado = new GUIObject("newGUI/boton_ball", TextAnchor.UpperRight, 20, 20, null);

		has_home_button = false;
		has_bg = true;
		hasFooter = true;
		has_corners = true;

		// Tutorial steps highlight the lineup button or, for TUTORIAL_LESIONADOS, the quick-result
		// button in test mode and the next button otherwise.
		if(TutorialBeginner.current_tutorial == TutorialBeginner.TUTORIAL_ALINEACION || TutorialBeginner.current_tutorial == TutorialBeginner.TUTORIAL_TITULAR_CANSADO)
		{
			bot_lineup.setTutorial(true, tutorial_state);
			setTutorialText(TutorialBeginner.getStringTutorial("",TutorialBeginner.TUTORIAL_ALINEACION,true));
		}
		else if(TutorialBeginner.current_tutorial == TutorialBeginner.TUTORIAL_LESIONADOS)
		{
			if(GlobalData.TestMode)
				modo_resultado.setTutorial(true, tutorial_state);
			else
				botNext.setTutorial(true, tutorial_state);
			setTutorialText(LocaleManager.getLiteral("tutorial_ingame_play_game"));
		}

		games_left = new GUIObject("newGUI/games_left",TextAnchor.LowerRight,5,5,null);

		games_left_num_rect = new Rect(games_left.rect.x + games_left.rect.width* 0 / 234,
									   games_left.rect.y + games_left.rect.height* 6 / 83,
									   games_left.rect.width* 72 / 234,
									   games_left.rect.height* 72 / 83);
		
		games_left_tit_rect = new Rect(games_left.rect.x + games_left.rect.width* 70 / 234 ,
									   games_left.rect.y + games_left.rect.height* 12 / 83,
									   games_left.rect.width* 91 / 234,
									   games_left.rect.height* 31 / 83 );
		
		games_left_time_rect = new Rect(games_left.rect.x + games_left.rect.width* 70 / 234,
									    games_left.rect.y + games_left.rect.height* 44 / 83,
									    games_left.rect.width* 91 / 234,
									    games_left.rect.height* 31 / 83);

		games_left_num = GlobalData.getCurrentGamesLeft();

		games_left_limit = PlayerPrefs.GetInt("GamesLeftLimit", GlobalData.default_games_left_limit);
		games_left_last_time = PlayerPrefs.GetString("GamesLeftLastTime", string.Empty);
		// GamesLeftLastTime is written in "yyyy-MM-dd H:mm:ss" form by CustomPostGUI when a refill
		// period completes.
		last_time = DateTime.Parse(games_left_last_time);

		popupGames = new GUIPopupBuyMatches(last_time);
	}

	/// <summary>
	/// iTween callback; size runs from 0 to 1 and sets the alpha of both flags and the band.
	/// </summary>
	public override void  startAnimUpdate (float size)
	{
		bandera1.animAlpha(size);
		bandera2.animAlpha(size);
		banda.animAlpha(size);
	}
	
	public override void CustomUpdate()
	{
		// started is cleared in CustomStart, so the two captains are dressed on the first update
		// after each start, using the same competition-or-0 id as the face cache.
		if(!started)
		{
			custome1.setPlayerCostume(captain1, team1, (GlobalData.state == GameState.Competition ? GlobalData.currentcompetition.id : 0), false);
			custome2.setPlayerCostume(captain2, team2, (GlobalData.state == GameState.Competition ? GlobalData.currentcompetition.id : 0), false);
			started = true;
		}
	}
	
	public override void  CustomGUI ()
	{
		if( jumpingScene )
			return;
		
		// While the buy-matches popup is open every widget is drawn disabled; GUI.enabled is set
		// back to true near the end of CustomPostGUI.
		if(popupGames.visible)
			GUI.enabled = false;

		logo.draw();
		banda.draw();
		bandera1.drawShrink(10);
		bandera2.drawShrink(10);
		player1.draw();

		if(GlobalData.state == GameState.Friendly)
		{
			// Both change buttons open select_competition and differ only in the state they store:
			// Friendly for the left team, Friendly2 for the right.
			if(change1.button())
			{
				GlobalData.state = GameState.Friendly;
				jumpScene("select_competition");
			}
			if(change2.button())
			{
				GlobalData.state = GameState.Friendly2;
				jumpScene("select_competition");
			}
		}
		else
		{
			avg_name.draw();
			starsaverage.draw();
			avg_name2.draw();
			starsaverage2.draw();
		}
		
		team1_name.draw();
		team2_name.draw();
		vs_name.draw();
		
		if(bot_tactic.button())
			jumpScene("select_tactic");

		float value=0;

		// An invalid lineup makes the button pulse: value swings between -10 and 0 as the cosine
		// runs from 1 to -1, and buttonShrink receives it each frame.
		if(!lineup_ok)
			value=-5*(1 + Mathf.Cos(Time.time*10));

		if(bot_lineup.buttonShrink(value))
		{
			TutorialBeginner.successTutorialState(TutorialBeginner.TUTORIAL_ALINEACION);
			jumpScene("select_lineup");
		}
		
		if(bot_options.button())
			jumpScene("match_options");
		
		// Test-mode shortcut: with no games left it opens the store with type 0 and this scene as
		// the return target; otherwise it spends one game and simulates the result in playMatch.
		if(GlobalData.TestMode)
		if(modo_resultado.button())
		{
			// MODE RESULT
			if(GlobalData.getCurrentGamesLeft() < 1)
			{
				Store.selected_type = 0;
				Store.prev_scene="match_preview";
				jumpScene("store",true);
			}
			else
			{
				GlobalData.spendGameLeft();
				TutorialBeginner.successTutorialState(TutorialBeginner.TUTORIAL_LESIONADOS);
				forceLoading = true;
				StartCoroutine(playMatch());
			}
		}
		
		// Shirts cycle 0, 1, 0. When both sides are the same team the other side is forced to the
		// opposite shirt: team1 moving to 1 while team2 wears 1 sets team2 to 0, and that captain
		// is redressed too.
		if(p1_shirt.button())
		{
			team1.selected_shirt++;
			if(team1.selected_shirt > 1)
				team1.selected_shirt =  0;
			
			if(team1.id == team2.id && team1.selected_shirt == team2.selected_shirt)
			{
				team2.selected_shirt = 1 - team1.selected_shirt;
				custome2.setPlayerCostume(captain2, team2, (GlobalData.state == GameState.Competition ? GlobalData.currentcompetition.id : 0), false);
			}

			custome1.setPlayerCostume(captain1, team1, (GlobalData.state == GameState.Competition ? GlobalData.currentcompetition.id : 0), false);
		}
		if(p2_shirt.button())
		{
			team2.selected_shirt++;
			if(team2.selected_shirt > 1)
				team2.selected_shirt =  0;
			
			if(team1.id == team2.id && team1.selected_shirt == team2.selected_shirt)
			{
				team1.selected_shirt = 1 - team2.selected_shirt;
				custome1.setPlayerCostume(captain1, team1, (GlobalData.state == GameState.Competition ? GlobalData.currentcompetition.id : 0), false);
			}

			custome2.setPlayerCostume(captain2, team2, (GlobalData.state == GameState.Competition ? GlobalData.currentcompetition.id : 0), false);
		}

		// The repair popup is opened by the next button when the lineup is invalid; its NO button
		// leads to select_lineup.
		if(repairPopupOn)
		{
			popRepair.draw();
			if(popRepair.buttonNO())
				jumpScene("select_lineup");
		}
		
	}
	
	public override void CustomPostGUI()
	{
		if(popupGames.visible)
			GUI.enabled = false;
		
		if(botPrev.button()) goBack();

		if(!popupGames.visible)
		{
			// With DurationMinutes 1 an arrow bobs above the next button, its height following
			// sin(Time.time*10) scaled by yp.
			if(GlobalData.DurationMinutes == 1)
			{
				flecha_tutorial.rect.x = botNext.rect.x;
				flecha_tutorial.rect.y = botNext.rect.y - flecha_tutorial.rect.height*1.1f - 10*yp*Mathf.Sin(Time.time * 10);
				flecha_tutorial.draw();
			}

			if(botNext.button())
			{
				fireButtonAnim("next",botNext.rect);

				TutorialBeginner.successTutorialState(TutorialBeginner.TUTORIAL_LESIONADOS);
			
				// Next checks in order: an invalid lineup shows the repair popup, no games left
				// shows the buy popup, DurationMinutes 1 jumps to the scene from goToPlayMatch,
				// and anything else goes to select_cards.
				if(!lineup_ok)
					repairPopupOn = true;
				else if(GlobalData.getCurrentGamesLeft() < 1)
				{
					popupGames.visible = true;
					popupGames.createGUI();
				}
				else if(GlobalData.DurationMinutes == 1)
					jumpScene(GlobalData.goToPlayMatch());
				else
					jumpScene("select_cards");
			}
		}

		// The badge opens the buy popup only while the increase_limit preference is 0.
		if(games_left.button() && PlayerPrefs.GetInt(InAppPayments.increase_limit, 0) == 0)
		{
			popupGames.createGUI();
			popupGames.visible = true;
		}
			
		GuiStaticFunctions.default_color = Color.black;
		GuiStaticFunctions.showLabel(games_left_num_rect.x, games_left_num_rect.y, games_left_num_rect.width, games_left_num_rect.height, 40, string.Empty + games_left_num, true, GuiStaticFunctions.style_40);
		GuiStaticFunctions.default_color = Color.white;
		GuiStaticFunctions.showLabel(games_left_tit_rect.x, games_left_tit_rect.y, games_left_tit_rect.width, games_left_tit_rect.height, 24, LocaleManager.getLiteral("Games left"), true, GuiStaticFunctions.style_24);

		// At or above the limit the badge shows "Full"; otherwise it counts down what remains of
		// 1800 seconds since last_time.
		if(games_left_num >= games_left_limit)
			GuiStaticFunctions.showLabel(games_left_time_rect.x, games_left_time_rect.y, games_left_time_rect.width, games_left_time_rect.height, 24, LocaleManager.getLiteral("Full"), true, GuiStaticFunctions.style_24);
		else
		{
			double secs = (DateTime.Now.Subtract(last_time)).TotalSeconds;
			secs = 1800 - secs;

			// When the period runs out exactly one game is added, a new period starts from now,
			// and the count and time are saved to PlayerPrefs.
			if(secs <= 0)
			{
				secs = 1800;
				last_time = DateTime.Now;
				games_left_num++;
				games_left_last_time = last_time.ToString("yyyy-MM-dd H:mm:ss");
				PlayerPrefs.SetInt("GamesLeftNum", games_left_num);
				PlayerPrefs.SetString("GamesLeftLastTime", last_time.ToString("yyyy-MM-dd H:mm:ss"));
				PlayerPrefs.Save();
			}

			// The remainder splits into zero-padded minutes and seconds: 600 seconds elapsed
			// leaves 1200, shown as "20:00"; 65 left shows "01:05".
			int min = (int) Mathf.Floor( (float)(secs/60));
			secs = secs - min*60;
			int sec = (int) Mathf.Floor( (float)secs);

			GuiStaticFunctions.showLabel(games_left_time_rect.x, games_left_time_rect.y, games_left_time_rect.width, games_left_time_rect.height, 24, (min>=10?"":"0") + min + ":" + (sec>=10?"":"0") + sec, true, GuiStaticFunctions.style_24);
		}

		// Re-enabled before the popup is drawn so the popup itself stays usable.
		GUI.enabled = true;
		
		popupGames.draw();
	}
	
	/// <summary>
	/// Friendly stores Friendly2 and returns to main_menu; Competition returns to competition_menu;
	/// in any other state only the button animation fires.
	/// </summary>
	public override void  goBack ()
	{
		fireButtonAnim("prev",botPrev.rect);
		if(GlobalData.state == GameState.Friendly)
		{
			GlobalData.state = GameState.Friendly2;
			jumpScene("main_menu");
		}
		else if(GlobalData.state == GameState.Competition)
			jumpScene("competition_menu");
	}
	
	/// <summary>
	/// Waits one frame, then resets the penalty winner, generates a random result with arguments 0
	/// and 0, and ends the match.
	/// </summary>
	public IEnumerator playMatch ()
	{
		yield return null;

		GlobalData.penalty_winner = 0;
		GlobalData.playMatchRandomResultado(0,0);
		GlobalData.EndMatch();
	}
}

/*
 * Shows the post-match summary: both crests and team names, the final score with any first-leg
 * score in brackets, and two captain models looping a celebration, disappointment or idle
 * animation according to the winner. CustomStart copies the match data from GlobalData, mirroring
 * it when the local team is team 2 so the local side fills the left-hand slots, builds every
 * widget and, for competition matches, starts the earnings counters and a coroutine that submits a
 * record. CustomGUI then moves the earnings rows through phases 1 to 4, each waiting for the
 * previous counter to stop. Phase 5 means finished, and only then does the next button call
 * goBack, which picks the following scene.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class SummaryMatch : DefaultGUI {

	public DefaultGUI.GUIObject box;//pastilla sumario
	public DefaultGUI.GUIObject banda;//tria
	public DefaultGUI.GUIObject bandera1;
	public DefaultGUI.GUIObject bandera2;
	public DefaultGUI.GUIObject player1;
	public Rect labelr;//rect del resultado
	public DefaultGUI.GUIObject p1_next;
	public DefaultGUI.GUIObject p1_prev;
	public DefaultGUI.GUIObject p2_next;
	public DefaultGUI.GUIObject p2_prev;
	public Player captain1;
	public Player captain2;
	public PlayerCustomization custome1;
	public PlayerCustomization custome2;
	public GameObject textgen;
	public DefaultGUI.GUIObject logo_comp;
	public DefaultGUI.GUIObject fondo_result1;
	public DefaultGUI.GUIObject fondo_result2;
	public Rect result1;
	public Rect ticket1;
	public Rect goals1;
	public Rect yellow1;
	public Rect red1;
	public Rect total1;
	public Rect ranking1;
	public Rect ranking2;
	public Rect result2;
	public DefaultGUI.GUIGold ticket2;
	public DefaultGUI.GUIGold goals2;
	public DefaultGUI.GUIGold yellow2;
	public DefaultGUI.GUIGold red2;
	public DefaultGUI.GUIGold total2;
	private DefaultGUI.GUIObject estrella_rank;
	private bool started;
	public DefaultGUI.GUIObject bot_rematch;

	private Team team1;
	private Team team2;
	private int goals_1_ida;
	private int goals_2_ida;
	private int goals_1;
	private int goals_2;
	public string name_stadium = string.Empty;
	/// <summary>
	/// Winning side in this screen's own left/right order after any mirroring: 1 is left, 2 is
	/// right, and any other value plays the idle animations.
	/// </summary>
	public int last_winner = 0;
	/// <summary>
	/// Step of the earnings animation: 1 to 4 are active steps, and 5 means finished, which also
	/// unlocks the next button.
	/// </summary>
	private int fase;
	
	public override void CustomStart()
	{
		// Lets CustomUpdate apply the costumes exactly once, on its first call.
		this.started = false;
		if (GlobalData.local_team == 1)
		{
			this.team1 = GlobalData.team1;
			this.team2 = GlobalData.team2;
			this.goals_1_ida = GlobalData.goals_1_ida;
			this.goals_2_ida = GlobalData.goals_2_ida;
			this.goals_1 = GlobalData.goals_1;
			this.goals_2 = GlobalData.goals_2;
			this.last_winner = GlobalData.last_winner;
		}
		else
		{
			// Mirrors the data so the local team becomes team1. 3 - last_winner swaps the sides,
			// so 1 becomes 2 and 2 becomes 1, while 0 becomes 3 and still falls into the idle
			// branch.
			this.team2 = GlobalData.team1;
			this.team1 = GlobalData.team2;
			this.goals_1_ida = GlobalData.goals_2_ida;
			this.goals_2_ida = GlobalData.goals_1_ida;
			this.goals_1 = GlobalData.goals_2;
			this.goals_2 = GlobalData.goals_1;
			this.last_winner = 3 - GlobalData.last_winner;
		}
		GameObject player1 = GameObject.Find("player 1");
		GameObject player2 = GameObject.Find("player 2");
		this.captain1 = Player.loadCaptain(DefaultGUI.database, this.team1.id);
		this.captain2 = Player.loadCaptain(DefaultGUI.database, this.team2.id);
		this.custome1 = new PlayerCustomization(this.textgen, player1);
		this.custome2 = new PlayerCustomization(this.textgen, player2);

		this.box = new DefaultGUI.GUIObject("newGUI/pastilla_summary", TextAnchor.MiddleCenter, 0, 120, null);
		// Raises the band by 90 units to make room for the earnings box, which is only drawn in
		// competition matches; other modes keep it centred.
		float y_pos = -90;
		if (GlobalData.state != GameState.Competition)
		{
			y_pos = 0;
		}
		this.bot_rematch = new DefaultGUI.GUIObject(LocaleManager.getLiteral("Rematch"), TextAnchor.LowerCenter, 0, 90, DefaultGUI.default_skin.GetStyle("buttontactic"));
		this.banda = new DefaultGUI.GUIObject("newGUI/pastilla_tria_camisetas", TextAnchor.MiddleCenter, 0, y_pos, null, 960);
		this.bandera1 = new DefaultGUI.GUIObject(this.team1.getEscudoURL(), TextAnchor.MiddleLeft, 180, y_pos, null);
		this.bandera2 = new DefaultGUI.GUIObject(this.team2.getEscudoURL(), TextAnchor.MiddleRight, 180, y_pos, null);
		this.player1 = new DefaultGUI.GUIObject(TextAnchor.MiddleLeft, -140, y_pos+40, 1200, 600, true);
		this.fondo_result1 = new DefaultGUI.GUIObject("newGUI/fondo_resultado_summary", TextAnchor.MiddleCenter, -132, y_pos-3, null);
		this.fondo_result2 = new DefaultGUI.GUIObject("newGUI/fondo_resultado_summary", TextAnchor.MiddleCenter, 135, y_pos-3, null);
		
		
		// The animation choice uses last_winner before the penalty result below replaces the
		// displayed goals.
		if (this.last_winner == 1)
		{
			player1.animation.Play("celebration");
			player1.animation.wrapMode = WrapMode.Loop;
			player2.animation.Play("deception");
			player2.animation.wrapMode = WrapMode.Loop;
		}
		else if (this.last_winner == 2)
		{
			player2.animation.Play("celebration");
			player2.animation.wrapMode = WrapMode.Loop;
			player1.animation.Play("deception");
			player1.animation.wrapMode = WrapMode.Loop;
		}
		else
		{
			player2.animation.Play("idle");
			player2.animation.wrapMode = WrapMode.Loop;
	
			player1.animation.Play("idle");
			player1.animation.wrapMode = WrapMode.Loop;
		}

		// After a shoot-out, the large score shows the penalty tally instead of the goals in open
		// play.
		if (GlobalData.state == GameState.Penalties)
		{
			int[] result = GlobalData.getPenaltyResult();
			this.goals_1 = result[0];
			this.goals_2 = result[1];
		}
		// These rects are derived from box and banda, so both must be built first. Label rows sit
		// 30 scaled units in from the box edge, spaced 30 units apart (45 to 105), with total and
		// ranking set further down.
		this.result1 = new Rect(box.rect.xMin + 100 * DefaultGUI.xp, banda.rect.yMin, box.rect.width - 200 * DefaultGUI.xp, banda.rect.height);
		this.ticket1 = new Rect(box.rect.xMin + 30 * DefaultGUI.xp, box.rect.yMin + 15 * DefaultGUI.yp, 300 * DefaultGUI.xp, 18 * DefaultGUI.yp);
		this.goals1 = new Rect(box.rect.xMin + 30 * DefaultGUI.xp, box.rect.yMin + 45 * DefaultGUI.yp, 300 * DefaultGUI.xp, 18 * DefaultGUI.yp);
		this.yellow1 = new Rect(box.rect.xMin + 30 * DefaultGUI.xp, box.rect.yMin + 75 * DefaultGUI.yp, 300 * DefaultGUI.xp, 18 * DefaultGUI.yp);
		this.red1 = new Rect(box.rect.xMin + 30 * DefaultGUI.xp, box.rect.yMin + 105 * DefaultGUI.yp, 300 * DefaultGUI.xp, 18 * DefaultGUI.yp);
		this.total1 = new Rect(box.rect.xMin + 30 * DefaultGUI.xp, box.rect.yMin + 140 * DefaultGUI.yp, 300 * DefaultGUI.xp, 18 * DefaultGUI.yp);
		this.ranking1 = new Rect(box.rect.xMin + 30 * DefaultGUI.xp, box.rect.yMin + 175 * DefaultGUI.yp, 300 * DefaultGUI.xp, 18 * DefaultGUI.yp);
		// GUIGold takes design units rather than pixels, so the box edges are divided back by xp
		// and yp. Each value sits 90 units left of the box's right edge, on the same rows as the
		// labels.
		this.ticket2 = new DefaultGUI.GUIGold("0", box.rect.xMax/DefaultGUI.xp -90, box.rect.yMin/DefaultGUI.yp + 15, 60, 18);
		this.goals2 = new DefaultGUI.GUIGold("0", box.rect.xMax/DefaultGUI.xp -90, box.rect.yMin/DefaultGUI.yp + 45, 60, 18);
		this.yellow2 = new DefaultGUI.GUIGold("0", box.rect.xMax/DefaultGUI.xp -90, box.rect.yMin/DefaultGUI.yp + 75, 60, 18);
		this.red2 = new DefaultGUI.GUIGold("0", box.rect.xMax/DefaultGUI.xp -90, box.rect.yMin/DefaultGUI.yp + 105, 60, 18);
		this.total2 = new DefaultGUI.GUIGold("0", box.rect.xMax/DefaultGUI.xp -90, box.rect.yMin/DefaultGUI.yp + 140, 60, 18);
		this.estrella_rank = new DefaultGUI.GUIObject("newGUI/estrella_ranking", TextAnchor.UpperLeft, (box.rect.xMax/DefaultGUI.xp) - 95, (box.rect.yMin/DefaultGUI.yp) + 165, null);
		this.ranking2 = new Rect(box.rect.xMax - 100 * DefaultGUI.xp, box.rect.yMin + 175 * DefaultGUI.yp, 70 * DefaultGUI.xp, 18 * DefaultGUI.yp);

		this.ticket2.style = "rightlabelblack";
		this.goals2.style = "rightlabelblack";
		this.yellow2.style = "rightlabelblack";
		this.red2.style = "rightlabelblack";
		this.total2.style = "rightlabelblack";

		if (GlobalData.state == GameState.Competition)//partit de lliga
		{
			// Counters start at 0. Income and total begin rising together, and phase 1 waits for
			// the income counter to finish.
			this.ticket2.Text("0");
			this.goals2.Text("0");
			this.yellow2.Text("0");
			this.red2.Text("0");
			this.total2.Text("0");
			this.ticket2.setSubiendo(GlobalData.matchCash.entrance);
			this.fase = 1;
			// total2 rises on its own here, but while fase is below 5 CustomGUI overwrites its
			// text every frame with the sum of the four counters.
			this.total2.setSubiendo(GlobalData.matchCash.total());
			StartCoroutine(this.addPointsMatch());
		}
		else
		{
			// Outside competitions there is no earnings tally, so the screen starts already
			// finished and the next button works at once.
			this.fase = 5;
		}


		// Spans the whole screen width at the band's height, so the two names and "VS." are
		// centred between the crests.
		this.labelr = new Rect(0, banda.rect.yMin, Screen.width, banda.rect.height);

		has_bg = true;
		hasFooter = true;
		hasTitle = true;
		has_corners = true;
		title = LocaleManager.getLiteral("Game summary");

		// Tweens a value from 0 to 1 over one second with cubic ease-out. iTween passes each step
		// to startAnimUpdate on this object.
		Hash anim = new Hash();
		anim.Add("from", 0f);
		anim.Add("to", 1f);
		anim.Add("onupdate", "startAnimUpdate");
		anim.Add("time", 1);
		anim.Add("easetype", "easeOutCubic");
		iTween.ValueTo(this.gameObject, anim);
	}
	
	public override void startAnimUpdate(float size)
	{
		// Receives the tween value from 0 to 1 and uses it as the fade-in alpha for the crests and
		// the band.
		this.bandera1.animAlpha(size);
		this.bandera2.animAlpha(size);
		this.banda.animAlpha(size);
	}

	public override void CustomUpdate()
	{
		if (!this.started)
		{
			// Competition matches pass the current competition id to the costume; all other modes
			// pass 0.
			if (GlobalData.state == GameState.Competition)
			{
				this.custome1.setPlayerCostume(this.captain1, this.team1, GlobalData.currentcompetition.id, false);
				this.custome2.setPlayerCostume(this.captain2, this.team2, GlobalData.currentcompetition.id, false);
			}
			else
			{
				this.custome1.setPlayerCostume(this.captain1, this.team1, 0, false);
				this.custome2.setPlayerCostume(this.captain2, this.team2, 0, false);
			}
			this.started = true;
		}
	}

	public override void CustomGUI()
	{	
		// Each frame, the current phase polls whether the previous counter has stopped and then
		// starts the next one. Income and goals count up, while yellow and red cards count down
		// with setBajando. For example, phase 2 ends once goals2 stops rising, and then yellow2
		// starts.
		if (this.fase < 5)
		{
			if (this.fase == 1)
			{
				if (!this.ticket2.subiendo)
				{
					this.goals2.setSubiendo(GlobalData.matchCash.goals);
					this.fase = 2;
				}
			}
			else if (this.fase == 2)
			{
				if (!this.goals2.subiendo)
				{
					this.yellow2.setBajando(GlobalData.matchCash.yellow);
					this.fase = 3;
				}
			}
			else if (this.fase == 3)
			{
				if (!this.yellow2.bajando)
				{
					this.red2.setBajando(GlobalData.matchCash.red);
					this.fase = 4;
				}
			}
			else if (this.fase == 4)
			{
				if (!this.red2.bajando)
				{
					this.fase = 5;
					// After the red-card counter stops, the rewards menu shows the match total
					// once, because fase becomes 5 first.
					DefaultGUI.gb_rewards_menu.showBalones(GlobalData.matchCash.total(), "game_award", string.Empty);
				}
			}
			// Shows the rounded sum of the four counters' current values, so the total moves along
			// with them.
			this.total2.Text(DefaultGUI.formatNumber(string.Empty + Mathf.Round(this.ticket2.valor_actual + this.goals2.valor_actual + this.yellow2.valor_actual + this.red2.valor_actual)));
		}

		this.banda.draw();
		this.fondo_result1.draw();
		this.fondo_result2.draw();
		this.bandera1.drawShrink(0);
		this.bandera2.drawShrink(0);

		GUI.Label(this.labelr, this.team1.name + "\nVS.\n" + this.team2.name, "centeredlabel");
		GuiStaticFunctions.default_anchor = TextAnchor.MiddleCenter;
		GuiStaticFunctions.showLabel(this.fondo_result1.rect.x, this.fondo_result1.rect.y, this.fondo_result1.rect.width, this.fondo_result1.rect.height, 70, string.Empty + goals_1, true, GuiStaticFunctions.style_70);
		// The bracketed first-leg score is drawn only when the global value is not -1. The global
		// field is tested, although the local copy may have been swapped.
		if (GlobalData.goals_1_ida != -1)
		{
			GuiStaticFunctions.default_anchor = TextAnchor.MiddleCenter;
			GuiStaticFunctions.showLabel(this.fondo_result1.rect.x, this.fondo_result1.rect.y + 50 * DefaultGUI.yp, this.fondo_result1.rect.width, this.fondo_result1.rect.height, 24, "(" + this.goals_1_ida + ")", true, GuiStaticFunctions.style_24);
		}
		GuiStaticFunctions.default_anchor = TextAnchor.MiddleCenter;
		GuiStaticFunctions.showLabel(this.fondo_result2.rect.x, this.fondo_result2.rect.y, this.fondo_result2.rect.width, this.fondo_result2.rect.height, 70, string.Empty + goals_2, true, GuiStaticFunctions.style_70);
		if (GlobalData.goals_2_ida != -1)
		{
			GuiStaticFunctions.default_anchor = TextAnchor.MiddleCenter;
			GuiStaticFunctions.showLabel(this.fondo_result2.rect.x, this.fondo_result2.rect.y + 50 * DefaultGUI.yp, this.fondo_result2.rect.width, this.fondo_result2.rect.height, 24, "(" + this.goals_2_ida + ")", true, GuiStaticFunctions.style_24);
		}

		if (GlobalData.state == GameState.Competition)
		{
			this.box.draw();
			GUI.Label(this.ticket1,LocaleManager.getLiteral("income"), "leftlabelblack");
			GUI.Label(this.goals1,LocaleManager.getLiteral("Goals"), "leftlabelblack");
			GUI.Label(this.yellow1,LocaleManager.getLiteral("yellow_cards"), "leftlabelblack");
			GUI.Label(this.red1,LocaleManager.getLiteral("red_cards"), "leftlabelblack");
			GUI.Label(this.total1,LocaleManager.getLiteral("Totals"), "leftlabelblack");

			this.goals2.drawWithText();
			this.ticket2.drawWithText();
			this.yellow2.drawWithText();
			this.red2.drawWithText();
			this.total2.drawWithText();
		}
		else if (GlobalData.state == GameState.Friendly)
		{
			if (this.bot_rematch.button())
			{
				// A rematch resets the stamina of every player in both global teams to 99 before
				// returning to the match preview.
				foreach (Player p in GlobalData.team1.players)
				{
					p.stamina = 99;
				}
				foreach (Player p in GlobalData.team2.players)
				{
					p.stamina = 99;
				}
				DefaultGUI.jumpScene("match_preview");
			}
		}
		this.player1.draw();
	}
	public override void CustomPostGUI()
	{
		// Clicks are ignored until the earnings sequence reaches phase 5.
		if (DefaultGUI.botNext.button() && this.fase >= 5)
		{
			TutorialBeginner.successTutorialState(TutorialBeginner.TUTORIAL_INSTALACIONES);
			this.goBack();
		}
	}
	
	public override void goBack()
	{
		// A friendly becomes Main here, so further down it takes the non-competition branch, where
		// a left-side win leads to the lottery.
		if (GlobalData.state == GameState.Friendly)
		{
			GlobalData.state = GameState.Main;
		}
		else if (GlobalData.state == GameState.Competition)
		{
			GlobalData.competition_state = CompetitionState.Menu;
		}
		// Penalties and player stats always return to the main menu. Otherwise, matches longer
		// than one minute send a winning user to the lottery and everyone else to exit_scene, and
		// shorter matches go to the main menu.
		if (GlobalData.state == GameState.Penalties || GlobalData.state == GameState.PLAYER_STATS)
		{
			DefaultGUI.jumpScene("main_menu");
		}
		else if (GlobalData.DurationMinutes > 1)
		{
			if (GlobalData.state == GameState.Competition)
			{
				// In a competition, the lottery is reached only when the user's own team is the
				// side recorded as winner.
				if ((GlobalData.currentcompetition.user_team == this.team1.id && this.last_winner == 1)
				    || (GlobalData.currentcompetition.user_team == this.team2.id && this.last_winner == 2))
				{
					DefaultGUI.jumpScene("lottery");
				}	
				else
				{
					DefaultGUI.jumpScene(GlobalData.exit_scene);
				}
			}	
			else
			{
				if (this.last_winner == 1)
				{
					DefaultGUI.jumpScene("lottery");
				}	
				else
				{
					DefaultGUI.jumpScene(GlobalData.exit_scene);
				}
			}	
		}
		else
		{
			DefaultGUI.jumpScene("main_menu");
		}
	}
	
	
	private IEnumerator addPointsMatch()
	{
		// Falls back to the localized default name when no career name has been stored.
		string name = PlayerPrefs.GetString("CareerPlayerName", LocaleManager.getLiteral("Player name"));

		// The check value is the lowercase hex MD5 of name, record id, points and
		// GlobalData.secret_key joined in that order. It is sent with the same fields so the
		// receiver can compare them.
		byte[] bytesToEncode = System.Text.Encoding.UTF8.GetBytes(name + GlobalData.currentcompetition.record_id + GlobalData.currentcompetition.points + GlobalData.secret_key);
		string md5 = System.Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(bytesToEncode));
		string url = GlobalData.records_url + "new_record.php" + "?id=" + GlobalData.currentcompetition.record_id
		                                + "&name=" + WWW.EscapeURL(name)
		                                + "&level=" + Missions.actual_rank.id 
		                                + "&team=" + GlobalData.currentcompetition.user_team 
		                                + "&temp=" + GlobalData.currentcompetition.season 
		                                + "&comp=" + GlobalData.currentcompetition.id_competition 
		                                + "&points=" + GlobalData.currentcompetition.points 
		                                + "&check=" + md5;
		WWW www = new WWW(url);
		
		// Yields to Unity until the request completes.
		while (!www.isDone)
		{
			yield return www;
		}
		// On a network error the coroutine stops silently and record_id stays unchanged.
		if (www.error != null) yield break;

		var response = (System.Collections.Hashtable)JSONParse.JSONParse(www.text);
		// A null, "-1" or empty result is ignored. Any other value becomes the competition's
		// record_id and is written to the database.
		if (response["result"] != null 
		    && !"-1".Equals(response["result"])
		    && !string.Empty.Equals(response["result"]))
		{
			GlobalData.currentcompetition.record_id = response["result"].ToString();
			GlobalData.currentcompetition.update(DefaultGUI.database);
		}
	}
}

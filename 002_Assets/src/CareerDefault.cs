/*
 * Runs a career story sequence: CustomStart picks the intro, win or lose step list from
 * GlobalData.type_carrer, builds the labels and buttons, and loadStep shows the current step. Each
 * step fades in through an iTween value tween whose updates drive startAnimUpdate and whose
 * completion calls completeAnim, which holds the text seven seconds, fades it out and advances.
 * Taps and the skip button can jump ahead, and the last intro step leads into goNext, which seeds
 * CareerConfig and GlobalData for a match and loads the card selection scene; win and lose lists
 * leave through goBack.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class CareerDefault : DefaultGUI
{

	[Serializable]
	public class CareerStep
	{

		/// <summary>
		/// 0 shows image on the frame; any other value shows the newspaper in loadStep, and 2 also
		/// switches CustomGUI to a black overlay with centred text.
		/// </summary>
		public int type;

		public string caption;

		public string image;

		public string newspaper_title;

		public string newspaper_subtitle;

		public CareerStep (int t, string c, string i, string nt, string ns)
		{
			type = t;
			caption = c;
			image = i;
			newspaper_title = nt;
			newspaper_subtitle = ns;
		}
	}

	/// <summary>
	/// Stadium scene name built by goNext from a career-level prefix and random weather, kept
	/// static so it persists after the scene changes.
	/// </summary>
	[NonSerialized]
	public static string scene_name = string.Empty;

	private GameObject frame;

	private GameObject news;

	private GameObject news_title;

	private GameObject news_subtitle;

	private GameObject news_picture;

	private DefaultGUI.GUIObject richard_bar;

	private DefaultGUI.GUIObject richard;

	private DefaultGUI.GUILabel tutorial_text;

	private DefaultGUI.GUILabel centrer_text;

	private DefaultGUI.GUIObject bot_skip;

	/// <summary>
	/// Index into current_steps, advanced by completeAnim, taps and the skip button.
	/// </summary>
	private int current_step;

	public CareerDefault.CareerStep[] carrer_intro_steps;

	public CareerDefault.CareerStep[] carrer_win_steps;

	public CareerDefault.CareerStep[] carrer_lose_steps;

	public CareerDefault.CareerStep[] current_steps;

	/// <summary>
	/// Starting match state copied into CareerConfig by goNext when the intro finishes.
	/// </summary>
	public int initial_state_part = 2;

	public int initial_state_minute = 45;

	public int initial_state_event = 1;

	public int initial_state_team_did_event = 0;

	public int initial_state_x_pos = 500;

	public int initial_state_z_pos = 80;

	public int initial_state_goals_1 = 0;

	public int initial_state_goals_2 = 1;

	public int initial_state_stamina = 99;

	public int[] initial_state_redcards = new int[0];

	public int initial_id_rival_team = 1;

	public int initial_rival_ia = 1;

	private DefaultGUI.GUILabel loadingLabel2;

	public virtual void defineVariables ()
	{
	}

	public override void CustomStart ()
	{
		defineVariables();
		if (GlobalData.type_carrer == 0) {
			current_steps = carrer_intro_steps;
		} else {
			if (GlobalData.type_carrer == 1) {
				current_steps = carrer_win_steps;
			} else {
				if (GlobalData.type_carrer == 2) {
					current_steps = carrer_lose_steps;
				}
			}
		}
		frame = GameObject.Find("Main Camera/frame_plane");
		news = GameObject.Find("Main Camera/noticia");
		news_title = GameObject.Find("Main Camera/noticia/title");
		news_subtitle = GameObject.Find("Main Camera/noticia/subtitle");
		news_picture = GameObject.Find("Main Camera/noticia/diari_foto");
		current_step = 0;
		richard_bar = new DefaultGUI.GUIObject("newGUI/richard_bar", TextAnchor.LowerCenter, 0, 20, (GUIStyle)null);
		richard = new DefaultGUI.GUIObject("newGUI/presi_avatar", TextAnchor.LowerCenter, - 300, 140, (GUIStyle)null);
		// Sized from richard_bar's rect divided by xp and yp, inset 20 on each side, so the
		// caption sits inside the bar.
		tutorial_text = new DefaultGUI.GUILabel(TextAnchor.UpperLeft, current_steps[current_step].caption, "centeredlabelwhite", richard_bar.rect.x / xp + 20, richard_bar.rect.y / yp, richard_bar.rect.width / xp - 40, richard_bar.rect.height / yp);
		tutorial_text.has_shadow = true;
		centrer_text = new DefaultGUI.GUILabel(TextAnchor.MiddleCenter, current_steps[current_step].caption, "centeredlabelwhite", 0, 0, (float)Screen.width / xp * 0.6f, (float)Screen.height / yp);
		bot_skip = new DefaultGUI.GUIObject(LocaleManager.getLiteral("skip"), TextAnchor.UpperRight, 20, 10, default_skin.GetStyle("buttontactic"));
		loadingLabel2 = new DefaultGUI.GUILabel(TextAnchor.LowerCenter, LocaleManager.getLiteral("tap to continue"), "centeredlabelwhite", 0, 10, 600, 40);
		loadStep();
		has_home_button = false;
	}

	public override void startAnim ()
	{
	}

	/// <summary>
	/// Shows current_steps[current_step]: replaces [name] and [team] with the career player and
	/// team names, sets both labels transparent and starts a 0-to-1 fade-in lasting 2 s after a 0.4
	/// s delay.
	/// </summary>
	public void loadStep ()
	{
		// Hides the tap prompt until the last step has faded in.
		loadingLabel2.alpha = 0;
		if (current_steps[current_step].type == 0) {
			news.SetActiveRecursively(false);
			frame.renderer.material.mainTexture = CacheTextures.getTexture("history/" + current_steps[current_step].image);
		} else {
			news.SetActiveRecursively(true);
			frame.renderer.material.mainTexture = CacheTextures.getTexture("history/vinyeta_diari");
			news_title.GetComponent<TextMesh>().text = current_steps[current_step].newspaper_title.Replace("[name]", GlobalData.career_player_name).Replace("[team]", GlobalData.career_team_name);
			news_subtitle.GetComponent<TextMesh>().text = current_steps[current_step].newspaper_subtitle.Replace("[name]", GlobalData.career_player_name).Replace("[team]", GlobalData.career_team_name);
			news_picture.renderer.material.mainTexture = CacheTextures.getTexture("history/" + current_steps[current_step].image);
		}
		tutorial_text.text = current_steps[current_step].caption.Replace("[name]", GlobalData.career_player_name).Replace("[team]", GlobalData.career_team_name);
		tutorial_text.animAlpha(0);
		centrer_text.text = tutorial_text.text;
		centrer_text.animAlpha(0);
		Hash hash = new Hash();
		hash.Add("name", "careeranim");
		hash.Add("from", 0.0f);
		hash.Add("to", 1f);
		hash.Add("delay", 0.4f);
		hash.Add("onstart", "startAnim");
		hash.Add("onupdate", "startAnimUpdate");
		hash.Add("oncomplete", "completeAnim");
		hash.Add("time", 2);
		hash.Add("easetype", "easeOutCubic");
		iTween.ValueTo(gameObject, hash);
	}

	public override void completeAnim ()
	{
		// Alpha below 0.5 means a fade-out just ended: advance to the next step, or stay put on
		// the last one.
		if (!(tutorial_text.alpha >= 0.5f)) {
			if (current_step == current_steps.Length - 1) {
			} else {
				current_step++;
				if (current_step < current_steps.Length) {
					loadStep();
				} else {
					goBack();
				}
			}
			return;
		}
		// Faded in on the last step: show the tap prompt and start no further tween, leaving the
		// player to continue.
		if (current_step == current_steps.Length - 1) {
			loadingLabel2.alpha = 1;
			return;
		}
		// Otherwise hold the text for 7 s, then fade it out over 2 s; completion re-enters this
		// method.
		Hash hash = new Hash();
		hash.Add("name", "careeranim");
		hash.Add("from", 1f);
		hash.Add("to", 0.0f);
		hash.Add("delay", 7);
		hash.Add("onstart", "startAnim");
		hash.Add("onupdate", "startAnimUpdate");
		hash.Add("oncomplete", "completeAnim");
		hash.Add("time", 2);
		hash.Add("easetype", "easeOutCubic");
		iTween.ValueTo(gameObject, hash);
	}

	public override void startAnimUpdate (float size)
	{
		tutorial_text.animAlpha(size);
		centrer_text.animAlpha(size);
	}

	public override void CustomUpdate ()
	{
		// Taps count only once the caption alpha is above 0.1; on the intro's last step the exit
		// through goNext also requires alpha above 0.8, while win and lose lists leave on any
		// counted tap.
		if (Input.GetMouseButton(0) && !(tutorial_text.alpha <= 0.1f)) {
			if (GlobalData.type_carrer != 0) {
				goBack();
			} else {
				if (current_step <= current_steps.Length - 2) {
					// Stops the running fade before loading the next step.
					iTween.Stop();
					current_step++;
					if (current_step < current_steps.Length) {
						loadStep();
					} else {
						goBack();
					}
				} else {
					if (!(tutorial_text.alpha <= 0.8f)) {
						goNext();
					}
				}
			}
		}
	}

	public override void CustomGUI ()
	{
		if (current_steps[current_step].type == 2) {
			GUI.color = Color.black;
			GUI.DrawTexture(fullWindowRect, textoverlay, ScaleMode.StretchToFill);
			GUI.color = Color.white;
			centrer_text.draw();
			loadingLabel2.draw();
			if (!(tutorial_text.alpha <= 0.5f)) {
				// Floor(t * 2) % 2 toggles between 0 and 1 each half second, blinking the prompt
				// once the text is more than half visible.
				loadingLabel2.alpha = Mathf.Floor(Time.realtimeSinceStartup * 2) % 2;
			}
		} else {
			richard.draw();
			richard_bar.draw();
			tutorial_text.draw();
		}
		// The skip button is offered only before the last step; in the intro it jumps straight to
		// the last step.
		if (current_step <= current_steps.Length - 2 && bot_skip.button()) {
			if (GlobalData.type_carrer != 0) {
				goBack();
			} else {
				iTween.Stop();
				current_step = current_steps.Length - 1;
				loadStep();
			}
		}
	}

	public void goNext ()
	{
		if (GlobalData.type_carrer != 0) {
			goBack();
			return;
		}
		// Copies the starting match state, then loads team 294, renamed below to the career team,
		// and the chosen rival, each with its players.
		CareerConfig.part = initial_state_part;
		CareerConfig.minutePart = initial_state_minute;
		CareerConfig.eventType = initial_state_event;
		CareerConfig.teamDidEvent = initial_state_team_did_event;
		CareerConfig.xPosStrikerCoordinates = initial_state_x_pos;
		CareerConfig.zPosStrikerCoordinates = initial_state_z_pos;
		CareerConfig.goals_offset_1 = initial_state_goals_1;
		CareerConfig.goals_offset_2 = initial_state_goals_2;
		GlobalData.team1 = Team.loadTeam(database, 294);
		GlobalData.team2 = Team.loadTeam(database, initial_id_rival_team);
		GlobalData.TacticTeam0 = "newTactics/433";
		GlobalData.TacticTeam1 = "newTactics/" + GlobalData.team2.tactic;
		// initial_rival_ia counts from 1, so a value of 1 passes difficulty 0.
		GlobalData.setDifficult(initial_rival_ia - 1);
		GlobalData.setDuration(1);
		GlobalData.team1.loadPlayers(database, 0);
		GlobalData.team2.loadPlayers(database, 0);
		string prefix = string.Empty;
		// Levels 1 to 3 and any out-of-range level use the sma_ prefix, 4 to 6 use med_, and 7 to
		// 10 use none.
		switch (GlobalData.current_carrer_level) {
		case 1:
		case 2:
		case 3:
			prefix = "sma_";
			break;
		case 4:
		case 5:
		case 6:
			prefix = "med_";
			break;
		case 7:
		case 8:
		case 9:
		case 10:
			prefix = string.Empty;
			break;
		default:
			prefix = "sma_";
			break;
		}
		string weatherdata = "day";
		// Range(0, 7) yields 0 to 6, so day, night and dawn each have 2 in 7 chances and rain 1 in
		// 7.
		switch (UnityEngine.Random.Range(0, 7)) {
		case 0:
		case 4:
			weatherdata = "day";
			break;
		case 1:
		case 5:
			weatherdata = "night";
			break;
		case 2:
		case 6:
			weatherdata = "dawn";
			break;
		case 3:
			weatherdata = "rain";
			break;
		default:
			weatherdata = "day";
			break;
		}
		GlobalData.team1.name = GlobalData.career_team_name;
		GlobalData.team1.short_name = GlobalData.career_team_name;
		// Short name is capped at 10 characters and the initials at 3.
		if (GlobalData.team1.short_name.Length > 10) {
			GlobalData.team1.short_name = GlobalData.team1.short_name.Substring(0, 10);
		}
		GlobalData.team1.siglas_name = GlobalData.career_team_name;
		if (GlobalData.team1.siglas_name.Length > 3) {
			GlobalData.team1.siglas_name = GlobalData.team1.siglas_name.Substring(0, 3);
		}
		Player player = null;
		for (int i = 0; i < GlobalData.team1.players.Length; i++) {
			player = GlobalData.team1.players[i];
			// Stamina scales with strength: at 99 starting stamina, strength 99 keeps 99 and
			// strength 0 gives 66; the cast truncates.
			player.stamina = (int) ((float)initial_state_stamina * (198f + player.strength) / 297f);
		}
		// Swaps roster slots 6 and 7, then 1 and 4, so the team needs at least eight players.
		player = GlobalData.team1.players[6];
		GlobalData.team1.players[6] = GlobalData.team1.players[7];
		GlobalData.team1.players[7] = player;
		player = GlobalData.team1.players[1];
		GlobalData.team1.players[1] = GlobalData.team1.players[4];
		GlobalData.team1.players[4] = player;
		CareerConfig.redcarded_players = initial_state_redcards;
		iTween.Stop();
		// scene_name is stored here rather than loaded; the jump goes to card selection.
		scene_name = prefix + weatherdata + "StadiumLevel";
		jumpScene("select_cards");
	}

	public override void goBack ()
	{
		iTween.Stop();
		// Only a win at career level 10 goes to the winner scene; everything else returns to the
		// level list.
		if (GlobalData.type_carrer == 1 && GlobalData.current_carrer_level == 10) {
			jumpScene("youwinLevel");
		} else {
			jumpScene("career_levels");
		}
	}
}

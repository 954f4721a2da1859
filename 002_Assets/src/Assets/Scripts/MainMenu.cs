/*
 * Drives the home screen. CustomStart builds the widgets, restores saved audio, control and
 * games-left values, and starts the intro tweens. Each frame, CustomGUI draws a rotating ring of
 * game-mode buttons plus the two social links, and CustomPostGUI draws the footer buttons, the
 * games-left refill timer and at most one overlay. While any overlay is up (buy popups, leave
 * confirmation, promo banner, rate prompt), hasOverlay is true: CustomUpdate stops ring scrolling
 * and the controls underneath are disabled. Mode clicks go through buttonClick, which fills
 * GlobalData for the chosen mode and jumps to another scene.
 */
using System;
using System.Collections;
using UnityEngine;

public class MainMenu : DefaultGUI
{
	public GUIObject top;
	public GUIObject bar;
	public GUIObject logo;
	public GUIObject bot_friendly;
	public GUIObject bot_history;
	public GUIObject bot_competitions;
	public GUIObject bot_editor;
	public GUIObject bot_penalties;
	/// <summary>
	/// The ring's slots, indexed in parallel with the five menu_options_* arrays below;
	/// calculateMenuOption refills those arrays every frame for each slot.
	/// </summary>
	public GUIObject[] menu_options;
	public bool[] menu_options_painted;
	public float[] menu_options_shrink;
	public float[] menu_options_prof;
	public float[] menu_options_x;
	public float[] menu_options_alpha;
	public GUIObject fb;
	public GUIObject twitter;
	public GUIObject credits;
	public GUIObject banda;
	public GUIObject botexit;
	public GUIObject botcontinue;
	private GUIObject boton_missions;
	/// <summary>
	/// Static, so it survives scene reloads; at 1 CustomStart computes a full-width rect for the
	/// background texture when esAS() reports true.
	/// </summary>
	public static int asState = 1;
	private Texture asTexture;
	private Rect asRect;
	private Rect backRect;
	private bool es_AS;
	/// <summary>
	/// Static, so the first-launch block in CustomStart runs once per process rather than each time
	/// the menu scene loads.
	/// </summary>
	public static bool fistTime = true;
	private bool goingBack;
	private bool votando;
	public GUIObject options;
	public GUIObject sound;
	public float alpharik = 0.0f;
	public int audio_active;

	//Cross Promotion
	private Texture txtBanner;
	private Rect rectBanner;
	private Rect rectTextBanner;
	private GUIObject bot_banner_ok;
	private GUIObject bot_banner_cancel;
	private Rect games_left_num_rect;
	private Rect games_left_tit_rect;
	private Rect games_left_time_rect;
	private GUIObject games_left;
	private int games_left_num;
	/// <summary>
	/// Replaced in CustomStart by the saved "GamesLeftLimit", with GlobalData's default as the
	/// fallback.
	/// </summary>
	private int games_left_limit = 5;
	private string games_left_last_time = String.Empty;
	/// <summary>
	/// Start of the current refill period; CustomPostGUI compares it with the clock to count down
	/// and to grant the next game.
	/// </summary>
	private DateTime last_time;
	private GUIPopupIAP popupBuyEditor;
	private GUIPopupBuyMatches popupGamesLeft;

	private float fpsTime;
	private int fpsFrames;
	private float fpsAverage;
	private bool fpsOneTime = true;

	public override void CustomStart()
	{
		// Paired with deactivateOffersUI in OnDestroy, so the offers UI is only active while this
		// scene exists.
		Offers.activateOffersUI(Offers.OffersCornerToDisplayFrom.TopRight);
		scrollLimited = false;
		MatchPreview.myAutoLineupDone = false;
		GlobalData.Control = "2BUTTONS";
		GlobalData.setControl(PlayerPrefs.GetInt("Control", 0));
		GlobalData.state = GameState.Main;
		asTexture = Resources.Load("newGUI/blackBackGround") as Texture;
		if (asState == 1)
		{
			es_AS = esAS();
			if (es_AS)
			{
				float width = Screen.width;
				// Keeps the texture's aspect ratio at full screen width, e.g. a 1024x512 texture
				// on a 960-wide screen gives height 480, centred vertically by y2.
				float height = width * asTexture.height / asTexture.width;
				float y2 = (Screen.height - height) / 2;
				asRect = new Rect(0, y2, width, height);
			}
		}
		has_home_button = false;
		banda = new GUIObject("newGUI/pastilla_tria_camisetas", TextAnchor.MiddleCenter, 0.0f, 0.0f, null,960);
		botcontinue = new GUIObject("newGUI/boto_play", TextAnchor.MiddleCenter, -80.0f, 20.0f, null);
		botexit = new GUIObject("newGUI/boto_exit", TextAnchor.MiddleCenter, 80.0f, 20.0f, null);
		// A 40*yp-high strip starting 20*yp below the top of the banda panel; the leave and rate
		// overlays put their text there.
		backRect = new Rect(0, banda.rect.yMin + 20 * yp, Screen.width, 40 * yp);
		top = new GUIObject("newGUI/fondo_home", TextAnchor.MiddleCenter, 0, 24, null, 960);
		logo = new GUIObject("newGUI/logo_striker_soccer", TextAnchor.UpperCenter, 0, headerBar1.rect.yMax / yp, null);
		fb = new GUIObject(String.Empty, TextAnchor.UpperRight, 12, 78, default_skin.GetStyle("facebookbutton"));
		twitter = new GUIObject(String.Empty, TextAnchor.UpperRight, 12, 143, default_skin.GetStyle("twitterbutton"));
		options = new GUIObject(String.Empty, TextAnchor.LowerLeft, 145, 18, default_skin.GetStyle("optionsbutton"));
		sound = new GUIObject(String.Empty, TextAnchor.LowerLeft, 80, 18, default_skin.GetStyle("soundbutton"));
		sound.loadTexture2("newGUI/boton_nosound");
		credits = new GUIObject(String.Empty, TextAnchor.LowerLeft, 15, 18, default_skin.GetStyle("creditsbutton"));
		bar = new GUIObject("newGUI/barra_botons_home", TextAnchor.LowerCenter, 0, 97 + competition_menu_margin, null, 960);
		menu_options_painted = new bool[10];
		menu_options = new GUIObject[10];
		menu_options_shrink = new float[10];
		menu_options_prof = new float[10];
		menu_options_x = new float[10];
		menu_options_alpha = new float[10];
		// Five distinct buttons fill slots 0-4, and slots 5-9 reuse the same objects, so each
		// button sits at two opposite points of the ten-slot ring.
		menu_options[0] = new GUIObject(LocaleManager.getLiteral("Kids friendly").ToUpper(), TextAnchor.UpperCenter, 0, (bar.rect.yMin / yp) + 9, default_skin.GetStyle("penaltis"));
		menu_options[1] = new GUIObject(LocaleManager.getLiteral("FRIENDLY_MATCH").ToUpper(), TextAnchor.UpperCenter, 0, (bar.rect.yMin / yp) + 9, default_skin.GetStyle("friendlymatch"));
		menu_options[2] = new GUIObject(LocaleManager.getLiteral("COMPETITIONS").ToUpper(), TextAnchor.UpperCenter, 0.0f, (bar.rect.yMin / yp) + 9, default_skin.GetStyle("competitions"));
		menu_options[3] = new GUIObject(LocaleManager.getLiteral("CAREER").ToUpper(), TextAnchor.UpperCenter, 0.0f, (bar.rect.yMin / yp) + 9, default_skin.GetStyle("history"));
		menu_options[4] = new GUIObject(LocaleManager.getLiteral("Team_edit").ToUpper(), TextAnchor.UpperCenter, 0.0f, (bar.rect.yMin / yp) + 9, default_skin.GetStyle("editor"));
		menu_options[5] = menu_options[0];
		menu_options[6] = menu_options[1];
		menu_options[7] = menu_options[2];
		menu_options[8] = menu_options[3];
		menu_options[9] = menu_options[4];

		bot_friendly = menu_options[1];
		bot_history = menu_options[3];
		bot_competitions = menu_options[2];
		bot_editor = menu_options[4];
		bot_penalties = menu_options[0];
		boton_missions = new GUIObject(LocaleManager.getLiteral("Missions"), TextAnchor.MiddleCenter, 190, 148, default_skin.GetStyle("buttontactic"));
		games_left = new GUIObject("newGUI/games_left",TextAnchor.LowerRight, -71, 5,null);
		// These three rects place the count, title and timer inside the games_left image using
		// fractions of a 234x83 layout, so they scale with the image's drawn size.
		games_left_num_rect = new Rect(games_left.rect.x + games_left.rect.width * 0/234 ,games_left.rect.y + games_left.rect.height * 6/83,games_left.rect.width * 72/234,games_left.rect.height * 72/83);
		games_left_tit_rect = new Rect(games_left.rect.x + games_left.rect.width * 70/234 ,games_left.rect.y + games_left.rect.height * 12/83,games_left.rect.width * 91/234,games_left.rect.height * 31/83);
		games_left_time_rect = new Rect(games_left.rect.x + games_left.rect.width * 70/234 ,games_left.rect.y + games_left.rect.height * 44/83,games_left.rect.width * 91/234,games_left.rect.height * 31/83);
		games_left_num = GlobalData.getCurrentGamesLeft();
		games_left_limit = PlayerPrefs.GetInt("GamesLeftLimit",GlobalData.default_games_left_limit);
		games_left_last_time = PlayerPrefs.GetString("GamesLeftLastTime",String.Empty);
		// The saved string is written by CustomPostGUI in "yyyy-MM-dd H:mm:ss" form and read back
		// here.
		last_time = DateTime.Parse(games_left_last_time);

		// Both tweens run from 0 to 1 over one second; the second starts 0.5 s later and drives
		// alpharik through startAnimUpdate2, while startAnimUpdate does nothing.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "onupdate", "startAnimUpdate", "time", 1, "easetype", "easeOutCubic"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "onupdate", "startAnimUpdate2", "time", 1, "delay", 0.5f, "easetype", "easeOutCubic"));
		MyUnitySingleton.setStartMusic();
		audio_active = PlayerPrefs.GetInt("GameAudio", 1);
		// Restores the saved mute state and shows the matching sound texture: 2 when muted, 1 when
		// on, which the toggle in CustomPostGUI relies on.
		if (audio_active == 0){
			AudioListener.volume = 0;AudioListener.pause = true;
			sound.setTexture(2);
		}else{
			AudioListener.volume = 1;AudioListener.pause = false;
			sound.setTexture(1);
		}
		mobileIntegration.DisplayMetricsAndroid();
		if (fistTime)
		{
			// Counts launches across runs; a stored count of 0 means this is the first launch, so
			// the install event is sent once.
			var autonumber = PlayerPrefs.GetInt("NumExecutions", 0);
			if(autonumber == 0)
				mobileIntegration.trackEvent("app", "new", "install", 1);
			autonumber += 1;
			PlayerPrefs.SetInt("NumExecutions", autonumber);
			PlayerPrefs.Save();

			GlobalData.loadGoldenBalls();
			mobileIntegration.GetCrossPromotion();
			fistTime = false;
		}
		// A pending promo banner id starts the image download; hasOverlay already treats the
		// banner as showing, even before the texture arrives.
		if (mobileIntegration.id_banner != String.Empty)
			StartCoroutine(downloadTexture());
		bot_banner_ok = new GUIObject("newGUI/boton_cargar", TextAnchor.MiddleRight, 120, 90, null);
		bot_banner_cancel = new GUIObject("newGUI/boton_borrar", TextAnchor.MiddleRight, 220, 90, null);
		rectTextBanner = new Rect(Screen.width / 2, banda.rect.yMin + 20 * yp, Screen.width * 0.45f, 60 * yp);

		scrollWidth = 200;
		scrollCount = 3;
		// The scroll area covers the button bar plus a 50*yp margin above and below it, so drags
		// slightly off the bar still turn the ring.
		scrollRect = new Rect(0, bar.rect.y - 50 * yp, Screen.width, bar.rect.height + 100 * yp);
		has_scrolling = true;
		hasTitle = true;
		title = LocaleManager.getLiteral("HOME");
		hasFooter = true;
		// Clears the five GlobalData *_activat values each time the menu opens.
		GlobalData.velocitat_activat = 0;
		GlobalData.defensa_activat = 0;
		GlobalData.resistencia_activat = 0;
		GlobalData.tecnica_activat = 0;
		GlobalData.xutar_activat = 0;
		// Both popups start hidden; buttonClick swaps in a product-specific popupBuyEditor when
		// the locked editor is tapped.
		popupGamesLeft = new GUIPopupBuyMatches(last_time);
		popupBuyEditor = new GUIPopupIAP(this,String.Empty,String.Empty,"0","coins","inapp/editor");
		CareerOptions.next_jump = "main_menu";
	}

	public IEnumerator downloadTexture()
	{
		// Downloads the promo image for the current banner id; on error it quietly stops and the
		// overlay is drawn without a picture.
		var www = new WWW(GlobalData.promo_url + "images/banners/banner"+mobileIntegration.id_banner+".png");
		yield return www;
		if (www.error != null) yield break;
		txtBanner = www.texture;
		// The banner is 1.4 times the banda height and keeps its aspect ratio; it starts at 5% of
		// the screen width and is centred vertically on banda.
		var h = banda.rect.height * 1.4f;
		var w = txtBanner.width * h / txtBanner.height;
		rectBanner = new Rect(Screen.width * 0.05f, banda.rect.y-(h-banda.rect.height)/2, w, h);
	}

	public override void startAnimUpdate(float size)
	{

	}

	public void startAnimUpdate2(float size)
	{
		alpharik = size;
	}

	public bool hasOverlay()
	{
		// Any true term here disables the controls behind it and stops ring scrolling; a non-empty
		// banner id counts even before its texture loads.
		return popupBuyEditor.visible || DailyRewards.visible || popupGamesLeft.visible || goingBack || mobileIntegration.id_banner != String.Empty || votando;
	}

	public override void CustomUpdate()
	{
		if (hasOverlay())
			has_scrolling = false;
		else
			has_scrolling = true;
	}

	public override void CustomGUI()
	{
		if (hasOverlay())
			GUI.enabled = false;
		top.draw();
		bar.draw();
		logo.draw();

		// The scroll rects are built lazily on the first GUI pass; scrollRectMouse flips the rect
		// vertically because its y runs from the bottom of the screen.
		if (!scrollRect2_exists)
		{
			scrollRectMouse = new Rect(scrollRect.xMin, Screen.height - scrollRect.yMax, scrollRect.width, scrollRect.height);
			scrollRect2 = new Rect(-1000, 0, scrollCount * scrollWidth * xp + 2000, scrollRect.height);
			scrollRect2_exists = true;
		}
		int i;
		// First pass: marks each slot unpainted and computes its x, depth, alpha and shrink for
		// the current scroll position.
		for (i = 0; i < menu_options.Length; i ++)
		{
			menu_options_painted[i] = false;
			calculateMenuOption(i);
		}
		// Second pass is a selection sort by depth: each round draws the unpainted slot with the
		// lowest prof, so slots at the back are drawn first and the front ones cover them.
		for (i = 0; i < menu_options.Length; i ++)
		{
			int j;
			float min_prof = 1000;
			GUIObject next = null;
			var next_id = -1;
			for (j = 0; j < menu_options.Length; j ++)
			{
				if (!menu_options_painted[j])
				{
					if (next == null || menu_options_prof[j] < min_prof)
					{
						next_id = j;
						min_prof = menu_options_prof[j];
						next = menu_options[j];
					}
				}
			}
			if (next != null)
			{
				menu_options_painted[next_id] = true;
				paintMenuOption(next, next_id);
			}
		}

		if (fb.button())
		{
			mobileIntegration.trackUIEvent("main_menu", "facebook", 0);
			fireButtonAnim("facebook", fb.rect);
			Application.OpenURL(GlobalData.facebook_url);
		}
		if (twitter.button())
		{
			mobileIntegration.trackUIEvent("main_menu", "twitter", 0);
			fireButtonAnim("twitter", twitter.rect);
			Application.OpenURL(GlobalData.twitter_url);
		}
		GUI.enabled = true;
	}

	public void paintMenuOption(GUIObject obj, int i)
	{
		obj.rect.x = menu_options_x[i];
		obj.alpha = menu_options_alpha[i];
		// A press counts only if the ring moved less than 10 units during the touch, so a drag
		// that ends on a button does not open it.
		if (obj.buttonShrink(menu_options_shrink[i]))
			if (scrollDist < 10)
				buttonClick(obj);
	}

	public void calculateMenuOption(int i)
	{
		// Slots are spaced 36 degrees apart, with slot 2 at angle 0; every 125*xp pixels of scroll
		// turn the ring a further 22.5 degrees.
		var angle = (i - 2) * 2 * Mathf.PI / menu_options.Length;
		var x = Mathf.Sin(angle + 1.0f / 8.0f * Mathf.PI * (scrollOffset + scrollCurrent) / (125 * xp));
		var prof = Mathf.Cos(angle + 1.0f / 8.0f * Mathf.PI * (scrollOffset + scrollCurrent) / (125 * xp));
		// sin places the slot across the screen: x=0 centres the button, and x=±1 puts its centre
		// at Screen.width/2.7 either side of the middle.
		menu_options_x[i] = Screen.width / 2.7f * x - menu_options[i].rect.width / 2 + Screen.width / 2;
		menu_options_prof[i] = prof;
		// Slots behind the ring (prof < 0) are treated as x=1, which makes them fully transparent
		// with no shrink.
		if (prof < 0)
		{
			x = 1.0f;
		}
		var abs_x = Mathf.Abs(x);
		// Fades slots near the edge, e.g. slot 4 at rest has |x| = sin 72° ≈ 0.951, so alpha ≈
		// 0.98; slot 7 sits at the back, so its alpha is 0.
		if (abs_x < 0.95f)
			menu_options_alpha[i] = 1.0f;
		else
			menu_options_alpha[i] = 1.0f - (abs_x - 0.95f) / 0.05f;
		// Shrink runs from -50 at the centre (x=0) to 0 at the edge; its sign and scaling are
		// handled inside buttonShrink.
		menu_options_shrink[i] = (1.0f - Mathf.Abs(x)) * -50;
	}

	public void buttonClick(GUIObject sender)
	{
		int team1;
		int team2;
		string str;
		int level;
		int duration;
		// Friendly and penalties share one setup: saved teams, tactic, difficulty and duration go
		// into GlobalData; penalties also forces control scheme 1.
		if (sender == bot_friendly || sender == bot_penalties)
		{
			mobileIntegration.trackUIEvent("main_menu","friendly",0);
			team1 = PlayerPrefs.GetInt("friendly_team1", 2);
			team2 = PlayerPrefs.GetInt("friendly_team2", 11);
			GlobalData.team1 = Team.loadTeam(database, team1);
			GlobalData.team2 = Team.loadTeam(database, team2);
			GlobalData.goals_1_ida = -1;
			GlobalData.goals_2_ida = -1;
			str = PlayerPrefs.GetString("last_tactic", "433");
			GlobalData.TacticTeam0 = "newTactics/" + str;
			// Team 2's tactic comes from the loaded team record, while team 1 uses the last tactic
			// the player saved, "433" if none.
			GlobalData.TacticTeam1 = "newTactics/" + GlobalData.team2.tactic;
			level = PlayerPrefs.GetInt("DifficultyLevel", 0);
			duration = PlayerPrefs.GetInt("Duration", 1);
			GlobalData.setDifficult(level);
			GlobalData.setDuration(duration);
			GlobalData.state = GameState.Friendly;
			fireButtonAnim("friendly", bot_friendly.rect);
			GlobalData.local_team = 1;
			if( sender == bot_penalties)
				GlobalData.setControl(1);
			jumpScene("match_preview");
		}else if (sender == bot_history)
		{
			mobileIntegration.trackUIEvent("main_menu","career",0);
			GlobalData.local_team = 1;
			GlobalData.career_player_name = PlayerPrefs.GetString("CareerPlayerName", LocaleManager.getLiteral("Player_name"));
			GlobalData.career_team_name = PlayerPrefs.GetString("CareerTeamName", LocaleManager.getLiteral("Player_team"));
			GlobalData.state = GameState.Career;
			fireButtonAnim("history", bot_history.rect);
			GlobalData.goals_1_ida = -1;
			GlobalData.goals_2_ida = -1;
			// Once career level 1 is flagged, the player goes to the level list; otherwise career
			// type and level are reset to start at level 1.
			var first_level = PlayerPrefs.GetInt("career_level_1", 0);
			if (first_level == 1)
				jumpScene("career_levels");
			else
			{
				var names_saved = PlayerPrefs.GetInt("CareerNamesSaved", 0);
				GlobalData.type_carrer = 0;
				GlobalData.current_carrer_level = 1;
				// If the names were never saved, the options scene opens first, and next_jump
				// tells it to continue to level 1.
				if (names_saved == 0) {
					CareerOptions.next_jump = "career_level_1";
					jumpScene("career_options");
				} else
					jumpScene("career_level_1");
			}
		}else if (sender == bot_competitions)
		{
			mobileIntegration.trackUIEvent("main_menu","competition",0);
			GlobalData.state = GameState.CompetitionCreation;
			fireButtonAnim("competitions", bot_competitions.rect);
			jumpScene("create_competition");
		}else if (sender == bot_editor)
		{
			mobileIntegration.trackUIEvent("main_menu","editor",0);
			// When the editor is locked, a purchase popup is built for the editor product;
			// balonesCallback unlocks and opens it after a golden-ball purchase.
			var editor_bool = PlayerPrefs.GetInt("editor_unlocked", 0);
			if (editor_bool == 1) {
				GlobalData.state = GameState.Editor;
				jumpScene("select_competition");
			} else {
				Debug.Log("popupshow");
				InAppProduct productEditor = InAppPayments.getProductByNameID(InAppPayments.compra_editor);
				popupBuyEditor = new GUIPopupIAP(this,productEditor);
				popupBuyEditor.visible = true;
			}
		}
	}

	public override void CustomPostGUI()
	{
		// Footer controls are disabled under an overlay; GUI.enabled comes back on before the
		// overlays themselves are drawn, so their buttons still respond.
		if (hasOverlay())
			GUI.enabled = false;

		if (options.button())
		{
			mobileIntegration.trackUIEvent("main_menu","options",0);
			fireButtonAnim("options", options.rect);
			GlobalData.state = GameState.Options;
			jumpScene("match_options");
		}
		if (sound.button())
		{
			mobileIntegration.trackUIEvent("main_menu","sound",0);
			fireButtonAnim("sound", sound.rect);
			// Swaps the texture between 1 and 2, e.g. state 1 becomes 3-1=2, matching the values
			// set in CustomStart.
			sound.setTexture(3 - sound.state);
			if (audio_active == 0)
				audio_active = 1;
			else
				audio_active = 0;
			PlayerPrefs.SetInt("GameAudio", audio_active);
			PlayerPrefs.Save();
			if (audio_active == 0) {
				AudioListener.volume = 0;AudioListener.pause = true;
			} else {
				AudioListener.volume = 1;AudioListener.pause = false;
			}
		}
		if (credits.button())
		{
			mobileIntegration.trackUIEvent("main_menu","credits",0);
			fireButtonAnim("credits", credits.rect);
			jumpScene("credits");
		}
		// The games-left popup opens when below the limit, or when the saved increase_limit flag
		// is still 0, even at the limit.
		var drawBuy = games_left_num < games_left_limit || (PlayerPrefs.GetInt(InAppPayments.increase_limit,0) == 0);
		if (games_left.button())
		{
			if (drawBuy){
				popupGamesLeft.createGUI();
				popupGamesLeft.visible = true;
			}
		}
		GuiStaticFunctions.default_color = Color.black;
		GuiStaticFunctions.showLabel(games_left_num_rect.x,games_left_num_rect.y,games_left_num_rect.width,games_left_num_rect.height,40,""+games_left_num,true,GuiStaticFunctions.style_40);
		GuiStaticFunctions.default_color = Color.white;
		GuiStaticFunctions.showLabel(games_left_tit_rect.x,games_left_tit_rect.y,games_left_tit_rect.width,games_left_tit_rect.height,24,LocaleManager.getLiteral("Games left"),true,GuiStaticFunctions.style_24);
		if (games_left_num >= games_left_limit)
			GuiStaticFunctions.showLabel(games_left_time_rect.x,games_left_time_rect.y,games_left_time_rect.width,games_left_time_rect.height,24,LocaleManager.getLiteral("Full"),true,GuiStaticFunctions.style_24);
		else
		{
			// Countdown to the next free game: 1800 s after last_time. For example, 1000 s elapsed
			// leaves 800 s, which shows as "13:20".
			var seconds_left = DateTime.Now.Subtract(last_time).TotalSeconds;
			seconds_left = 1800 - seconds_left;
			// When the period ends, one game is added, the clock restarts from now and both values
			// are saved; the timer then shows the full 1800 s.
			if( seconds_left <= 0)
			{
				seconds_left = 1800;
				last_time = DateTime.Now;
				games_left_num++;
				games_left_last_time = last_time.ToString("yyyy-MM-dd H:mm:ss");
				PlayerPrefs.SetInt("GamesLeftNum",games_left_num);
				PlayerPrefs.SetString("GamesLeftLastTime",last_time.ToString("yyyy-MM-dd H:mm:ss"));
				PlayerPrefs.Save();
			}


			int minute = (int)Math.Floor(seconds_left/60);
			seconds_left -= minute * 60;
			int second = (int)Math.Floor(seconds_left);

			GuiStaticFunctions.showLabel(games_left_time_rect.x,games_left_time_rect.y,games_left_time_rect.width,games_left_time_rect.height,24,(minute<10?"0":"")+minute+":"+(second<10?"0":"")+second,true,GuiStaticFunctions.style_24);
		}
		GUI.enabled = true;
		// Only the first visible overlay in this chain is drawn each frame, in the order
		// games-left popup, editor popup, leave prompt, banner, rate prompt.
		if (popupGamesLeft.visible)
		{
			if (popupGamesLeft.draw())
			{
				// After a purchase in the popup, the count and limit are reloaded from
				// PlayerPrefs, which the popup is expected to have updated.
				games_left_num = PlayerPrefs.GetInt("GamesLeftNum",GlobalData.default_games_left_limit);
				games_left_limit = PlayerPrefs.GetInt("GamesLeftLimit",GlobalData.default_games_left_limit);
			}
		}else if (popupBuyEditor.visible)
		{
			if (popupBuyEditor.draw())
				Debug.Log("popupBuyEditor buy purchase");
		}
		else if (goingBack)
		{
			// Starts from transparent black and sets alpha to 0.8, so the full-window texture dims
			// the screen behind the prompt.
			GUI.color = new Color(0,0,0,0);
			Color overlayColor = GUI.color;
			overlayColor.a = 0.8f;
			GUI.color = overlayColor;
			GUI.DrawTexture(fullWindowRect,asTexture, ScaleMode.StretchToFill);
			GUI.color = Color.white;
			banda.draw();
			GUI.Label(backRect,LocaleManager.getLiteral("LEAVING"),"centeredlabel");
			if (botcontinue.button())
				goingBack = false;
			if (botexit.button())
			{
				// Exit stops tracking and closes the shared database before quitting.
				mobileIntegration.trackStop();
				DefaultGUI.database.Close();
				Application.Quit();
			}
		}
		else	if (mobileIntegration.id_banner != String.Empty)
		{
			GUI.color = new Color(0,0,0,0);
			Color overlayColor = GUI.color;
			overlayColor.a = 0.8f;
			GUI.color = overlayColor;
			GUI.DrawTexture(fullWindowRect,asTexture, ScaleMode.StretchToFill);
			GUI.color = Color.white;
			banda.draw();
			if (txtBanner != null)
				GUI.DrawTexture(rectBanner,txtBanner);
			GUI.Label(rectTextBanner,mobileIntegration.titulo+"\n\n"+mobileIntegration.descripcion,"upperleftlabelblack");
			if (bot_banner_ok.button())
			{
				// Opening the promo link or dismissing it clears the banner id, which ends the
				// overlay and lets the ring scroll again.
				Application.OpenURL(GlobalData.promo_url + "banner_server.php?id_producto="+mobileIntegration.PRODUCT_ID+"&accion=click&id_banner="+mobileIntegration.id_banner+"&platform="+mobileIntegration.GetCrossPromotionPlatform());
				mobileIntegration.id_banner = String.Empty;
			}
			if (bot_banner_cancel.button())
				mobileIntegration.id_banner = String.Empty;
		}
		else if (votando)
		{
			GUI.color = new Color(0,0,0,0);
			Color overlayColor = GUI.color;
			overlayColor.a = 0.8f;
			GUI.color = overlayColor;
			GUI.DrawTexture(fullWindowRect,asTexture, ScaleMode.StretchToFill);
			GUI.color = Color.white;
			banda.draw();
			// Draws the rate message 40*yp lower than the leave text by moving backRect, then puts
			// it back so the leave overlay keeps its position.
			var y2 = backRect.y;
			backRect.y += 40 * yp;
			GUI.Label(backRect,LocaleManager.getLiteral("rate_game_iOS"),"centeredlabel");
			backRect.y = y2;
			if (bot_banner_ok.button())
			{
				// Saves "GameVoted" as 1 before opening the store page.
				PlayerPrefs.SetInt("GameVoted", 1);
				PlayerPrefs.Save();
				votando = false;
				Application.OpenURL(GlobalData.getUrlCurrent());
			}
			if (bot_banner_cancel.button())
				votando = false;
		}
	}

	public override void goBack()
	{
		// The back action toggles the leave confirmation, so pressing back a second time closes it
		// again.
		if (!goingBack)
			goingBack = true;
		else
			goingBack = false;
	}

	public override void buttonUpdate(Rect r)
	{
		// Gives the rect from the button animation to the widget named in the last fireButtonAnim
		// call; names with no case here leave their widgets unchanged.
		base.buttonUpdate(r);
		if (anim_button_name == "friendly")
			bot_friendly.rect = r;
		else if (anim_button_name == "facebook")
			fb.rect = r;
		else if (anim_button_name == "twitter")
			twitter.rect = r;
		else if (anim_button_name == "options")
			options.rect = r;
		else if (anim_button_name == "sound")
			sound.rect = r;
		else if (anim_button_name == "credits")
			credits.rect = r;
		else if (anim_button_name == "history")
			bot_history.rect = r;
		else if (anim_button_name == "competitions")
			bot_competitions.rect = r;
	}

	public void OnDestroy()
	{
		Offers.deactivateOffersUI();
	}

	public override void balonesCallback()
	{
		// A golden-ball purchase started from the editor popup unlocks the editor for good and
		// goes straight to competition selection; the base handler runs in every case.
		if (referer_popGoldenBalls == "compra_editor") {
			PlayerPrefs.SetInt("editor_unlocked", 1);
			GlobalData.state = GameState.Editor;
			jumpScene("select_competition");
		}
		base.balonesCallback();
	}
}

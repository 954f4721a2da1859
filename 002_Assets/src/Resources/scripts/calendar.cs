/*
 * Shows the user's team's fixtures in the current saved competition as a scrollable grid, three
 * matches per row, with crests, short names, a round label and the score of matches already
 * played. CustomStart loads the user team and every competition into leagues, keyed by id. It then
 * calls getMatches, which needs that table to style each match, builds every GUI object once and
 * bakes in its position. CustomUpdate turns mouse drags into scrollPositionY with a decaying fling
 * speed. CustomGUI draws the prebuilt objects inside a scroll view at that position.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Calendar : DefaultGUI
{
	/// <summary>
	/// Row height of the grid; 130 unscaled until CustomStart multiplies it by yp, which happens
	/// only after getMatches has used it.
	/// </summary>
	float height;
	public int today;
	public Team team;
	public Hashtable leagues;
	public DefaultGUI.GUIObject[] fondos;
	public DefaultGUI.GUIObject[] escudo_local;
	public DefaultGUI.GUIObject[] escudo_visit;
	DefaultGUI.GUILabel[] tit_local;
	DefaultGUI.GUILabel[] tit_jornada;
	DefaultGUI.GUILabel[] tit_visit;
	DefaultGUI.GUILabel[] tit_result;
	DataTable matches;
	int max_rounds;
	public Vector2 scrollPositionY;
	public float scrollStartY;
	bool scrollingY;
	float scroll_speedY;
	Rect scrollRectY;
	Rect scrollRectY2;
	public bool isMovingScroll;
	public float startScrollPosition;

	public Calendar() : base()
	{
		height = 130;
		max_rounds = 20;
	}

	public override void CustomStart()
	{
		has_home_button = false;
		has_bg = true;
		// The team and the leagues table must be loaded before getMatches, which reads leagues for
		// each match's competition.
		team = Team.loadTeam(DefaultGUI.database, GlobalData.currentcompetition.user_team);
		team.loadAllPlayers(DefaultGUI.database, GlobalData.currentcompetition.id);
		var leagues = DefaultGUI.database.ExecuteQuery("select * from competitions");
		this.leagues = new Hashtable();

		{
			var enumerator = UnityRuntimeServices.GetEnumerator(leagues.Rows);
			while (enumerator.MoveNext())
			{
				DataRow division;
				{
					division = (DataRow)enumerator.Current;
				}

				// Keyed by the row's id object, so later lookups must use a key of the same type,
				// as getMatches does with matches.Rows[i]["id_competition"].
				this.leagues.Add(division["id"], Competition.loadCompetition(division));
			}
		}


		title = team.name;
		setEscudoTitle(team.getEscudoURL());
		title_anim = false;
		getMatches();
		max_rounds = GlobalData.currentcompetition.getmaxDate(DefaultGUI.database);
		has_competition_button = true;
		height = height * yp;
	}

	public override void startAnimUpdate(float size)
	{
		{
			botPrev.animAppearLeft(size);
			botPrev.animAlpha(size);
		}

	}

	public override void CustomUpdate()
	{
		if (Input.GetMouseButtonDown(0))
		{
			scrollingY = true;
			// Stores the offset between pointer and content so that position = mouse y -
			// scrollStartY keeps the content under the pointer while dragging.
			scrollStartY = Input.mousePosition.y - scrollPositionY.y;
			startScrollPosition = scrollPositionY.y;
		}

		float last_scrollpos;
		if (scrollingY)
		{
			if (Input.GetMouseButton(0))
			{
				last_scrollpos = scrollPositionY.y;
				scrollPositionY.y = Input.mousePosition.y - scrollStartY;
				// Speed in pixels per second, kept so the list keeps gliding after release.
				scroll_speedY = (scrollPositionY.y - last_scrollpos) / Time.deltaTime;
				// Counts as a real drag only after moving more than 20 pixels from where the press
				// began, e.g. start 100 and now 125 sets isMovingScroll.
				if (!(Mathf.Abs(startScrollPosition - scrollPositionY.y) <= 20))
				{
					isMovingScroll = true;
				}
			}
			else
			{
				scrollingY = false;
				isMovingScroll = false;
				startScrollPosition = 0;
			}
		}
		else if (!(Mathf.Abs(scroll_speedY) <= 0.01F))
		{
			// Speed decays by 10% per frame; 1000 px/s drops below the 0.01 cut-off after about
			// 110 frames, and is then zeroed.
			scroll_speedY *= 0.9F;
			scrollPositionY.y = scrollPositionY.y + scroll_speedY * Time.deltaTime;
		}
		else
		{
			scroll_speedY = 0;
		}
	}

	public override void CustomGUI()
	{
		// BeginScrollView returns the position after any scrolling the GUI itself applied, so it
		// overwrites the drag-driven value each frame.
		scrollPositionY = GUI.BeginScrollView(scrollRectY, scrollPositionY, scrollRectY2);
		if (matches != null)
		{
			float posx = 0;
			float posy = 0;
			float s_width = scrollRectY.width * 0.33F;
			for (int i = 0; i < matches.Rows.Count; i++)
			{
				posx = i % 3 * s_width;
				posy = Mathf.Floor(i / 3) * height;
				// Draw order puts the background first, then crests, then labels on top.
				fondos[i].draw();
				escudo_local[i].drawShrink(45);
				escudo_visit[i].drawShrink(45);
				tit_local[i].draw();
				tit_jornada[i].draw();
				tit_visit[i].draw();
				tit_result[i].draw();
			}
		}

		GUI.EndScrollView();
		if (botPrev.button())
		{
			goBack();
		}
	}

	public override void goBack()
	{
	}

	void getMatches()
	{
		// Viewport sits to the right of the competition menu, in screen pixels scaled by xp and
		// yp.
		scrollRectY = new Rect((competition_menu_width + competition_menu_margin) * xp, 4 * competition_menu_margin * yp, Screen.width - (competition_menu_width + competition_menu_margin * 2) * xp, Screen.height - 10 * competition_menu_margin * yp);
		// Rows come in ascending data order, and that order fixes each match's slot in the grid.
		matches = DefaultGUI.database.ExecuteQuery((("select * from matches where id_saved_game=" + GlobalData.currentcompetition.id) + " and (id_team_1=") + GlobalData.currentcompetition.user_team + " or id_team_2=" + GlobalData.currentcompetition.user_team + ") order by data asc;");
		fondos = new DefaultGUI.GUIObject[matches.Rows.Count];
		escudo_local = new DefaultGUI.GUIObject[matches.Rows.Count];
		escudo_visit = new DefaultGUI.GUIObject[matches.Rows.Count];
		tit_local = new DefaultGUI.GUILabel[matches.Rows.Count];
		tit_jornada = new DefaultGUI.GUILabel[matches.Rows.Count];
		tit_visit = new DefaultGUI.GUILabel[matches.Rows.Count];
		tit_result = new DefaultGUI.GUILabel[matches.Rows.Count];
		Team t_local = null;
		Team t_visit = null;
		Competition comp = null;
		float posx = 0;
		float posy = 0;
		// One third of the viewport width, divided by xp to match the unscaled units of height.
		float s_width = scrollRectY.width * 0.33F / xp;
		for (int i = 0; i < matches.Rows.Count; i++)
		{
			// Three columns: for i = 4 the column is 4 % 3 = 1 and the row is 4 / 3 = 1, so posx =
			// s_width and posy = 130.
			posx = i % 3 * s_width;
			posy = Mathf.Floor(i / 3) * height;
			t_local = Team.loadTeam(DefaultGUI.database, UnityBuiltins.parseInt(matches.Rows[i]["id_team_1"]));
			t_visit = Team.loadTeam(DefaultGUI.database, UnityBuiltins.parseInt(matches.Rows[i]["id_team_2"]));
			comp = (Competition)leagues[matches.Rows[i]["id_competition"]];
			string calendar_url = "newGUI/calendario_liga";
			// Competitions with more than one league group get a background named after their icon
			// and white name labels instead of black.
			if (comp.league_groups > 1)
			{
				calendar_url = "newGUI/calendario_" + comp.icon;
			}

			fondos[i] = new DefaultGUI.GUIObject(calendar_url, TextAnchor.UpperLeft, posx + 7, posy, null);
			escudo_local[i] = new DefaultGUI.GUIObject(t_local.getEscudoURL(), TextAnchor.UpperLeft, posx, posy - 10, null);
			escudo_visit[i] = new DefaultGUI.GUIObject(t_visit.getEscudoURL(), TextAnchor.UpperLeft, posx + s_width * 0.5F, posy - 10, null);
			string style = "dinamiccenteredblack";
			if (comp.league_groups > 1)
			{
				style = "dinamiccenteredwhite";
			}

			tit_local[i] = new DefaultGUI.GUILabel(TextAnchor.UpperLeft, t_local.ShortenName(), style, posx + 10, posy + 75, s_width * 0.5F - 20, 35);
			tit_jornada[i] = new DefaultGUI.GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral("Round") + " " + matches.Rows[i]["round"], "centeredlabelwhite", posx, posy, s_width, 35);
			tit_visit[i] = new DefaultGUI.GUILabel(TextAnchor.UpperLeft, t_visit.ShortenName(), style, posx + s_width / 2 + 10, posy + 75, s_width * 0.5F - 20, 35);
			string txt_result = "-";
			// A match dated before the competition's current data counts as played and shows its
			// score. Each such match also overwrites today and the scroll target, so the last
			// played match wins. For i = 7: today = 8 and y = 130 * 4 / 3 ≈ 173.3.
			if (UnityBuiltins.parseInt(matches.Rows[i]["data"]) < GlobalData.currentcompetition.data)
			{
				scrollPositionY.y = height * (i - 3) / 3;
				today = i + 1;
				txt_result = matches.Rows[i]["goals_1"] + " - " + matches.Rows[i]["goals_2"];
			}

			tit_result[i] = new DefaultGUI.GUILabel(TextAnchor.UpperLeft, txt_result, "centeredlabelred", posx, posy + 48, s_width, 35);
		}

		// Content height comes from the last row's posy. With 10 matches the last i is 9, so posy
		// = 390 and the height is 391 * yp + 260. With no matches it is yp + 260.
		scrollRectY2 = new Rect(0, 0, scrollRectY.width, (posy + 1) * yp + 2 * height);
	}
}

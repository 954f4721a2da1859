/*
 * Asks for a player name and a team name before career play. CustomStart loads saved names from
 * PlayerPrefs, or placeholder literals when none were saved. It lays out the form relative to the
 * background box and starts a one-second tween. CustomGUI draws the form with both inputs cut to
 * 18 characters and, while the alert is on, blocks everything but the popup. Next rejects empty or
 * placeholder names; otherwise it stores them in GlobalData and PlayerPrefs, and jumpNext either
 * builds the first tutorial match or jumps to next_jump.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CareerOptions : DefaultGUI
{
    public DefaultGUI.GUIObject bar = null;

    public Rect rtitle;

    public Rect input_rect_name;

    public Rect input_rect_team;

    public Rect label_rect_name;

    public Rect label_rect_team;

    public string player_name = string.Empty;
    public string team_name = string.Empty;

    public DefaultGUI.GUIObject rik = null;

    public int tutorial_done = 0;

    public DefaultGUI.GUIPopUp popAlert = null;
    private bool alertPopupOn  = false;

    [System.NonSerialized]
    public static string next_jump = "main_menu";

    public void jumpNext()
    {
        // Stops the tween started in CustomStart, found by its name, before leaving the scene.
        iTween.StopByName(this.gameObject, "careeroptions");
        tutorial_done = PlayerPrefs.GetInt("TutorialDone", 0);

        // First visit: team 294 is the user side and the opponent comes from Random.Range(1, 290),
        // which for ints gives 1 to 289. Both teams get 4-3-3, difficulty 0 and duration -1.
        if (tutorial_done == 0)
        {
            GlobalData.team1 = Team.loadTeam(DefaultGUI.database, 294);
            GlobalData.team2 = Team.loadTeam(DefaultGUI.database, UnityEngine.Random.Range(1, 290));
            
            GlobalData.team1.loadPlayers(DefaultGUI.database, 0);
            GlobalData.team2.loadPlayers(DefaultGUI.database, 0);

            GlobalData.TacticTeam0 = "newTactics/433";
            GlobalData.TacticTeam1 = "newTactics/433";

            GlobalData.setDifficult(0);
            GlobalData.setDuration(-1);

            // The career team name fills all three names, cut to 10 and 3 characters. For example,
            // "Riverside Rovers" gives short name "Riverside " and initials "Riv".
            GlobalData.team1.name = GlobalData.career_team_name;

            GlobalData.team1.short_name = GlobalData.career_team_name;
            if (GlobalData.team1.short_name.Length > 10)
            {
                GlobalData.team1.short_name = GlobalData.team1.short_name.Substring(0, 10);
            }

            GlobalData.team1.siglas_name = GlobalData.career_team_name;
            if (GlobalData.team1.siglas_name.Length > 3)
            {
                GlobalData.team1.siglas_name = GlobalData.team1.siglas_name.Substring(0, 3);
            }
        
            TutorialInGame.current_tutorial = 0;
            GlobalData.state = GameState.Tutorial;
            // The flag is saved before the jump, so the tutorial match is set up only once.
            PlayerPrefs.SetInt("TutorialDone", 1);
            PlayerPrefs.Save();
            DefaultGUI.jumpScene("match_preview");
        }
        else
        {
            DefaultGUI.jumpScene(next_jump);
        }
    }

    public override void CustomStart()
    {
        // When a scene jump is already under way, setup is skipped entirely and the fields keep
        // their null defaults.
        if (DefaultGUI.jumpingScene)
            return;
        

        popAlert = new DefaultGUI.GUIPopUp(LocaleManager.getLiteral("Atention"), LocaleManager.getLiteral("You must enter your name and team name"), LocaleManager.getLiteral("OK"), LocaleManager.getLiteral("NO"), false);


        player_name = PlayerPrefs.GetString("CareerPlayerName", string.Empty);
        team_name = PlayerPrefs.GetString("CareerTeamName", string.Empty);

        this.has_home_button = false;
        // Placeholders replace the names whenever nothing is stored or CareerNamesSaved is 0, so
        // saved names appear only after Next has stored them.
        int careerNamesSaved = PlayerPrefs.GetInt("CareerNamesSaved", 0);

        //Probablement es la primera entrada al cmenu career
        if (player_name == string.Empty || careerNamesSaved == 0)
            player_name = LocaleManager.getLiteral("Player name");

        //Probablement es la primera entrada al cmenu career
        if (team_name == string.Empty || careerNamesSaved == 0)
            team_name = LocaleManager.getLiteral("Team name");

        has_bg = true;

        this.hasFooter = true;

        bar = new DefaultGUI.GUIObject("newGUI/fondo_box", TextAnchor.MiddleCenter, 0, -80, null);
        // All rects are in scaled pixels from the box's corner. Labels start at 40 and inputs at
        // 340, with rows at 80 and 160.
        rtitle = new Rect(160 * DefaultGUI.xp, 0 * DefaultGUI.yp + bar.rect.yMin, 600 * DefaultGUI.xp, 40 * DefaultGUI.yp);
        input_rect_name = new Rect(bar.rect.xMin + 340 * DefaultGUI.xp, bar.rect.yMin + 80 * DefaultGUI.yp, 340 * DefaultGUI.xp, 50 * DefaultGUI.yp);
        input_rect_team = new Rect(bar.rect.xMin + 340 * DefaultGUI.xp, bar.rect.yMin + 160 * DefaultGUI.yp, 340 * DefaultGUI.xp, 50 * DefaultGUI.yp);
        label_rect_name = new Rect(bar.rect.xMin + 40 * DefaultGUI.xp, bar.rect.yMin + 80 * DefaultGUI.yp, 270 * DefaultGUI.xp, 50 * DefaultGUI.yp);
        label_rect_team = new Rect(bar.rect.xMin + 40 * DefaultGUI.xp, bar.rect.yMin + 160 * DefaultGUI.yp, 270 * DefaultGUI.xp, 50 * DefaultGUI.yp);

        // Tweens 0 to 1 over one second, calling startAnimUpdate each step. The name lets jumpNext
        // stop it.
        iTween.ValueTo(gameObject, iTween.Hash("name", "careeroptions", "from", 0f, "to", 1f,"onupdate", "startAnimUpdate", "time", 1,"easetype", "easeOutCubic"));

        // Footer height is divided by yp to turn it back into the unscaled offset GUIObject takes.
        rik = new GUIObject("newGUI/richard_happy",TextAnchor.LowerLeft,-20,DefaultGUI.footerBar.rect.height/DefaultGUI.yp,null);
    }

    public override void CustomUpdate()
    {
    }

    public override void CustomGUI()
    {
        // Disabling the GUI greys out the form while the alert shows. It is enabled again just
        // before the popup draws, so only the popup reacts.
        if (this.alertPopupOn)
            GUI.enabled = false;
        
        bar.draw();
        GUI.Label(rtitle, LocaleManager.getLiteral("Player_data"), "centeredlabelwhite");
        GUI.Label(label_rect_name, LocaleManager.getLiteral("Player_name"), "rightlabelblack");
        GUI.Label(label_rect_team, LocaleManager.getLiteral("Player_team"), "rightlabelblack");

        // Cutting every frame means any text past 18 characters is dropped as soon as it is typed.
        player_name = DefaultGUI.InputText(player_name, false,input_rect_name, 1, LocaleManager.getLiteral("Player_name"));
        if (player_name.Length > 18)
            player_name = player_name.Substring(0, 18);

        team_name = DefaultGUI.InputText(team_name, false,input_rect_team, 2, LocaleManager.getLiteral("Team name"));
        if (team_name.Length > 18)
            team_name = team_name.Substring(0, 18);

		rik.draw();

        if (this.alertPopupOn)
        {
            GUI.enabled = true;
            this.popAlert.draw();

            if (this.popAlert.buttonOK())
            {
                this.alertPopupOn = false;
            }
        }
    }

    public override void CustomPostGUI()
    {
        if (DefaultGUI.botPrev.button())
        {
            this.goBack();
        }

        if (DefaultGUI.botNext.button())
        {
            this.fireButtonAnim("next", DefaultGUI.botNext.rect);

            // The placeholders use the "Player name" and "Team name" literals, as in CustomStart,
            // so untouched placeholders fail like empty names. The input hints use the different
            // "Player_name" key.
            if(player_name == string.Empty || team_name == string.Empty || player_name == LocaleManager.getLiteral("Player name") || team_name == LocaleManager.getLiteral("Team name"))
            {
                this.alertPopupOn = true;
            }
            else
            {
                //Salvem els noms del gaudi de career
                GlobalData.career_player_name = player_name;
                GlobalData.career_team_name = team_name;
                // This flag lets CustomStart show the stored names next time instead of
                // placeholders.
                PlayerPrefs.SetInt("CareerNamesSaved", 1);
                PlayerPrefs.SetString("CareerPlayerName",player_name);
                PlayerPrefs.SetString("CareerTeamName",team_name);

                PlayerPrefs.Save();
            
                DefaultGUI.updateUserBarName();
                jumpNext();
            }
        }
    }
    
	public override void goBack()
	{
		this.fireButtonAnim("prev", DefaultGUI.botPrev.rect);
		DefaultGUI.jumpScene("main_menu");
	}
}

/*
 * Shows the championship celebration. CustomStart pauses music and loads the user's team: the
 * competition team, or team 294 with player set 0 in tutorial, career or friendly states. The
 * first CustomUpdate dresses every object tagged Player in that team's kit, once. The Prev button
 * in CustomGUI resumes music and returns to the competition, career or main menu depending on
 * GlobalData.state.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Champions : DefaultGUI
{
    public UnityEngine.Material medal = null;

    public UnityEngine.Texture oro = null;

    public UnityEngine.Texture plata = null;

    public UnityEngine.Texture bronce = null;

    public DefaultGUI.GUIObject logo = null;

    public DefaultGUI.GUIObject champ = null;

    public Rect r;

    public GUIStyle gs = null;

    public Team[] teams = null;

    public bool init_shirts = false;

    public PlayerCustomization custome = null;

    public UnityEngine.GameObject textgen = null;

    public Team team = null;

    public override void CustomStart()
    {
        MyUnitySingleton.pauseMusic();
        // The same three-state test picks both the team and the id passed to loadPlayers, so team
        // and player data come from the same source.
        team = Team.loadTeam(DefaultGUI.database, GlobalData.state != GameState.Tutorial && GlobalData.state != GameState.Career && GlobalData.state != GameState.Friendly ? GlobalData.currentcompetition.user_team : 294);
        team.loadPlayers(DefaultGUI.database, GlobalData.state != GameState.Tutorial && GlobalData.state != GameState.Career && GlobalData.state != GameState.Friendly ? GlobalData.currentcompetition.id : 0);

        champ = new DefaultGUI.GUIObject("newGUI/titol_champions", TextAnchor.LowerRight, 80, 50, null);
        logo = new DefaultGUI.GUIObject("newGUI/logo_striker_soccer", TextAnchor.UpperRight, 0, -10, null);

        this.gs = new UnityEngine.GUIStyle();
        this.gs.font = DefaultGUI.default_skin.font;
        this.gs.wordWrap = true;
        this.r = new Rect(0, 0, 10, 10);

        this.has_competition_button = false;
        this.has_home_button = false;
    }

    public override void CustomUpdate()
    {
        // init_shirts limits the kit setup to the first update. Later frames do nothing.
        if (!this.init_shirts)
        {
            int i = 0;
            int players_index = 0;
            UnityEngine.GameObject[] players_GO = UnityEngine.GameObject.FindGameObjectsWithTag("Player");

            i = 0;
            while (i < players_GO.Length)
            {
                // The object named gk gets the goalkeeper. The others take players[0..9] in the
                // order found, then substitutes[index-10]. For example, the twelfth outfield
                // object gets substitutes[1].
                if (((UnityEngine.Object)players_GO[i]).name == "gk")
                {
                    // A new PlayerCustomization is made for each object; the field keeps only the
                    // last one.
                    this.custome = new PlayerCustomization(this.textgen, players_GO[i]);
                    this.custome.setPlayerCostume(team.goalkeeper, team, 0, false);
                }
                else
                {
                    this.custome = new PlayerCustomization(this.textgen, players_GO[i]);
                    if (players_index < 10)
                    {
                        this.custome.setPlayerCostume(team.players[players_index], team, 0, false);
                    }
                    else
                    {
                        this.custome.setPlayerCostume(team.substitutes[players_index - 10], team, 0, false);
                    }
                    
                    players_index++;
                }
                
                i += 1;
            }

            this.init_shirts = true;
        }
    }

    public override void CustomGUI()
    {
        this.champ.drawShrink(30);
        this.logo.drawShrink(60);
        if (DefaultGUI.botPrev.button())
        {
            this.goBack();
        }
    }

    public override void goBack()
    {
        // Stops this scene's own audio before the menu music resumes.
        this.audio.Stop();
        MyUnitySingleton.playMusic();
        base.fireButtonAnim("prev", DefaultGUI.botPrev.rect);
        
        if (GlobalData.state == GameState.Competition)
        {
            DefaultGUI.jumpScene("competition_menu");
        }
        else if (GlobalData.state == GameState.Career)
        {
            DefaultGUI.jumpScene("career_levels");
        }
        else
        {
            DefaultGUI.jumpScene("main_menu");
        }
    }

    /// <summary>
    /// Reuses one Rect and one GUIStyle for every call, setting the rect's edges from x, y, w and h
    /// and the style's colour and alignment before drawing.
    /// </summary>
    public override void drawText(float x, float y, float w, float h, string t, UnityEngine.Color c, TextAnchor a)
    {
        this.r.xMin = x;
        this.r.yMin = y;
        this.r.xMax = x + w;
        this.r.yMax = y + h;
        this.gs.normal.textColor = c;
        this.gs.alignment = a;
        UnityEngine.GUI.Label(this.r, t, this.gs);
    }
}

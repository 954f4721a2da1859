/*
 * Shows the career level grid and tracks how far the player has got. CustomStart reads a
 * completion flag for each level from PlayerPrefs and lays out a button, lock and check mark for
 * every level in rows of five. It then places a skip button under the first open level, or a
 * restart button once all levels are done. Each GUI pass draws the grid, starts any unlocked level
 * that is pressed, and either sells a skip or wipes the flags and restarts at level 1.
 * last_level_completed is the shared state: it decides locks, the skip position and what Next
 * loads, and balonesCallback advances it after a paid skip.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CareerLevels : DefaultGUI
{
    public DefaultGUI.GUIObject[] botons = null;

    public DefaultGUI.GUIObject[] candaus = null;

    public DefaultGUI.GUIObject skip = null;

    public DefaultGUI.GUIObject[] validars = null;

    public Rect[] levels = null;

    public DefaultGUI.GUIObject bar1 = null;

    public DefaultGUI.GUIObject bar2 = null;

    public UnityEngine.Texture2D fons_levels = null;

    public Rect fons_levels_rect;

    public DefaultGUI.GUIObject trofeo = null;

    /// <summary>
    /// Highest level number whose PlayerPrefs flag is 1. Levels 1 to this value plus one are
    /// playable.
    /// </summary>
    public int last_level_completed = -1;
    
    public override void CustomStart()
    {
        has_bg = true;
        this.hasFooter = true;
        this.fons_levels = Resources.Load("history/vinyeta_fons") as UnityEngine.Texture2D;
        this.fons_levels_rect = new Rect(0, 0, (float)UnityEngine.Screen.width, (float)UnityEngine.Screen.height);
        this.bar1 = new DefaultGUI.GUIObject("newGUI/barra_botons_home", TextAnchor.MiddleCenter, 0, -110, null);
        this.bar2 = new DefaultGUI.GUIObject("newGUI/barra_botons_home", TextAnchor.MiddleCenter, 0, 100, null);
        this.trofeo = new DefaultGUI.GUIObject("history/trofeo", TextAnchor.MiddleCenter, 390, 50, null);

        this.botons = new DefaultGUI.GUIObject[GlobalData.carrer_levels_count];
        this.candaus = new DefaultGUI.GUIObject[GlobalData.carrer_levels_count];
        this.validars = new DefaultGUI.GUIObject[GlobalData.carrer_levels_count];
        this.levels = new Rect[GlobalData.carrer_levels_count];
        
        // The loop keeps the highest flagged level, not a count of consecutive ones. For example,
        // flags on levels 1 and 3 give 3, which unlocks levels 1 to 4.
        this.last_level_completed = 0; //Num es que es pot accedir
        
        int i = 0;
        while (i < GlobalData.carrer_levels_count)
        {
            int valor = PlayerPrefs.GetInt("career_level_" + (i + 1), 0);

            if (valor == 1)
            {
                this.last_level_completed = i + 1;
            }

            // Column i%5 steps 160 from -320 and row i/5 steps 210 from -110. For example, i=7
            // gives x=0 and y=100. The check mark and lock use -127, so they sit 17 units above
            // the button's centre.
            this.botons[i] = new DefaultGUI.GUIObject("newGUI/boto_blanc", TextAnchor.MiddleCenter, (float)(-320 + 160 * (i % 5)), (float)(-110 + 210 * (i / 5)), null);
            this.validars[i] = new DefaultGUI.GUIObject("newGUI/validar", TextAnchor.MiddleCenter, (float)(-320 + 160 * (i % 5)), (float)(-127 + 210 * (i / 5)), null);
            this.candaus[i] = new DefaultGUI.GUIObject("newGUI/candau", TextAnchor.MiddleCenter, (float)(-320 + 160 * (i % 5)), (float)(-127 + 210 * (i / 5)), null);
            // Label rect sits inside the button, offset 9 and 70 in units scaled by xp and yp.
            this.levels[i] = new Rect(this.botons[i].rect.xMin + 9 * DefaultGUI.xp, this.botons[i].rect.yMin + 70 * DefaultGUI.yp, 100 * DefaultGUI.xp, 50 * DefaultGUI.yp);

            i += 1;
        }

        base.title = LocaleManager.getLiteral("Career");
        this.title_anim = true;
        this.has_home_button = true;

        // botons[last_level_completed] is the button of the next open level. Its rect is divided
        // by xp and yp to get back to unscaled units, then moved 18 left and 5 below it.
        if (this.last_level_completed < GlobalData.carrer_levels_count)
        {
            float skip_x = (this.botons[this.last_level_completed].rect.xMin / DefaultGUI.xp) - 18;
            float skip_y = 5 + (this.botons[this.last_level_completed].rect.yMax / DefaultGUI.yp);
            this.skip = new DefaultGUI.GUIObject(LocaleManager.getLiteral("skip"), TextAnchor.UpperLeft, skip_x, skip_y, DefaultGUI.default_skin.GetStyle("buttontactic"));
        }
        else
        {
            this.skip = new DefaultGUI.GUIObject(LocaleManager.getLiteral("restart"), TextAnchor.LowerCenter, 0, 70, DefaultGUI.default_skin.GetStyle("buttontactic"));

            // The 1000 reward is paid only the first time the screen opens with every level done.
            // challenge_complete is set before paying, and restart deletes only the career_level
            // keys.
            if (PlayerPrefs.GetInt("challenge_complete", 0) == 0)//Per donar els diners de que ho a complert tot
            {
                PlayerPrefs.SetInt("challenge_complete", (1));
                PlayerPrefs.Save();

                //Li donem els diners
                DefaultGUI.gb_rewards_menu.showBalones(1000, "challenge_reward", string.Empty);
            }
        }
    }

    public override void CustomUpdate()
    {
    }

    public override void CustomGUI()
    {
        GUI.DrawTexture(this.fons_levels_rect, this.fons_levels, UnityEngine.ScaleMode.StretchToFill);
        this.bar1.draw();
        this.bar2.draw();

        if (this.last_level_completed >= GlobalData.carrer_levels_count)
        {
            this.trofeo.drawShrink(80);
        }

        int i = 0;
        while (i < GlobalData.carrer_levels_count)
        {
            //Boton per carregar la partida
            if (this.botons[i].button() && (i + 1) <= (this.last_level_completed + 1))
            {
                GlobalData.type_carrer = 0;
                GlobalData.current_carrer_level = i + 1;
                DefaultGUI.jumpScene("career_level_" + (i + 1));
            }

            // Levels above the next open one get a lock and completed ones get a check mark. The
            // single next open level shows neither.
            if ((i + 1) > (this.last_level_completed + 1))//Si encara no esta desbloquejat
            {
                this.candaus[i].draw();
            }

            if ((i + 1) <= this.last_level_completed)
            {
                this.validars[i].draw();
            }

            GUI.Label(this.levels[i], LocaleManager.getLiteral("Level") + " " + (i + 1), "centeredlabel");

            i += 1;
        }

        if (this.skip.button())
        {
            if (this.last_level_completed < GlobalData.carrer_levels_count)
            {
                // The referer string passed here is the one balonesCallback checks to apply the
                // skip.
                popupBalones(Coins.skip_career_level, "skip_career_level", this.last_level_completed);
            }
            else
            {
                // Restart clears every level flag and jumps straight into level 1.
                // challenge_complete is left set, so the reward is not paid again.
                int level = 0;
                while (level < GlobalData.carrer_levels_count)
                {
                    PlayerPrefs.DeleteKey("career_level_" + (level + 1));
                    level += 1;
                }

                GlobalData.type_carrer = 0;
                GlobalData.current_carrer_level = 1;
                DefaultGUI.jumpScene("career_level_1");
            }
        }
    }

    public override void CustomPostGUI()
    {
        if (DefaultGUI.botNext.button())
        {
            GlobalData.type_carrer = 0;
            // When everything is done this still sets current_carrer_level to count+1, but the
            // youwinLevel scene is loaded instead of a level.
            GlobalData.current_carrer_level = this.last_level_completed + 1;

            if (this.last_level_completed >= GlobalData.carrer_levels_count)
            {
                DefaultGUI.jumpScene("youwinLevel");
            }
            else
            {
                DefaultGUI.jumpScene("career_level_" + (this.last_level_completed + 1));
            }
        }

        if (DefaultGUI.botPrev.button())
        {
            this.goBack();
        }
    }

    public override void goBack()
    {
        this.fireButtonAnim("prev", DefaultGUI.botPrev.rect);
        DefaultGUI.jumpScene("main_menu");
        GlobalData.state = GameState.Main;
    }

    public override void balonesCallback()
    {
        if (DefaultGUI.referer_popGoldenBalls == "skip_career_level")
        {
            // The skipped level is the next open one. It is counted as completed and its flag is
            // written as if played.
            this.last_level_completed += 1;//Desbloqueja la pantalla
            PlayerPrefs.SetInt("career_level_" + this.last_level_completed, (1));

            // If levels remain, the skip button moves under the new next level. Otherwise it is
            // only made transparent through alpha.
            if (GlobalData.carrer_levels_count > this.last_level_completed)
            {
                float skip_x = (this.botons[this.last_level_completed].rect.xMin / DefaultGUI.xp) - 18;
                float skip_y = 5 + (this.botons[this.last_level_completed].rect.yMax / DefaultGUI.yp);

                this.skip = new DefaultGUI.GUIObject(LocaleManager.getLiteral("skip"), TextAnchor.UpperLeft, skip_x, skip_y, DefaultGUI.default_skin.GetStyle("buttontactic"));
            }
            else
            {
                this.skip.alpha = 0;
            }
        }

        // The base callback runs for every referer, not only skips.
        base.balonesCallback();
    }
}

/*
 * Runs an endlessly cycling credits panel. CustomStart builds two parallel arrays, one of
 * localized section headings and one of name blocks, and starts the first pair of iTween tweens: a
 * slide of anim_pos from 1 to 0 and a fade of anim_alpha from 0 to 1. Each slide update copies
 * next into current. Each completed slide runs startAnimComplete, which advances next and
 * schedules the same pair again, so the loop never ends. CustomGUI draws the entry at index
 * current, shifted right by anim_pos times the panel width, and then the legal-link buttons.
 */
using UnityEngine;
using System.Collections;

/* GUI behaviour */
[System.Serializable]
public class Credits : DefaultGUI
{	
	private GameObject playerobject;
	
	public GUIObject bg;
	public GUIObject logo;
	
	/// <summary>
	/// Must stay the same length as credits, because drawText indexes both arrays with the same t;
	/// each holds 16 entries.
	/// </summary>
	private string[] titles;
	private string[] credits;
	
	public GUIObject player;
	public Rect r;
	public GUIStyle gs;
	public float anim_pos;
	public float anim_alpha;
	
	public int current;
	public int next;
	public GUIObject bot_eula;
	public GUIObject bot_tos;
	public GUIObject bot_privacy;
	
	public Credits ()
	{
	}

	public override void CustomStart() {
		// The trailing newlines pad each heading to the line count of its name block, so the two
		// labels line up when both are centred in the same rect. For example, "Game Design:" plus
		// four newlines is five lines, matching "\n" plus four names; the heading sits on line one
		// and the names on lines two to five.
		titles = new string[] { 
			"", 
			LocaleManager.getLiteral("Game Design")+":\n\n\n\n", 
			LocaleManager.getLiteral("Production")+":\n\n",
			LocaleManager.getLiteral("Programming")+":\n\n\n\n", 
			
			LocaleManager.getLiteral("2D art")+":\n",
			LocaleManager.getLiteral("3D art")+":\n", 
			LocaleManager.getLiteral("Animation")+":\n\n",
			LocaleManager.getLiteral("Music & Sound effects")+":\n", 
			LocaleManager.getLiteral("Database")+":\n\n\n",
			LocaleManager.getLiteral("QA Testers")+":\n\n\n\n\n", 
			
			LocaleManager.getLiteral("Marketing")+":\n\n",
			LocaleManager.getLiteral("Localization")+":\n",
			LocaleManager.getLiteral("Community & Support")+":\n\n",
			"",
			
			LocaleManager.getLiteral("Special thanks")+":\n",
			"" };
		
		credits = new string[] {
			
			LocaleManager.getLiteral("a RenmeTra online production"),
			"\nAlan Brook\n"+
			"Ben Carter\n"+
			"Carl Dunn\n"+
			"Dan Ellis",
			"\nDan Ellis\n" +
			"Ed Foster",
			"\nBen Carter\n"+
			"Dan Ellis\n"+
			"Fred Grant\n"+
			"Gary Hill",
			"\nCarl Dunn",
			"\nHank Irwin",
			"\nIan Jones\n"+
			"Jack Kemp",
			"\nKarl Lane",
			"\nCarl Dunn\n"+
			"Alan Brook\n"+
			"Ian Jones",
			"\nBen Carter\n"+
			"Leo Mason\n"+
			"Alan Brook\n"+
			"Mike Nash\n"+
			"Neil Owen",
			"\nOscar Price\n"+
			"Paul Quinn",
			"\nRita Stone",
			"\nRita Stone\n"+
			"Paul Quinn",
			
			"Powered by Unity3D",
			"\n"+LocaleManager.getLiteral("to all the fans of Striker products"),
			"2010-2013 RenmeTra online" };
		
		// Background and footer are on, and the home button is off; footerBar uses texture 2.
		has_bg	= true;
		hasFooter = true;
		has_home_button = false;
		footerBar.setTexture(2);
		
		bg = new GUIObject("newGUI/pastilla_tria_camisetas",TextAnchor.MiddleCenter,0,0,null,960);
		logo = new GUIObject("newGUI/logo_striker_soccer",TextAnchor.UpperCenter,0,-30,null);
		
		player = new GUIObject(TextAnchor.MiddleRight, 60, -20, 300, 600, false);
		playerobject = GameObject.Find("player 1/player_normal_mesh");
		bot_eula = new GUIObject(LocaleManager.getLiteral("EULA"), TextAnchor.LowerCenter, -300,100, default_skin.GetStyle("buttontacticxl") );
		bot_tos = new GUIObject(LocaleManager.getLiteral("TOS"), TextAnchor.LowerCenter,0,100, default_skin.GetStyle("buttontacticxl"));
		bot_privacy = new GUIObject(LocaleManager.getLiteral("Privacy"), TextAnchor.LowerCenter, 300,100, default_skin.GetStyle("buttontacticxl"));
		
		gs = new GUIStyle();
		gs.font = default_skin.font;
		gs.wordWrap = true;
		
		r = new Rect(0,0,10,10);
		
		// The slide tween's onstart handler zeroes anim_alpha, so each entry starts invisible as
		// it begins sliding in from one panel-width to the right.
		anim_pos = 1;
		iTween.ValueTo(gameObject, new Hashtable() { 
			{"from",1f},
			{"to",0f},
			{"onupdate","startAnimUpdate"},
			{"onstart","start2AnimAlpha"},
			{"oncomplete","startAnimComplete"},
			{"time",2},
			{"delay",0},
			{"easetype","easeOutElastic"},
			});
		anim_alpha = 0;
		iTween.ValueTo(gameObject, new Hashtable() {
			{"from",0f},
			{"to",1f},
			{"onstart","start2AnimAlpha"},
			{"onupdate","startAnimAlpha"},
			{"time",1},
			{"delay",0.5f},
			{"easetype","easeOutQuad"}
			});
	}
	

	public override void startAnimUpdate(float size) {
		// Switching here, on the first update while anim_pos is still near 1, swaps the text while
		// it is offscreen to the right.
		current = next;
		anim_pos = size;
	}
	public void start2AnimAlpha() {
		anim_alpha = 0;
	}
	public void startAnimAlpha(float size) {
		anim_alpha = size;
	}
	public void startAnimComplete() {
		next = current +1;
		// Wraps after the last entry: when current is 15, next becomes 16, which equals
		// credits.Length, so it is reset to 0.
		if (next >= credits.Length) next = 0;

		iTween.ValueTo(gameObject, new Hashtable() {
			{"from",1f},
			{"to",0f},
			{"onupdate","startAnimUpdate"},
			{"oncomplete","startAnimComplete"},
			{"onstart","start2AnimAlpha"},
			{"time",2},
			{"delay",3},
			{"easetype","easeOutElastic"}
			});
		// With both delays at 3 seconds, each entry holds still for 3 seconds. Then the fade,
		// lasting 1 second, and the 2-second slide start together.
		iTween.ValueTo(gameObject, new Hashtable() {
			{"from",0f},
			{"to",1f},
			{"onupdate","startAnimAlpha"},
			{"onstart","start2AnimAlpha"},
			{"time",1},
			{"delay",3},
			{"easetype","easeOutQuad"}
			});
	}


	public override void CustomUpdate() {

	}

	public override void CustomGUI() {

		bg.draw();
		logo.drawShrink(40);
		// The x position runs from bg.rect.width when anim_pos is 1 down to 0 when anim_pos is 0.
		drawText(0+bg.rect.width * anim_pos,bg.rect.y,bg.rect.width,bg.rect.height,current,Color.black,TextAnchor.MiddleCenter);
		player.draw();
		if (bot_eula.button())
			Application.OpenURL("http://legal.example/legalapp/mobileeula/US/" + LocaleManager.current_locale_name + "/GM/");
		if (bot_tos.button())
			Application.OpenURL("http://legal.example/legalapp/WEBTERMS/US/" +LocaleManager.current_locale_name + "/PC/");
		if (bot_privacy.button())
			Application.OpenURL("http://legal.example/legalapp/WEBPRIVACY/US/"  + LocaleManager.current_locale_name + "/PC/");
		
	}

	public override void CustomPostGUI() {
		// Runs after CustomGUI, so the back button is checked after the panel has been drawn.
		if (botPrev.button ()) 	goBack();
	}

	public void drawText(float x,float y, float w,float h,int t,Color c,TextAnchor a) {
		r.xMin = x;
		r.yMin = y;
		r.xMax = x+w;
		r.yMax = y+h;
		gs.alignment = a;
		// Only the alpha of GUI.color is changed, and the previous colour is restored at the end
		// so later GUI calls draw at full opacity.
		float alpha = anim_alpha;
		Color col = GUI.color;
		Color prev = col;
		col.a = alpha;
		GUI.color = col;
		// The heading is drawn in red and the name block in colour c, over the same rect.
		gs.normal.textColor = Color.red;
		GUI.Label(r,titles[t],gs);
		gs.normal.textColor = c;
		GUI.Label(r,credits[t],gs);
		GUI.color = prev;
	}
	
	public override void goBack() {
		// Plays the button animation before leaving for the main menu and setting the global state
		// to Main.
		fireButtonAnim("prev",botPrev.rect);
		jumpScene("main_menu");
		GlobalData.state = GameState.Main;
	}
}

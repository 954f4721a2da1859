/*
 * Static controls tutorial screen. CustomStart loads the background, logo, joystick, halo and
 * energy bar sprites plus one shared GUIStyle. CustomGUI draws them with explanatory labels placed
 * relative to the halo and bar rects and scaled by xp and yp. When GlobalData.Control is "KIDS",
 * the joystick, halo and direction labels are left out, and holding the primary mouse button or a
 * touch returns to the main menu.
 */
using UnityEngine;

[System.Serializable]
public class Tutorial : DefaultGUI 
{
	public GUIObject bg;
	public GUIObject logo;
	public GUIObject joystick;
	public GUIObject aureola;
	public GUIObject barra;
	
	/// <summary>
	/// A single rect and style reused by every drawText call, so each call overwrites bounds, color
	/// and alignment before drawing.
	/// </summary>
	public Rect r;
	public GUIStyle gs;

	public override void CustomStart()
	{
		has_bg = true;
		title_anim = true;
		has_home_button = true;
		bg = new GUIObject("newGUI/fons_tutorial", TextAnchor.MiddleCenter,0,0);
		logo = new GUIObject("newGUI/logo_striker_soccer", TextAnchor.UpperCenter,0,-100);
		joystick = new GUIObject("newGUI/joystick", TextAnchor.MiddleLeft,90,0);
		aureola = new GUIObject("newGUI/joystick_aureola", TextAnchor.MiddleLeft,30,0);
		barra = new GUIObject("strikerGui/strikerHUD/barra_energia", TextAnchor.MiddleRight,20,0);

		gs = new GUIStyle();
		gs.font = default_skin.font;
		gs.wordWrap = true;

		r = new Rect(0,0,10,10);
		back_button = "main_menu";
	}

	public override void startAnimUpdate(float size)
	{
		bg.animAlpha(size);
	}

	public override void CustomUpdate ()
	{
		// Checks the held state every frame, so any touch leaves the screen.
		if(Input.GetMouseButton(0))
			jumpScene("main_menu");
	}

	public override void CustomGUI()
	{
		bg.draw ();
		logo.drawShrink(110);
		if(GlobalData.Control != "KIDS")
		{
			joystick.draw();
			aureola.draw();
		}
		barra.draw();

		if(GlobalData.Control != "KIDS")
		{
			drawText(aureola.rect.xMax + 10 * xp,
			         aureola.rect.yMin,
		    	     300 * xp,
		        	 300 * yp,
			         "DIRECTION CONTROL",
			         Color.red, 
			         TextAnchor.UpperLeft);
			
			drawText(aureola.rect.xMax + 10 * xp,
			         aureola.rect.yMin + (30 * yp),
			         200 * xp,
			         300 * yp,
			         "Use the direction control to move your player",
			         Color.black, 
			         TextAnchor.UpperLeft);
			
		}
		// The vertical position comes from the halo rect even in "KIDS" mode, where the halo is
		// not drawn.
		drawText(barra.rect.xMin - 250 * xp,
		         aureola.rect.yMin,
		         240 * xp,
		         300 * yp,
		         "Use a short tap to pass, tackle or jump, do a long tap for goal shoot",
		         Color.black, 
		         TextAnchor.UpperRight);

		drawText(aureola.rect.xMax + 90 * xp,
		         aureola.rect.yMin + (150 * yp),
		         400 * xp,
		         300 * yp,
		         "ACTION",
		         Color.red, 
		         TextAnchor.UpperLeft);

		drawText(aureola.rect.xMax + 90 * xp,
		         aureola.rect.yMin + (180 * yp),
		         400 * xp,
		         300 * yp,
		         "Press the right side of the screen to pass, jump, shoot or tackle",
		         Color.black, 
		         TextAnchor.UpperLeft);
		
		// Blinks in half-second steps: diffTime 0.6 gives floor 1, which is odd, so the text
		// shows; 1.1 gives 2 and hides it.
		if (Mathf.Floor(diffTime * 2) % 2 != 0)
		{
			drawText(0,
			     	bg.rect.yMax + 30 * yp,
			     	Screen.width,
			     	30 * yp,
			     	"Touch the screen to continue!",
			     	Color.red, 
			     	TextAnchor.UpperCenter);
		}
		
	}

	/// <summary>
	/// Writes x, y, width and height into the shared rect's edges instead of creating a new Rect.
	/// </summary>
	public override void drawText(float x,float y,float w,float h,string t,Color c,TextAnchor a)
	{
		r.xMin = x;
		r.yMin = y;
		r.xMax = x + w;
		r.yMax = y + h;

		gs.normal.textColor = c;
		gs.alignment = a;

		GUI.Label(r,t,gs);
	}

}

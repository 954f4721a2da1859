/*
 * Draws immediate-mode text labels and a two-colour bar for OnGUI code, using shared static styles
 * and a single reused Rect. showLabel draws plain text, or first draws a shadow-coloured outline
 * by stepping the rect around the target point. After each call it resets default_anchor and
 * default_color, so a caller's change to either lasts for one label only. getStyle and the outline
 * offsets scale with screen width relative to an 800 px reference.
 */
using UnityEngine;

/// <summary>
/// FUNCIONES ESTÁTICAS
/// </summary>
public class GuiStaticFunctions : MonoBehaviour{
	public static GUIStyle style_70;
	public static GUIStyle style_30;
	public static GUIStyle style_36;
	public static GUIStyle style_24;
	public static GUIStyle style_18;
	public static GUIStyle style_40;

	public static TextAnchor default_anchor=TextAnchor.MiddleCenter;
	public static Color default_color=Color.black;
	public static Color shadowColor=new Color(0,0,0,0.8f);
	public static Font font=(Font)Resources.Load("newGUI/fontDinamica");
	/// <summary>
	/// Shared scratch rectangle: showLabel and showEnergyBar overwrite its position and size on
	/// every call instead of allocating a new Rect.
	/// </summary>
	public static Rect r=new Rect(0,0,10,10);
	public static Texture bar_text=(Texture)Resources.Load("newGUI/stars_gold");

	public static void showLabel(float x, float y, float w, float h, float fs,string text, bool color, GUIStyle textstyle){
		textstyle.alignment=default_anchor;
		
		r.x=x;
		r.y=y;
		r.width=w;
		r.height=h;
		
		// When color is true, the text is drawn once in default_color. When it is false, eight
		// shadow copies are drawn first and the text is drawn on top.
		if(color){
			textstyle.normal.textColor=default_color;
		}else{
			// The offset step is the screen width over 800, rounded: 1280 px gives 1.6, which
			// rounds to 2. Below 400 px it rounds to 0, and every shadow copy lands on the text
			// itself.
			float escalado=Mathf.Round((float)Screen.width/800);
			textstyle.normal.textColor=shadowColor;
			// The steps visit (x-1,y-1), (x-1,y+1), (x+1,y+1), (x+1,y-1), then (x,y-1), (x,y+1),
			// (x-1,y) and (x+1,y), each times escalado. The rect ends back at (x,y), so the final
			// label is centred.
			r.y-=1*escalado;r.x-=1*escalado;GUI.Label(r,text,textstyle);r.y+=2*escalado;GUI.Label(r,text,textstyle);r.x+=2*escalado;GUI.Label(r,text,textstyle);r.y-=2*escalado;GUI.Label(r,text,textstyle);	r.x-=1*escalado;
			r.y+=1*escalado; r.y-=1*escalado;GUI.Label(r,text,textstyle);r.y+=2*escalado;GUI.Label(r,text,textstyle);r.y-=1*escalado;
			r.x-=1*escalado;GUI.Label(r,text,textstyle);r.x+=2*escalado;GUI.Label(r,text,textstyle);r.x-=1*escalado;
			
			textstyle.normal.textColor=default_color;
		}
		
		GUI.Label(r,text,textstyle);
		
		// Resetting here means a caller that changes default_anchor or default_color before a call
		// affects only that call.
		default_anchor=TextAnchor.MiddleCenter;
		default_color=Color.black;
	}

	/// <summary>
	/// The font size is fs*0.8*(width/800), rounded. For example, fs=30 on a 1600 px screen gives
	/// 30*0.8*2 = 48.
	/// </summary>
	public static GUIStyle getStyle(float fs){
		return new GUIStyle{
			font = GuiStaticFunctions.font,
			wordWrap = true,
			fontSize = (int)Mathf.Round(fs*0.8f*(Screen.width/800f))
		};
	}

	/// <summary>
	/// Draws the full rect in red, then a green overlay whose width is w*valor/99. For example,
	/// w=200 and valor=49.5 gives a 100 px green part.
	/// </summary>
	public static void showEnergyBar(float x, float y, float w, float h, float valor){
		r.x=x;
		r.y=y;
		r.width=w;
		r.height=h;
		// GUI.color tints everything drawn afterwards, so it is saved here and restored at the
		// end.
		Color oldc=GUI.color;
		GUI.color=Color.red;
		GUI.DrawTexture(r,bar_text,ScaleMode.StretchToFill);


		// Values above 99 are capped so the green part never exceeds the red background.
		if(valor>99){valor=99;}
		r.width=w*valor/99;
		GUI.color=Color.green;
		GUI.DrawTexture(r,bar_text,ScaleMode.StretchToFill);

		GUI.color=oldc;
	}
}

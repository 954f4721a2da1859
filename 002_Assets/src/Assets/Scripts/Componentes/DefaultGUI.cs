/*
 * Provides the shared base for the game's immediate-mode menu screens, together with the widget
 * classes those screens draw with. The first call to loadSkin, made from Start, builds static
 * skins, scale factors (xp, yp) and shared widgets. All of them are laid out on a virtual canvas
 * 960 units wide and mapped to pixels through getRectSize. Each frame, Update runs paged
 * horizontal scrolling and the mission menu state machine. OnGUI then draws the background, the
 * screen content through the Custom* hooks, the header and user bar, the footer, the popups and
 * the tutorial arrow, disabling input behind any open modal. jumpScene only records a destination,
 * so the next OnGUI pass can show the loading screen before the load. Spending golden balls goes
 * through popupBalones or popupBalonesRich and ends in balonesCallback, which acts on the stored
 * referer string.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public partial class DefaultGUI : MonoBehaviour {

/// <summary>
/// A null value means loadSkin has not run yet. Its first call fills this and the other static
/// widgets, and because they are static they stay built across scene loads.
/// </summary>
protected static UnityEngine.GUISkin default_skin;
/// <summary>
/// Background picture; Start scales it to the screen width to size bgRect and fullRect, and showBG
/// draws it.
/// </summary>
private static UnityEngine.Texture textfondo;
/// <summary>
/// Every dimming layer (popups, loading screen, mission overlay, drawPijama stripes) draws this
/// texture tinted through GUI.color.
/// </summary>
protected static UnityEngine.Texture textoverlay;
protected static UnityEngine.Texture fondo_blanco_px;
/// <summary>
/// Shared corner and navigation buttons. botPrev and botNext are re-anchored from their textures on
/// every loadSkin call, and botNext is rebuilt in each Start before CustomStart, so a screen can
/// replace its style there, as setBallButton does.
/// </summary>
protected static DefaultGUI.GUIObject botNext;
protected static DefaultGUI.GUIObject botPrev;
protected static DefaultGUI.GUIObject botNextOK;
protected static DefaultGUI.GUIObject botPrevCancel;
protected static DefaultGUI.GUIObject botHome;
protected static DefaultGUI.GUIObject botStore;
protected static DefaultGUI.GUIObject botComp;
protected static DefaultGUI.GUIObject cornerTop;
protected static DefaultGUI.GUIObject cornerBottom;
protected static DefaultGUI.GUIObject headerBar1;
protected static DefaultGUI.GUIObject headerBar1b;
protected static DefaultGUI.GUIObject footerBar;

/// <summary>
/// User bar widgets, laid out right to left by loadSkin starting from the golden-ball icon. OnGUI
/// makes the name, rank and ball icon clickable.
/// </summary>
protected static DefaultGUI.GUILabel userBarName;
protected static DefaultGUI.GUIObject userBarSeparator1;
protected static DefaultGUI.GUIObject userBarRankIcon;
protected static DefaultGUI.GUILabel userBarRank;
protected static DefaultGUI.GUIObject userBarSeparator2;
protected static DefaultGUI.GUIObject userBarGoldenBallIcon;
protected static DefaultGUI.GUILabel userBarGoldenBall;


//tutorial entrenador
protected static DefaultGUI.GUIObject flecha_tutorial;
/// <summary>
/// Coach tutorial overlay. The arrow is moved by whichever GUIObject is the tutorial target, while
/// the avatar, its bar and tutorial_text_tut fade together under the showing/hiding flags, timed
/// from time_tutorial_text.
/// </summary>
protected static DefaultGUI.GUIObject entrenador_tutorial;
protected static DefaultGUI.GUIObject sombra_tutorial;
protected static bool showing_tutorial_text;
protected static bool hiding_tutorial_text;
protected static float time_tutorial_text;
/// <summary>
/// Instance flag, distinct from tutorial_state.is_tutorial_top. OnGUI draws the arrow and coach
/// text only while this is true, and it also suppresses the golden-ball spend popup.
/// </summary>
public bool is_tutorial_top = false;
protected static string tutorial_text_tut = "";

protected static DefaultGUI.GUIPopUp botHomePopup;
/// <summary>
/// Set when the home button is pressed. While it is true, OnGUI disables everything else and draws
/// only the confirmation popup as interactive.
/// </summary>
protected static bool botHomePopup_visible;

/// <summary>
/// jumpScene sets this to true only when the scene being left is the store, so the next screen can
/// tell where it came from.
/// </summary>
public static bool commingFromStore = false;
/// <summary>
/// Value of scrollposition.x captured the first time startScroll runs. GUIPlayer.buttonShrinkScroll
/// uses it as the reference when mapping a card inside the scroll view.
/// </summary>
public static float initscrollposition;

/// <summary>
/// Side menu size in virtual units. GUIPopUp built with has_menu shifts right by half this width
/// (86 units).
/// </summary>
protected static float competition_menu_margin = 20;
protected static float competition_menu_width = 172;

public DateTime earth_birth_time;

protected bool has_home_button = true;
protected bool has_competition_button;

/// <summary>
/// Copied into GUI.depth on each OnGUI. The coach text temporarily uses depth 0 and then restores
/// this value.
/// </summary>
protected float gui_depth = 100;

/// <summary>
/// bgRect is the background centred vertically; fullRect is the rect showBG actually draws into
/// (see Start for the numbers).
/// </summary>
protected Rect bgRect;
protected Rect fullRect;
/// <summary>
/// Whole-screen rect, fixed at the resolution seen on the first loadSkin, used by every full-screen
/// overlay.
/// </summary>
protected static Rect fullWindowRect;

/// <summary>
/// Size of the virtual canvas. Width is always 960; loadSkin derives the height from the screen
/// aspect ratio.
/// </summary>
protected static float finalw = 960;
protected static float finalh = 480;

protected string title;
protected bool title_anim;
protected bool hasTitle;
protected bool hasTitle2;
protected bool hasFooter;
/// <summary>
/// Screen-wide fade. The iTween call in Start drives it from 0 to 1 over one second through
/// alphaUpdate, and OnGUI applies it to GUI.color before drawing.
/// </summary>
private float alpha = 0;

/// <summary>
/// Pixels per virtual unit. Every offset and size given in virtual units is multiplied by these
/// before drawing; loadSkin derives them.
/// </summary>
public static float xp = 0;
public static float yp = 0;


/// <summary>
/// startTime comes from the real-time clock in Start, and OnGUI refreshes diffTime from it, giving
/// seconds since the screen started regardless of time scale.
/// </summary>
protected float startTime;
protected float diffTime;
/// <summary>
/// Button pulse state: anim_button_name picks which shared button ("prev" or "next") buttonUpdate
/// moves between anim_button_init and anim_button_final.
/// </summary>
protected string anim_button_name = "";
protected Rect anim_button_rect;
protected Rect anim_button_init;
protected Rect anim_button_final;

/// <summary>
/// has_scrolling enables the paged scroller in Update. scrolling is true only while the first mouse
/// button is held after a press that started inside scrollRectMouse.
/// </summary>
protected bool has_scrolling = false;
protected bool scrolling;
private float scrollStart;

/// <summary>
/// When true, Update keeps the snap target page between scrollLimitLeft pages from the start and
/// scrollLimitRight pages from the end.
/// </summary>
protected bool scrollLimited = true;

/// <summary>
/// Scroll model, in pixels unless noted. scrollOffset is the committed position and scrollCurrent
/// the live drag distance. scrollDest is the snap target, scrollWidth the page width in virtual
/// units and scrollCount the number of pages. scrollOffsetDiff shifts every snap target by a fixed
/// number of virtual units.
/// </summary>
protected float scrollDist;
protected float scrollOffset;
protected float scrollOffsetDiff;
protected float scrollCurrent;
protected int scrollCurrentSelection = 0;
protected float scrollWidth;
protected float scrollDest;
protected float scrollCount;

/// <summary>
/// scrollRect is the on-screen viewport, scrollRectMouse the same area in bottom-up mouse
/// coordinates, and scrollRect2 the content area; startScroll builds the last two once.
/// </summary>
protected Rect scrollRect;
protected Rect scrollRectMouse;
protected Rect scrollRect2;
protected bool scrollRect2_exists = false;
/// <summary>
/// Drag speed in pixels per second, measured while dragging and decayed as inertia after release.
/// </summary>
protected float scroll_speed = 0;

protected int scrollLimitLeft;
protected int scrollLimitRight;
private DefaultGUI.GUIObject escudo_title;
private float lastCw;

private GUIStyle scrollStyle;

protected string back_button = "exit";
/// <summary>
/// jumpScene sets this, and Start of the next screen clears it. While it is set, OnGUI draws only
/// the loading screen and calls jumpSceneComplete.
/// </summary>
protected static bool jumpingScene;
/// <summary>
/// Name of the scene to load; emptied once the load has been issued.
/// </summary>
private static string jumpDestScene = "";
/// <summary>
/// Lets a screen show the loading screen without a pending scene change.
/// </summary>
protected bool forceLoading;
private float jumpSceneAlpha = 0;

protected bool has_bg;
protected bool has_corners;

/// <summary>
/// lastSceneStore is where the store returns to. previous_scene is the scene left by the last
/// jumpScene, unless that call ignored the referer.
/// </summary>
public static string lastSceneStore = "";
public static string previous_scene = "";

protected Vector2 scrollposition = new Vector2(0, 0);

/// <summary>
/// Database handle shared by all screens, taken from GlobalData or opened by the first Start that
/// finds none.
/// </summary>
public static SqliteDatabase database;
public static DefaultGUI.GUIMenuMission mission_menu;
public static DefaultGUI.GUIPremioBalones gb_rewards_menu;
/// <summary>
/// Generic confirmation for spending golden balls; popupBalones rewrites its message before showing
/// it.
/// </summary>
protected static DefaultGUI.GUIPopUp popGoldenBalls;
/// <summary>
/// Skip-mission request: GUIMenuMission.draw fills these when a skip button is pressed, and Update
/// consumes them by opening the spend popup.
/// </summary>
protected static int balonesSkipMission;
protected static int indexSkipMission;
protected static bool solveSkipMission;
/// <summary>
/// The single on-screen keyboard shared by every InputText field; fieldSelected records which
/// numbered field it is editing.
/// </summary>
public static iPhoneKeyboard keyboard;

/// <summary>
/// One TutorialState shared by all GUIObjects. The first Awake creates it, and each GUIObject
/// copies the reference when it is constructed, so the flags set on one element are seen by every
/// other.
/// </summary>
public static DefaultGUI.TutorialState tutorial_state;

/// <summary>
/// Counter animation for awarded balls: rest is how many still have to be added to the displayed
/// total, current is the number shown. updateGoldenBallsAward moves one into the other.
/// </summary>
protected static int golden_balls_award_rest = 0;
protected static int golden_balls_award_current = 0;

/// <summary>
/// Number of the InputText field that owns the keyboard, or -1 when none does.
/// </summary>
public static int fieldSelected = -1;

/// <summary>
/// Loading screen widgets. Start picks one of the loadingHints keys at random for hintLabel.
/// </summary>
public static DefaultGUI.GUILabel hintLabel;
public static DefaultGUI.GUILabel loadingLabel;
public static DefaultGUI.GUIObject hintBG;
/// <summary>
/// Locale keys rather than display text; each is passed through LocaleManager.getLiteral before
/// being shown.
/// </summary>
public static string[] loadingHints = new string[]{"loading_hint_0","loading_hint_1","loading_hint_2","loading_hint_3","loading_hint_4","loading_hint_5","loading_hint_6","loading_hint_7","loading_hint_8","loading_hint_9","loading_hint_10","loading_hint_11"};

/// <summary>
/// Scratch rect reused by drawPijama and drawPijamaButton on every call.
/// </summary>
private static Rect pijama_rect;

/// <summary>
/// State of the spend popup: visibility, cost, the referer string balonesCallback dispatches on,
/// and the id of the item being paid for.
/// </summary>
public static bool show_popGoldenBalls;
public static int cant_popGoldenBalls;
public static string referer_popGoldenBalls = "";
public static int object_popGoldenBalls;

/// <summary>
/// A texture or styled element placed through getRectSize. Every draw and button method skips when
/// alpha is 0 or below, and its buttons are gated by the shared tutorial state.
/// </summary>
[Serializable]
public class GUIObject {
	/// <summary>
	/// tx is the main texture; tx2 is the alternate one, used when state is not 1 (see setTexture
	/// and drawWithState).
	/// </summary>
	public Texture tx;
	public Texture tx2;
	public Rect rect;
	public GUIStyle st;
	public string tx_path = "";
	public int state = 1;
	public string label;
	/// <summary>
	/// Scratch rect recomputed by each *Shrink call, so it only ever reflects the last call.
	/// </summary>
	public Rect rect_shrink;
	/// <summary>
	/// Constructor offsets kept in virtual units, so the animAppear* methods can place the element
	/// relative to its anchored edge.
	/// </summary>
	public float offx;
	public float offy;
	/// <summary>
	/// At 0 or below, draw calls return at once and button calls report false.
	/// </summary>
	public float alpha = 1;
	Rect renderRect;

	/// <summary>
	/// Marks the one element that stays clickable while tutorial_state.is_tutorial_top is set; a
	/// successful press clears both flags.
	/// </summary>
	public bool is_tutorial;
	DefaultGUI.TutorialState tutorial_state;

	public bool has_audio = true;

	/// <summary>
	/// Builds a blank area of the given virtual size instead of a skin texture: rect gets width*xp
	/// by height*yp, and tx is loaded from a fixed resource chosen by big. That resource must load,
	/// because its width is read right afterwards for renderRect.
	/// </summary>
	public GUIObject ( UnityEngine.TextAnchor anchor, float offsetx, float offsety, float width, float height, bool big ){
		tutorial_state = DefaultGUI.tutorial_state;
		st = new GUIStyle();
		rect = DefaultGUI.getRectSize ( anchor, offsetx, offsety, width*DefaultGUI.xp, height*DefaultGUI.yp );
		offx = offsetx;
		offy = offsety;
		if ( big ){
			tx_path = "newGUI/renderTextBig";
			tx = (Texture)UnityEngine.Resources.Load(tx_path);
		}
		else{
			tx_path = "newGUI/renderText";
			tx = (Texture)UnityEngine.Resources.Load(tx_path);
		}
		this.renderRect = new Rect ( 0, 0, tx.width, tx.height);
		this.rect_shrink = new Rect ( 0, 0, 0, 0);
	}

	/// <summary>
	/// Same as the constructor above, except that when big is true the caller's resource path
	/// replaces the fixed one.
	/// </summary>
	public GUIObject ( UnityEngine.TextAnchor anchor, float offsetx, float offsety, float width, float height, bool big, string rend_tex ){
		tutorial_state = DefaultGUI.tutorial_state;
		st = new GUIStyle();
		rect = DefaultGUI.getRectSize ( anchor, offsetx, offsety, width*DefaultGUI.xp, height*DefaultGUI.yp );
		offx = offsetx;
		offy = offsety;
		if ( big ){
			tx_path = rend_tex;
			tx = (Texture)UnityEngine.Resources.Load(tx_path);
		}
		else{
			tx_path = "newGUI/renderText";
			tx = (Texture)UnityEngine.Resources.Load(tx_path);
		}
		this.renderRect = new Rect ( 0, 0, tx.width, tx.height);
		this.rect_shrink = new Rect ( 0, 0, 0, 0);
	}

	/// <summary>
	/// Texture-only element: tname is a Resources path, and the texture's own size sets the rect
	/// (see createObject).
	/// </summary>
	public GUIObject ( string tname, UnityEngine.TextAnchor anchor, float offsetx, float offsety ){
		createObject ( tname, anchor, offsetx, offsety, null, 0 );
	}

	/// <summary>
	/// Styled element: tname becomes the button text, and the style's normal background sizes the
	/// rect.
	/// </summary>
	public GUIObject ( string tname, UnityEngine.TextAnchor anchor, float offsetx, float offsety, GUIStyle style ){
		createObject ( tname, anchor, offsetx, offsety, style, 0 );
	}

	/// <summary>
	/// A forced_width above 0 fixes the width in virtual units and keeps the texture's aspect ratio
	/// through getRectTextForced.
	/// </summary>
	public GUIObject ( string tname, UnityEngine.TextAnchor anchor, float offsetx, float offsety, GUIStyle style, float forced_width ){
		createObject ( tname, anchor, offsetx, offsety, style, forced_width );
	}

	/// <summary>
	/// These three constructors set nothing; GUILabel calls them and computes its own rect and
	/// text.
	/// </summary>
	public GUIObject ( string t, string s, float x, float y, float w, float h ){
	}

	public GUIObject ( string t, string s, float x, float y, float w, float h, float forcew, float forceh ){
	}

	public GUIObject ( UnityEngine.TextAnchor anchor, string t, string s, float x, float y, float w, float h ){
	}

	/// <summary>
	/// Without a style, tname is loaded as a texture, label is cleared and a fresh style gets that
	/// texture as its normal background. With a style, tname stays as the button text and tx is
	/// taken from the style, so the style's background must exist to size the rect. Offsets are
	/// stored for the animAppear* methods.
	/// </summary>
	public virtual void  createObject ( string tname, UnityEngine.TextAnchor anchor, float offsetx, float offsety, GUIStyle style, float forced_width ){
		this.tutorial_state = DefaultGUI.tutorial_state;
		this.label = tname;
		if ( style == null ){
			this.tx_path = tname;
			this.tx = (Texture)UnityEngine.Resources.Load(tx_path);
            this.label = "";
            st = new GUIStyle ( );
			st.normal.background = (Texture2D)tx;
		}
		else{
			this.st = style;
			this.tx = (Texture)style.normal.background;
		}
		// Forced-width example: texture 200x50, forced 960, xp 1.333 gives w = 1280 px and h =
		// 1280*50/200 = 320 px.
		if ( forced_width > 0 ){
			rect = DefaultGUI.getRectTextForced ( tx, anchor, offsetx, offsety, forced_width );
		}
		else{
			rect = DefaultGUI.getRectText ( tx, anchor, offsetx, offsety );
		}
		offx = offsetx;
		offy = offsety;
		// A style named "soundbutton" gets one fixed texture in all four states, whatever the skin
		// had.
		if ( st.name == "soundbutton" ){
			tx_path = "newGUI/boton_sound";
			tx = (Texture)UnityEngine.Resources.Load(tx_path);
			st.normal.background = (Texture2D)tx;
			st.hover.background = (Texture2D)tx;
			st.active.background = (Texture2D)tx;
			st.focused.background = (Texture2D)tx;
		}		
	}

	/// <summary>
	/// Grows the rect by mx and my virtual units on every side; negative values shrink it. For
	/// example, mx 10 at xp 1.5 moves the left edge 15 px left and adds 30 px to the width.
	/// </summary>
	public virtual void  setMargin ( float mx, float my ){
		rect = new Rect ( rect.xMin - mx * DefaultGUI.xp, rect.yMin - my * DefaultGUI.yp, rect.width + 2 * mx * DefaultGUI.xp, rect.height + 2 * my * DefaultGUI.yp );
	}

	public virtual void  setTutorial ( bool tut, DefaultGUI.TutorialState tutstat ){
		this.setTutorial ( tut, tutstat, 0, 0 );
	}
	
	/// <summary>
	/// Makes this element the tutorial target. It centres the shared arrow over the rect (plus
	/// offx) and raises the shared is_tutorial_top, so every other element's button is disabled.
	/// offy is kept as flecha_y and added to the arrow's height each time button runs.
	/// </summary>
	public virtual void  setTutorial ( bool tut, DefaultGUI.TutorialState tutstat, float offx, float offy ){
		is_tutorial = tut;
		if ( is_tutorial ){
			tutorial_state = tutstat;
			flecha_tutorial.rect.x = (rect.xMin + rect.xMax)/2 - flecha_tutorial.rect.width/2 + offx;
			tutorial_state.is_tutorial_top = true;
			tutorial_state.flecha_autonoma = false;
			tutorial_state.flecha_x = offx;
			tutorial_state.flecha_y = offy;
		}
	}

	/// <summary>
	/// Replaces only the normal-state background; the hover, active and focused states keep their
	/// textures.
	/// </summary>
	public virtual void  setTexture1 ( Texture tex ){
		tx = tex;
		st.normal.background = (Texture2D)tx;
	}

	/// <summary>
	/// Loads the alternate texture and re-reads tx from the style's normal background, so both are
	/// ready for setTexture and drawWithState.
	/// </summary>
	public virtual void  loadTexture2 ( string tname ){
		tx2 = (Texture)UnityEngine.Resources.Load(tname);
		tx = st.normal.background;
	}

	/// <summary>
	/// State 1 puts tx into all four style states; any other value puts tx2 there. state records
	/// the choice for drawWithState.
	/// </summary>
	public virtual void  setTexture ( int i ){
		if ( i == 1 ){
			st.normal.background = (Texture2D)tx;
			st.hover.background = (Texture2D)tx;
			st.active.background = (Texture2D)tx;
			st.focused.background = (Texture2D)tx;
		}
		else{
			st.normal.background = (Texture2D)tx2;
			st.hover.background = (Texture2D)tx2;
			st.active.background = (Texture2D)tx2;
			st.focused.background = (Texture2D)tx2;
		}
		state = i;
	}

	/// <summary>
	/// Stretches the texture over rect at this element's alpha, then puts back the previous GUI
	/// alpha so later draws are unaffected.
	/// </summary>
	public virtual void  drawFill ( ){
		if ( alpha <= 0 )
			return;
		float c = GUI.color.a;
		Color col = GUI.color;
		col.a = alpha;
		GUI.color = col;
		GUI.DrawTexture ( rect, tx, ScaleMode.StretchToFill);
		col = GUI.color;
		col.a = c;
		GUI.color = col;
	}

	/// <summary>
	/// Draws the stretched texture, then an empty button over the same rect, without tutorial
	/// gating or click sound.
	/// </summary>
	public virtual bool  drawFillButton ( ){
		drawFill ( );
		return GUI.Button ( rect, "", this.st);
	}

	/// <summary>
	/// Stretched version of drawShrink; see there for how the smaller rect is computed.
	/// </summary>
	public virtual void  drawFillShrink ( float marg ){
		if ( alpha <= 0 )
			return;
		float rs = (rect.width - 2 * marg * DefaultGUI.xp) / rect.width;
		rect_shrink.xMin = rect.xMin + marg * DefaultGUI.xp;
		rect_shrink.yMin = rect.yMin + marg * DefaultGUI.yp;
		rect_shrink.width = rect.width * rs;
		rect_shrink.height = rect.height * rs;

		float c = GUI.color.a;
		Color col = GUI.color;
		col.a = alpha;
		GUI.color = col;
		GUI.DrawTexture ( rect_shrink, tx, ScaleMode.StretchToFill);
		col = GUI.color;
		col.a = c;
		GUI.color = col;
	}

	/// <summary>
	/// Scales the texture to fit inside rect, keeping its aspect ratio, at this element's alpha.
	/// </summary>
	public virtual void  draw ( ){
		if ( alpha <= 0 )
			return;
		float c = GUI.color.a;
		Color col = GUI.color;
		col.a = alpha;
		GUI.color = col;
		GUI.DrawTexture ( rect, tx, ScaleMode.ScaleToFit);
		col = GUI.color;
		col.a = c;
		GUI.color = col;
	}

	/// <summary>
	/// Draws the texture tinted black at this alpha, then restores the previous alpha and colour
	/// channels. Unlike the other draw methods, it has no early return for alpha 0.
	/// </summary>
	public virtual void  drawShadow ( ){
        float c = GUI.color.a;
        float r = GUI.color.r;
        float g = GUI.color.g;
        float b = GUI.color.b;

        Color col = GUI.color;
        col.a = alpha;
        GUI.color = col;

        col = GUI.color;
        col.r = 0;
        GUI.color = col;

        col = GUI.color;
        col.g = 0;
        GUI.color = col;

        col = GUI.color;
        col.b = 0;
        GUI.color = col;

        GUI.DrawTexture ( rect, tx, ScaleMode.ScaleToFit);

        col = GUI.color;
        col.a = c;
        GUI.color = col;

        col = GUI.color;
        col.r = r;
        GUI.color = col;

        col = GUI.color;
        col.g = g;
        GUI.color = col;

        col = GUI.color;
        col.b = b;
        GUI.color = col;
    }

	/// <summary>
	/// Draws tx when state is 1 and tx2 otherwise.
	/// </summary>
	public virtual void  drawWithState ( ){
		if ( alpha <= 0 )
			return;
		float c = GUI.color.a;
		Color col = GUI.color;
		col.a = alpha;
		GUI.color = col;
		GUI.DrawTexture ( rect, (state == 1)? tx : tx2 , ScaleMode.ScaleToFit);
		col = GUI.color;
		col.a = c;
		GUI.color = col;
	}

	/// <summary>
	/// Insets the rect by marg virtual units at the top-left and scales width and height by the
	/// same ratio rs, which is taken from the width. For example, a 100x60 px rect with marg 10 at
	/// xp 1 gives rs 0.8, so an 80x48 rect is drawn 10 px right and down. A negative marg enlarges
	/// instead, which callers use for pulsing.
	/// </summary>
	public virtual void  drawShrink ( float marg ){
		if ( alpha <= 0 )
			return;
		float rs = (rect.width - 2 * marg * DefaultGUI.xp) / rect.width;
		rect_shrink.xMin = rect.xMin + marg * DefaultGUI.xp;
		rect_shrink.yMin = rect.yMin + marg * DefaultGUI.yp;
		rect_shrink.width = rect.width * rs;
		rect_shrink.height = rect.height * rs;

		float c = GUI.color.a;
		Color col = GUI.color;
		col.a = alpha;
		GUI.color = col;
		GUI.DrawTexture ( rect_shrink, tx);
		col = GUI.color;
		col.a = c;
		GUI.color = col;
	}

	/// <summary>
	/// Temporarily replaces GUI.matrix with translate-to-centre, rotate by rot degrees about the
	/// back axis, and translate back, so the shrunken texture turns about its own centre. The
	/// cached matrix is restored afterwards.
	/// </summary>
	public virtual void  drawRotate ( float shrink, float rot ){
		Matrix4x4 gm_cache = GUI.matrix;
		float centerX = this.rect.x + this.rect.width / 2;
		float centerY = this.rect.y + this.rect.height / 2;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, Vector3.one) * Matrix4x4.TRS(new Vector3(centerX, centerY, 0), Quaternion.identity, Vector3.one) * Matrix4x4.TRS (Vector3.zero, Quaternion.AngleAxis(rot,Vector3.back) ,Vector3.one) * Matrix4x4.TRS(new Vector3(-centerX, -centerY, 0), Quaternion.identity, Vector3.one);
		drawShrink ( shrink );
		GUI.matrix = gm_cache;
	}

	/// <summary>
	/// Draws the label text with the style, without a texture, at this alpha.
	/// </summary>
	public virtual void  drawlabel ( ){
		if ( alpha <= 0 )
			return;
		float c = GUI.color.a;
		Color col = GUI.color;
		col.a = alpha;
		GUI.color = col;
		GUI.Label(rect, label, st );
		col = GUI.color;
		col.a = c;
		GUI.color = col;
	}

	/// <summary>
	/// Draws tit instead of label, putting tx back as the normal background first.
	/// </summary>
	public virtual void  draw ( string tit ){
		if ( alpha <= 0 )
			return;
		float c = GUI.color.a;
		Color col = GUI.color;
		col.a = alpha;
		GUI.color = col;
		st.normal.background = (Texture2D)tx;
		GUI.Label(rect, tit, st );
		col = GUI.color;
		col.a = c;
		GUI.color = col;
	}

	/// <summary>
	/// Tutorial gating: while the shared is_tutorial_top is set, every element except the target is
	/// drawn with GUI.enabled false. The target moves the shared arrow above itself. GUI.enabled is
	/// restored to its earlier value, so the gating does not leak to later controls. A press plays
	/// the click sound unless has_audio is off, and ends the tutorial step.
	/// </summary>
	public virtual bool  button ( ){
		bool response;
		if ( alpha <= 0 ){
            return false;
		}
		else{
			//si estamos activando un tutorial del entrenador, solo responden los elementos que tienen is_tutorial=true
			if ( tutorial_state.is_tutorial_top ){
				bool enab = UnityEngine.GUI.enabled;
				if ( !is_tutorial ){
					UnityEngine.GUI.enabled = false;
				}
				
				response = drawButton ( );
				
				if ( is_tutorial ){
					// The arrow sits 1.1 arrow heights above the rect and bobs 10 virtual units at
					// 10 rad/s. With arrow height 40, rect top 300, yp 1 and flecha_y 0, its y
					// moves between 246 and 266.
					DefaultGUI.flecha_tutorial.rect.y = rect.yMin - DefaultGUI.flecha_tutorial.rect.height*1.1f - 10*DefaultGUI.yp * Mathf.Sin(Time.time*10) + tutorial_state.flecha_y;
					tutorial_state.draw_flecha = true;
				}
				UnityEngine.GUI.enabled = enab;
			}
			else{
				response = drawButton ( );
			}

			if ( response == true ) {
				if ( has_audio ){
					MyUnitySingleton.playClickButton ( );
				}
				is_tutorial = false;
				tutorial_state.is_tutorial_top = false;
			}

			return response;
		}
	}

	/// <summary>
	/// Draws the button at this alpha; a press clears the tutorial flags here, before button clears
	/// them again.
	/// </summary>
	private bool  drawButton ( ){
		bool response = false;

		float c = GUI.color.a;
		Color col = GUI.color;
		col.a = alpha;
		GUI.color = col;
		response = GUI.Button( rect, label, st);
		col = GUI.color;
		col.a = c;
		GUI.color = col;

		if ( response == true){
			is_tutorial = false;
			tutorial_state.is_tutorial_top = false;
		}

		return response;
	}

	/// <summary>
	/// Button over the shrunken rect computed as in drawShrink; returns false at alpha 0 without
	/// drawing.
	/// </summary>
	public virtual bool  drawButtonShrink ( float marg ){
		if ( alpha <= 0 )
			return false;
		float rs = (rect.width - 2 * marg * DefaultGUI.xp) / rect.width;
		rect_shrink.xMin = rect.xMin + marg * DefaultGUI.xp;
		rect_shrink.yMin = rect.yMin + marg * DefaultGUI.yp;
		rect_shrink.width = rect.width * rs;
		rect_shrink.height = rect.height * rs;

		float c = GUI.color.a;
		bool retvalue;
		Color col = GUI.color;
		col.a = alpha;
		GUI.color = col;
		retvalue = GUI.Button ( rect_shrink, label, st);
		col = GUI.color;
		col.a = c;
		GUI.color = col;
		return retvalue;
	}

	/// <summary>
	/// Same gating and press handling as button, on the shrunken rect. The arrow is still placed
	/// from the full rect.
	/// </summary>
	public virtual bool  buttonShrink ( float marg ){
		bool response;
		if ( alpha <= 0 ){
            return false;
		}
		else{
			//si estamos activando un tutorial del entrenador, solo responden los elementos que tienen is_tutorial=true
			if ( tutorial_state.is_tutorial_top ){
				bool enab = UnityEngine.GUI.enabled;
				if ( !is_tutorial ){
					UnityEngine.GUI.enabled = false;
				}
				
				response = drawButtonShrink (marg);
				
				if ( is_tutorial ){
					DefaultGUI.flecha_tutorial.rect.y = rect.yMin - DefaultGUI.flecha_tutorial.rect.height*1.1f - 10*DefaultGUI.yp * Mathf.Sin(Time.time*10) + tutorial_state.flecha_y;
					tutorial_state.draw_flecha = true;
				}
				UnityEngine.GUI.enabled = enab;
			}
			else{
				response = drawButtonShrink (marg);
			}

			if ( response == true ){
				if ( has_audio )
					MyUnitySingleton.playClickButton ( );
				is_tutorial = false;
				tutorial_state.is_tutorial_top = false;
			}
			
			return response;
		}
	}

	/// <summary>
	/// size 0 puts the element one texture width off the left edge, size 1 at its offx offset, and
	/// values in between slide it. With tx 200 wide, offx 0, xp 1 and size 0.5, xMin is -100 and
	/// xMax is 100.
	/// </summary>
	public virtual void  animAppearLeft ( float size ){
		rect.xMin = (-1+size) * tx.width * DefaultGUI.xp + offx * DefaultGUI.xp;
		rect.xMax = (0+size) * tx.width * DefaultGUI.xp + offx * DefaultGUI.xp;
	}

	/// <summary>
	/// Mirror of animAppearLeft for the right edge: size 0 is fully off-screen to the right, size 1
	/// is offx units in from the edge.
	/// </summary>
	public virtual void  animAppearRight ( float size ){
		rect.xMin = Screen.width - size * tx.width * DefaultGUI.xp - offx * DefaultGUI.xp;
		rect.xMax = Screen.width + (1-size) * tx.width * DefaultGUI.xp - offx * DefaultGUI.xp;
	}

	/// <summary>
	/// Vertical version for the top edge, using the texture height and offy.
	/// </summary>
	public virtual void  animAppearTop ( float size ){
		rect.yMin = (-1+size) * tx.height * DefaultGUI.yp + offy * DefaultGUI.yp;
		rect.yMax = (0+size) * tx.height * DefaultGUI.yp + offy * DefaultGUI.yp;
	}

	/// <summary>
	/// Vertical version for the bottom edge.
	/// </summary>
	public virtual void  animAppearBottom ( float size ){
		rect.yMin = Screen.height - size * tx.height * DefaultGUI.yp - offy * DefaultGUI.yp;
		rect.yMax = Screen.height + (1-size) * tx.height * DefaultGUI.yp - offy * DefaultGUI.yp;
	}

	/// <summary>
	/// Centres the element on (x, y) in pixels, using the texture size scaled by xp and yp.
	/// </summary>
	public virtual void  moveTo ( float x, float y ){
		rect.x = x - tx.width/2 * DefaultGUI.xp;
		rect.y = y - tx.height/2 * DefaultGUI.yp;
	}

	/// <summary>
	/// Puts the top-left corner at (x, y) in pixels without touching the size.
	/// </summary>
	public virtual void  moveToTop ( float x, float y ){
		rect.x = x;
		rect.y = y;
	}

	/// <summary>
	/// Target for iTween onupdate callbacks that fade the element.
	/// </summary>
	public virtual void  animAlpha ( float size ){
		alpha = size;
	}
}


/// <summary>
/// Starts the coach text fade-in from now; null keeps whatever text and timing were there.
/// </summary>
public virtual void  setTutorialText ( string text ){
	if ( text == null )
		return;
	DefaultGUI.hiding_tutorial_text = false;
	DefaultGUI.tutorial_text_tut = text;
	DefaultGUI.showing_tutorial_text = true;
	DefaultGUI.time_tutorial_text = Time.time;
}

/// <summary>
/// Places the arrow at a fixed virtual point, not tied to any button, and clears is_tutorial_top so
/// every button stays enabled. OnGUI draws the arrow tip above the stored y with the usual bob.
/// </summary>
public virtual void  setTutorialFlechaAutonoma ( float x, float y ){
	tutorial_state.draw_flecha = true;
	tutorial_state.flecha_autonoma = true;
	tutorial_state.flecha_x = x * DefaultGUI.xp;
	tutorial_state.flecha_y = y * DefaultGUI.yp;
	tutorial_state.is_tutorial_top = false;
}

/// <summary>
/// Only the first call, while default_skin is null, does start-up work: locale, integration,
/// tutorial state, scale factors, skin, fonts, textures, shared widgets and missions. Every call
/// re-anchors botPrev and botNext.
/// </summary>
public static void loadSkin (  ){
	if ( DefaultGUI.default_skin == null ){
		LocaleManager.loadCurrentLocale ( );
		mobileIntegration.inicializar ( GlobalData.getUrlCurrent ( ), GlobalData.isLite );

		TutorialBeginner.checkTutorialState ( );
		
		// finalh = 960 / aspect, so yp = Screen.height / finalh works out to Screen.width / 960,
		// the same as xp up to rounding. At 1280x720 the aspect is 1.778, finalh is 540 and xp =
		// yp = 1.333.
		float a = ((float)Screen.width+0) / ((float)Screen.height+0);
		finalw = 960;
		finalh = finalw / a;
		DefaultGUI.xp = ((float)Screen.width + 0) / finalw;
		DefaultGUI.yp = ((float)Screen.height + 0) / finalh;
		DefaultGUI.default_skin = (GUISkin) UnityEngine.Resources.Load("newGUI/default");
		// The skin font is picked by width band: up to 640, up to 900, up to 1024, up to 1280, and
		// above.
		if ( Screen.width <= 640 )
			DefaultGUI.default_skin.font = (Font) UnityEngine.Resources.Load("newGUI/font640");
		else if ( Screen.width <= 900 )
			DefaultGUI.default_skin.font = (Font) UnityEngine.Resources.Load("newGUI/font800");
		else if ( Screen.width <= 1024 )
			DefaultGUI.default_skin.font = (Font) UnityEngine.Resources.Load("newGUI/font1024");
		else if ( Screen.width <= 1280 )
			DefaultGUI.default_skin.font = (Font) UnityEngine.Resources.Load("newGUI/font1280");
		else
			DefaultGUI.default_skin.font = (Font) UnityEngine.Resources.Load("newGUI/font1920");
		// Scales a 24 px size from a 1280 px width with integer arithmetic on Screen.width: a 1000
		// px screen gives 24000/1280 = 18, with the 18.75 truncated.
		float fsb = Screen.width * 24 / 1280;
		DefaultGUI.default_skin.GetStyle("dinamiccenteredwhite").fontSize = (int)(fsb);
		DefaultGUI.default_skin.GetStyle("dinamiccenteredblack").fontSize = (int)(fsb);
		DefaultGUI.default_skin.GetStyle("dinamicrightblack").fontSize = (int)(fsb);
		DefaultGUI.default_skin.GetStyle("dinamicrightwhite").fontSize = (int)(fsb);

		if ( esAS ( ) ){
			DefaultGUI.textfondo = (Texture) UnityEngine.Resources.Load("newGUI/fondo_strikersoccer_blanco02");
		}
		else {
			DefaultGUI.textfondo = (Texture) UnityEngine.Resources.Load("newGUI/fondo_strikersoccer_blanco02");
		}

		DefaultGUI.textoverlay = (Texture) UnityEngine.Resources.Load("newGUI/overlay");
		DefaultGUI.fondo_blanco_px = (Texture) UnityEngine.Resources.Load("newGUI/fondo_blanco_px");
		// Captured once, so later resolution changes do not move the full-screen overlays.
		fullWindowRect = new Rect (0, 0, Screen.width, Screen.height);

		// Corner buttons anchored by virtual offsets; entries with an empty name take both text
		// and texture from a named skin style.
		DefaultGUI.botPrev = new DefaultGUI.GUIObject ( "", TextAnchor.LowerLeft, 15, 10, DefaultGUI.default_skin.GetStyle("backbutton") );
		DefaultGUI.botNext = new DefaultGUI.GUIObject ( "", TextAnchor.LowerRight, 15, 10, DefaultGUI.default_skin.GetStyle("nextbutton") );
		DefaultGUI.botPrevCancel = new DefaultGUI.GUIObject ( "newGUI/boton_borrar", TextAnchor.LowerLeft, 15, 10, null );
		DefaultGUI.botNextOK = new DefaultGUI.GUIObject ( "newGUI/boton_cargar", TextAnchor.LowerRight, 15, 10, null );
		DefaultGUI.botHome = new DefaultGUI.GUIObject ( "", TextAnchor.UpperLeft, 2, -2, DefaultGUI.default_skin.GetStyle("iniciobutton") );
		DefaultGUI.botStore = new DefaultGUI.GUIObject ( "newGUI/boto_store2", TextAnchor.UpperRight, 2, 2, null );
		DefaultGUI.botComp = new DefaultGUI.GUIObject ( "", TextAnchor.UpperLeft, 5, 5, DefaultGUI.default_skin.GetStyle("competition_home") );
		DefaultGUI.cornerTop = new DefaultGUI.GUIObject ( "newGUI/corner_top", TextAnchor.UpperLeft, 0, 0, null );
		DefaultGUI.cornerBottom = new DefaultGUI.GUIObject ( "newGUI/corner_bot", TextAnchor.LowerRight, 0, 0, null );

		// Tutorial widgets; the arrow's position is set later by setTutorial,
		// setTutorialFlechaAutonoma or the button methods.
		DefaultGUI.flecha_tutorial = new DefaultGUI.GUIObject ( "newGUI/flecha", TextAnchor.UpperLeft, 0, 0, null );
		DefaultGUI.entrenador_tutorial = new DefaultGUI.GUIObject ( "newGUI/presi_avatar", TextAnchor.LowerLeft, 20, 0, null );
		DefaultGUI.sombra_tutorial = new DefaultGUI.GUIObject ( "newGUI/richard_bar", TextAnchor.LowerCenter, 0, -120, null );

		// Header and footer are stretched to the full 960-unit width. The footer also loads its
		// alternate texture for setTexture.
		DefaultGUI.headerBar1 = new DefaultGUI.GUIObject ( "newGUI/capcelera01", TextAnchor.UpperLeft, 0, 0, null, finalw );
		DefaultGUI.headerBar1b = new DefaultGUI.GUIObject ( "newGUI/capcelera01b", TextAnchor.UpperRight, 0, 0, null );
		DefaultGUI.footerBar = new DefaultGUI.GUIObject ( "newGUI/fondo_flechas", TextAnchor.LowerLeft, 0, 0, null, finalw );
		DefaultGUI.footerBar.loadTexture2 ( "newGUI/fondo_flecha_izq" );

		// Missions must be initialised before the mission menu, because its init reads the current
		// missions and rank.
		Missions.initMisiones ( );
		DefaultGUI.mission_menu = new DefaultGUI.GUIMenuMission ( );
		DefaultGUI.mission_menu.init ( );

		// The name label spans the first third of headerBar1b, which therefore must already exist;
		// it is nudged 65 units right further down.
		DefaultGUI.userBarName = new DefaultGUI.GUILabel ( TextAnchor.UpperLeft, PlayerPrefs.GetString("CareerPlayerName", LocaleManager.getLiteral("Player name")), "leftlabelwhite", (DefaultGUI.headerBar1b.rect.xMin)/DefaultGUI.xp, (DefaultGUI.headerBar1b.rect.yMin)/DefaultGUI.yp+2, (DefaultGUI.headerBar1b.rect.width)/(3*DefaultGUI.xp), (DefaultGUI.headerBar1b.rect.height)/DefaultGUI.yp-2  );
		// The golden-ball icon is placed first at the right edge. Each later element's UpperRight
		// offset is the distance from the screen's right edge to the previous element's left edge
		// plus 6, so they run right to left with 6-unit gaps.
		DefaultGUI.userBarGoldenBallIcon = new DefaultGUI.GUIObject ( "newGUI/fondo_balones", TextAnchor.UpperRight, 8, 15, null );
		DefaultGUI.userBarSeparator2 = new DefaultGUI.GUIObject ( "newGUI/title_separator", TextAnchor.UpperRight, (Screen.width - DefaultGUI.userBarGoldenBallIcon.rect.xMin )/DefaultGUI.xp+6, DefaultGUI.userBarGoldenBallIcon.rect.yMin/DefaultGUI.yp, null );
		// Vertically centres the separator on the golden-ball icon.
		DefaultGUI.userBarSeparator2.rect.y = DefaultGUI.userBarGoldenBallIcon.rect.yMin + DefaultGUI.userBarGoldenBallIcon.rect.height/2 - DefaultGUI.userBarSeparator2.rect.height/2;
		DefaultGUI.userBarRankIcon = new DefaultGUI.GUIObject ( "newGUI/fondo_dinero", TextAnchor.UpperRight, (Screen.width - DefaultGUI.userBarSeparator2.rect.xMin )/DefaultGUI.xp+6, DefaultGUI.userBarGoldenBallIcon.rect.yMin/DefaultGUI.yp, null );
		DefaultGUI.userBarSeparator1 = new DefaultGUI.GUIObject ( "newGUI/title_separator", TextAnchor.UpperRight, (Screen.width - DefaultGUI.userBarRankIcon.rect.xMin )/DefaultGUI.xp+6, DefaultGUI.userBarSeparator2.rect.yMin/DefaultGUI.yp, null );
		DefaultGUI.userBarRank = new DefaultGUI.GUILabel ( TextAnchor.UpperLeft, LocaleManager.getLiteral(Missions.actual_rank.name), "centeredlabelwhite", DefaultGUI.userBarRankIcon.rect.xMin/DefaultGUI.xp, (DefaultGUI.userBarRankIcon.rect.yMin)/DefaultGUI.yp+2, (DefaultGUI.userBarRankIcon.rect.width)/DefaultGUI.xp, DefaultGUI.userBarRankIcon.rect.height/DefaultGUI.yp  );
		// The label leaves 45 units free on the right of the icon; its text is overwritten by
		// updateGoldenBalls, which Start calls.
		DefaultGUI.userBarGoldenBall = new DefaultGUI.GUILabel ( TextAnchor.UpperLeft, "10000", "rightlabelblack", (DefaultGUI.userBarGoldenBallIcon.rect.xMin)/DefaultGUI.xp, (DefaultGUI.userBarGoldenBallIcon.rect.yMin)/DefaultGUI.yp+2, (DefaultGUI.userBarGoldenBallIcon.rect.width)/DefaultGUI.xp-45, DefaultGUI.userBarGoldenBallIcon.rect.height/DefaultGUI.yp  );

		DefaultGUI.userBarName.rect.x = DefaultGUI.userBarName.rect.x + 65*DefaultGUI.xp;

		// Hint bar stretched across the full width at mid-height, with its label centred on it.
		DefaultGUI.hintBG = new DefaultGUI.GUIObject ( "newGUI/barra_botons_home", TextAnchor.MiddleLeft, 0, 0, null, finalw );
		DefaultGUI.hintLabel = new DefaultGUI.GUILabel ( TextAnchor.MiddleCenter, "", "centeredlabel", 0, 0, 600, (DefaultGUI.hintBG.rect.height)/DefaultGUI.yp );
		DefaultGUI.loadingLabel = new DefaultGUI.GUILabel ( TextAnchor.LowerCenter, LocaleManager.getLiteral("Loading"), "centeredlabel", 0, 10, 600, 40);

		// The popups and the reward banner read skin styles and headerBar1, so they are created
		// only after those exist.
		DefaultGUI.popGoldenBalls = new DefaultGUI.GUIPopUp ( LocaleManager.getLiteral("store"), "", LocaleManager.getLiteral("YES"), LocaleManager.getLiteral("NO"), false );
		DefaultGUI.gb_rewards_menu = new DefaultGUI.GUIPremioBalones ( );

		DefaultGUI.botHomePopup = new DefaultGUI.GUIPopUp ( LocaleManager.getLiteral("Home"), LocaleManager.getLiteral("sure_to_go_home"), LocaleManager.getLiteral("YES"), LocaleManager.getLiteral("NO"), false );

		// Text styles preset by size for GuiStaticFunctions.showLabel.
		GuiStaticFunctions.style_40 = GuiStaticFunctions.getStyle( 40 );
		GuiStaticFunctions.style_30 = GuiStaticFunctions.getStyle( 30 );
		GuiStaticFunctions.style_70 = GuiStaticFunctions.getStyle( 70 );
		GuiStaticFunctions.style_36 = GuiStaticFunctions.getStyle( 36 );
		GuiStaticFunctions.style_24 = GuiStaticFunctions.getStyle( 24 );
		GuiStaticFunctions.style_18 = GuiStaticFunctions.getStyle( 18 );
	}

	// Runs on every call, not only the first.
	DefaultGUI.botPrev.rect = DefaultGUI.getRectText ( DefaultGUI.botPrev.tx, TextAnchor.LowerLeft, 15, 10 );
	DefaultGUI.botNext.rect = DefaultGUI.getRectText ( DefaultGUI.botNext.tx, TextAnchor.LowerRight, 15, 10 );
}

/// <summary>
/// Stretches a white pixel over the whole window; OnGUI draws it right after showBG.
/// </summary>
private void  fillFondoBlanco ( ){
	GUI.DrawTexture ( fullWindowRect, fondo_blanco_px, ScaleMode.StretchToFill);
}

/// <summary>
/// Dims the whole window with the overlay texture in black at 0.7 alpha, then restores the previous
/// colour.
/// </summary>
public static void  fillFondoNegro ( ){
	Color oldcolor = GUI.color;
	GUI.color = Color.black;
	float a,aCurrent;
	a = 0.7f;
	Color col = GUI.color;
	col.a = aCurrent = a;
	GUI.color = col;
	GUI.DrawTexture ( fullWindowRect, textoverlay, ScaleMode.StretchToFill);
	GUI.color = oldcolor;
}

public void OnApplicationQuit ( ){
	FlurryIOS.stop ( );
}

/// <summary>
/// Replaces the shared botNext with the ball_button style. Start rebuilds botNext before
/// CustomStart, so this only sticks when called from CustomStart or later.
/// </summary>
public virtual void  setBallButton (  ){
	DefaultGUI.botNext = new DefaultGUI.GUIObject ( "", TextAnchor.LowerRight, 15, 10, DefaultGUI.default_skin.GetStyle("ball_button") );
}

public virtual void  setEscudoTitle ( string escudo_text ){
}

/// <summary>
/// Always returns false.
/// </summary>
public static bool  esAS ( ){
	return false;
}

/// <summary>
/// Draws the background texture into fullRect.
/// </summary>
public virtual void  showBG ( ){
	GUI.DrawTexture ( this.fullRect, DefaultGUI.textfondo );
}

public virtual void  headerUpdate ( float size ){
}

/// <summary>
/// Callback that slides the top corner in from the left and the bottom corner in from the right.
/// </summary>
public virtual void  cornerUpdate ( float size ){
	DefaultGUI.cornerTop.animAppearLeft ( size );
	DefaultGUI.cornerBottom.animAppearRight ( size );
}

public virtual void  alphaUpdate ( float size ){
	alpha = size;
}

/// <summary>
/// Same as jumpScene(dest, false), which records the current scene as previous_scene.
/// </summary>
public static void  jumpScene ( string dest ) {
	DefaultGUI.jumpScene ( dest, false );
}

/// <summary>
/// Loads nothing itself. It records dest and sets jumpingScene, so the next OnGUI draws the loading
/// screen and then loads through jumpSceneComplete. It also drops the tutorial arrow and text and
/// closes the reward banner and the mission menu.
/// </summary>
public static void  jumpScene ( string dest, bool ignore_referer ) {
	// The offers UI is deactivated for every destination except main_menu.
	if (!dest.Equals("main_menu"))
		Offers.deactivateOffersUI();

	MyUnitySingleton.stop_scroll_changed = false;
	DefaultGUI.tutorial_state.draw_flecha = false;
	DefaultGUI.showing_tutorial_text = false;
	// Entering the store remembers where to return to; any scene whose name contains StadiumLevel
	// returns to "extratime_purchase" instead.
	if ( dest == "store" ){
		DefaultGUI.lastSceneStore = Application.loadedLevelName;
		if ( DefaultGUI.lastSceneStore.Contains("StadiumLevel") )
			DefaultGUI.lastSceneStore = "extratime_purchase";
	}

	if (Application.loadedLevelName == "store")
		commingFromStore = true;
	else
		commingFromStore = false;

	DefaultGUI.jumpDestScene = dest;
	DefaultGUI.jumpingScene = true;
	// With ignore_referer true, previous_scene is left unchanged, as the return-from-store path
	// needs.
	if  ( ! ignore_referer ){
		DefaultGUI.previous_scene = Application.loadedLevelName;
	}

	if ( DefaultGUI.gb_rewards_menu.show )
		DefaultGUI.gb_rewards_menu.show = false;
	if ( DefaultGUI.mission_menu.show )
		DefaultGUI.mission_menu.show = false;
}

/// <summary>
/// Coroutine that waits one frame, then returns to lastSceneStore without overwriting
/// previous_scene.
/// </summary>
public virtual IEnumerator jumpSceneCoLast ( ){
	yield return null;
	DefaultGUI.jumpScene ( DefaultGUI.lastSceneStore, true );
}

public virtual void  jumpSceneUpdate ( float size ){
	jumpSceneAlpha = size;
}

/// <summary>
/// Emptying the destination after the load is issued keeps further OnGUI passes before the scene
/// changes from issuing it again. With an empty destination it does nothing.
/// </summary>
public virtual void  jumpSceneComplete ( ){
	if ( DefaultGUI.jumpDestScene != "" ){
		Application.LoadLevel ( DefaultGUI.jumpDestScene );
		DefaultGUI.jumpDestScene = "";
	}
}

/// <summary>
/// Reads the career name from PlayerPrefs, falling back to the localized default.
/// </summary>
public static void  updateUserBarName ( ){
	DefaultGUI.userBarName.text = PlayerPrefs.GetString("CareerPlayerName", LocaleManager.getLiteral("Player name"));
}

/// <summary>
/// Changes the balance and refreshes the label at once, without the counting animation.
/// </summary>
public static void  addGoldenBalls ( int gb ){
	GlobalData.addGoldenBalls ( gb );
	DefaultGUI.updateGoldenBalls ( );
}

/// <summary>
/// Returns GlobalData's result; the label is refreshed whether or not the spend succeeded.
/// </summary>
public static bool  substractGoldenBalls ( int gb, string lab ){
	bool retval = GlobalData.substractGoldenBalls ( gb, lab );
	DefaultGUI.updateGoldenBalls ( );
	return retval;
}

/// <summary>
/// Shows the balance with thousands separators; the overload below shows a given number instead.
/// </summary>
public static void  updateGoldenBalls ( ){
	DefaultGUI.userBarGoldenBall.text = DefaultGUI.formatNumber ( "" + GlobalData.golden_balls );
}

public static void  updateGoldenBalls ( int num ){
	DefaultGUI.userBarGoldenBall.text = DefaultGUI.formatNumber ( "" + num );
}

/// <summary>
/// Each call moves floor(500*deltaTime) balls from rest to current. At deltaTime 0.016 that is 8,
/// so a rest of 20 displays +8, +8, then +4 (capped). It returns at once when rest is 0.
/// </summary>
public virtual void  updateGoldenBallsAward ( ){
	if ( DefaultGUI.golden_balls_award_rest == 0 )
		return;

	int balones = (int)(Mathf.Floor(500 * Time.deltaTime));
	if ( balones > DefaultGUI.golden_balls_award_rest ){
		balones = DefaultGUI.golden_balls_award_rest;
	}
	DefaultGUI.golden_balls_award_rest = DefaultGUI.golden_balls_award_rest - balones;
	DefaultGUI.golden_balls_award_current = DefaultGUI.golden_balls_award_current + balones;

	DefaultGUI.updateGoldenBalls ( DefaultGUI.golden_balls_award_current );
}

/// <summary>
/// The first screen creates the shared tutorial state. Every screen's Awake clears its top and
/// autonomous flags, so a new scene starts with no tutorial gating.
/// </summary>
public virtual void  Awake (  ){
	if ( DefaultGUI.tutorial_state == null )
		DefaultGUI.tutorial_state = new DefaultGUI.TutorialState ( );

	DefaultGUI.tutorial_state.is_tutorial_top = false;
	DefaultGUI.tutorial_state.flecha_autonoma = false;
}

/// <summary>
/// Order matters here. loadSkin must run before textfondo, the shared widgets or the scale factors
/// are used. botNext is rebuilt before CustomStart so a screen can replace it. hasTitle is derived
/// from title only after CustomStart, so screens set title there.
/// </summary>
public virtual void  Start (  ){
	QualitySettings.SetQualityLevel(2);

	AdBurst.updateBalance("golden_footballs");

	DefaultGUI.jumpingScene = false;

	earth_birth_time = DateTime.Parse("2000-01-01 0:00:00");

	Application.targetFrameRate = 60;
	mobileIntegration.trackPageView ( Application.loadedLevelName );
	
	scrollLimited = true;
	scrollRect2_exists = false;
	scrollRectMouse = new Rect( 0,0,10,10);
	scrollRect = new Rect ( 0,0,Screen.width,Screen.height);
	scrollposition = new Vector2( 0,0);
	scrollStyle = new GUIStyle ( );
	
	
	loadSkin ( );

	DefaultGUI.footerBar.setTexture( 1 );

	// The background is scaled to the screen width and centred vertically. A 1024x512 texture on
	// 1280x720 gives h_ 640 and y_ 40, so bgRect starts at y 40 and fullRect at y 80.
	float w_ = Screen.width;
	float h_ = ((w_ * (float)textfondo.height) / ((float)textfondo.width));
	
	float y_ = ((float)Screen.height - h_)/2;
	bgRect = new Rect ( 0, y_, w_, h_ );
	fullRect = new Rect ( 0, y_*2, w_, h_ );

	//Database
	if ( database == null ){
		// Reuses GlobalData's handle when there is one; otherwise it initializes and opens
		// "main.bytes" and publishes the handle back to GlobalData.
		if ( GlobalData.database != null ){
			database = GlobalData.database;
		}
		else{
			SqliteDatabase.initializeDB ( "main" );
			database = new SqliteDatabase ( );
			database.Open( "main.bytes" );
			GlobalData.database = database;
		}
	}

	this.title_anim = false;
	this.hasTitle = false;
	this.hasTitle2 = true;
	
	DefaultGUI.botNext = new DefaultGUI.GUIObject ( "", TextAnchor.LowerRight, 15, 10, DefaultGUI.default_skin.GetStyle("nextbutton") );

	this.CustomStart ( );
	
	if ( this.title != null )
		this.hasTitle = true;

	DefaultGUI.updateGoldenBalls ( );

	// Fades the screen alpha from 0 to 1 over one second with easeOutCubic; iTween calls
	// alphaUpdate by name on this GameObject.
	GameObject gm = this.gameObject;
	Hashtable ht1 = new Hashtable();
	ht1.Add("from", 0.0f );
	ht1.Add("to", 1.0f);
	ht1.Add("onupdate", "alphaUpdate");
	ht1.Add("time", 1);
	ht1.Add("easetype", "easeOutCubic");
	iTween.ValueTo ( gm, ht1);

	mobileIntegration.hideAd ( );

	startTime = Time.realtimeSinceStartup;

	// Random index over all hint keys (the int Range maximum is exclusive); it is forced to 0 when
	// no games are left.
	int r = UnityEngine.Random.Range ( 0, DefaultGUI.loadingHints.Length );
	if ( GlobalData.getCurrentGamesLeft () == 0 )
		r = 0;
	DefaultGUI.hintLabel.text = LocaleManager.getLiteral(DefaultGUI.loadingHints[r]);
	// Completed missions still waiting open the mission menu on start, but only once the beginner
	// tutorial has ended.
	if ( Missions.misiones_cumplidas.Count > 0 ){
		if ( TutorialBeginner.current_tutorial == TutorialBeginner.TUTORIAL_END){
			DefaultGUI.mission_menu.setShow( true );
		}
	}

	DefaultGUI.updateUserBarName ( );
}

/// <summary>
/// Called on Android when the back key is released; empty here for screens to override.
/// </summary>
public virtual void  goBack (  ){
}

/// <summary>
/// Per frame: refreshes the balance when a reward has flagged it, handles the Android back key,
/// runs the scroller, calls CustomUpdate, then handles the skip popup and mission menu on screens
/// with a footer.
/// </summary>
public virtual void  Update (  ){

	if ( BurstlyReward.shouldUpdateGoldenBalls ){
		DefaultGUI.updateGoldenBalls ( );
		BurstlyReward.shouldUpdateGoldenBalls = false;
	}
	
	if ( Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape) )
		this.goBack ( );

	if ( this.has_scrolling == true ){

		// A drag only starts when the press lands inside scrollRectMouse, which is in bottom-up
		// mouse coordinates (see startScroll).
		if ( Input.GetMouseButtonDown(0) && this.scrollRectMouse.Contains( Input.mousePosition) ){
			this.scrolling = true;
			this.scrollStart = Input.mousePosition.x;
			MyUnitySingleton.stopScrollChanged();
		}

		float last_scrollCurrent;
		if ( this.scrolling == true){
			// While held, scrollCurrent is the signed distance from the press, and scroll_speed is
			// its change divided by deltaTime. On release, the distance is added into scrollOffset
			// and cleared.
			this.scrollDist = Mathf.Abs ( Input.mousePosition.x - this.scrollStart );
			if ( Input.GetMouseButton(0) ){
				last_scrollCurrent = this.scrollCurrent;
				this.scrollCurrent = Input.mousePosition.x - this.scrollStart;
				this.scroll_speed = (this.scrollCurrent - last_scrollCurrent)/Time.deltaTime;
			}
			else{
				this.scrolling = false;
				this.scrollOffset = this.scrollOffset + this.scrollCurrent;
				this.scrollCurrent = 0;
			}
		}
		else{
			this.scrollDist = 0;
			// Nearest page index: the offset divided by the page width in pixels, rounded.
			// Dragging left makes the offset negative, so the indices are zero or negative. With a
			// 200-unit page at xp 1 and offset -430, cw = round(-2.15) = -2.
			float cw = Mathf.Round ( this.scrollOffset/(this.scrollWidth*DefaultGUI.xp) );
			// Keeps cw within [-(scrollCount-1-scrollLimitRight), -scrollLimitLeft]. With 5 pages
			// and both limits 0, that is [-4, 0]; hitting a bound zeroes the speed and plays the
			// stop sound.
			if ( this.scrollLimited == true ){
				if ( ! (cw <= -this.scrollLimitLeft) ){
					cw = -this.scrollLimitLeft;
					this.scroll_speed = 0;
					MyUnitySingleton.playStopScroll();
				}
				if ( ! (cw >= -(this.scrollCount-1-this.scrollLimitRight)) ){
					cw = -(this.scrollCount-1-this.scrollLimitRight);
					this.scroll_speed = 0;
					MyUnitySingleton.playStopScroll();
				}
			}
			
			// Inertia: while |speed| exceeds 100*xp px/s, it loses 10% per frame and keeps moving
			// the offset. Below that threshold the scroller stops and eases onto the page.
			if ( ! (Mathf.Abs ( this.scroll_speed ) <= (100*DefaultGUI.xp)) ){
				this.scroll_speed *= 0.9f;
				this.scrollOffset += (this.scroll_speed * Time.deltaTime);
			}
			else{
				this.scroll_speed = 0;

				this.lastCw = cw;
				this.scrollCurrentSelection = (int)cw;
				// Snap target: cw pages plus scrollOffsetDiff. Each frame the offset covers
				// 5*deltaTime of the remaining gap (about 8% at 60 fps) until it is within 1 px.
				// scrollCurrentSelection receives cw, which is zero or negative.
				this.scrollDest = cw * (this.scrollWidth*DefaultGUI.xp) + this.scrollOffsetDiff*DefaultGUI.xp;
				if ( ! ( Mathf.Abs ( this.scrollDest - this.scrollOffset ) <= 1) )
					this.scrollOffset = this.scrollOffset + Time.deltaTime*50 * ( this.scrollDest - this.scrollOffset )/ 10 ;
				MyUnitySingleton.playStopScroll();
			}
		}

	}

	// Runs after the scroller so screens see this frame's scroll state.
	CustomUpdate ( );

	//barra de herramientas misiones
	if ( hasFooter ){
		// A skip request made inside the mission menu opens the spend popup here, once per
		// request.
		if ( solveSkipMission ){
			popupBalones ( balonesSkipMission, "skip_mission", indexSkipMission );
			solveSkipMission = false;
		}
		DefaultGUI.mission_menu.update ( );
	}
}

/// <summary>
/// Must be paired with endScroll in the same OnGUI. The first call builds the mouse rect (y
/// flipped) and a content rect with a 1000 px margin on each side of the pages. The view is placed
/// so the current position sits centred: offset 0 on a 1280 px screen with a 200 px page gives
/// -(640-100)+1000 = 460.
/// </summary>
public virtual void  startScroll ( ){
	if ( this.scrollRect2_exists == false ){
		this.scrollRectMouse = new Rect( this.scrollRect.xMin, Screen.height - this.scrollRect.yMax, this.scrollRect.width, this.scrollRect.height);
		this.scrollRect2 = new Rect ( -1000, 0, this.scrollCount * this.scrollWidth * DefaultGUI.xp + 2000, this.scrollRect.height);
		this.scrollRect2_exists = true;
		this.scrollposition.x = -(this.scrollOffset + this.scrollCurrent + Screen.width/2 - this.scrollWidth*DefaultGUI.xp/2) + 1000;
		initscrollposition = scrollposition.x;
	}
	this.scrollposition.x = -(this.scrollOffset + this.scrollCurrent + Screen.width/2 - this.scrollWidth*DefaultGUI.xp/2) + 1000;
	GUI.BeginScrollView ( scrollRect, scrollposition, scrollRect2, scrollStyle, scrollStyle);
}

public virtual void  endScroll (  ){
	GUI.EndScrollView ( );
}

/// <summary>
/// Call it every OnGUI with the string it returned last time. numfield tells apart the fields that
/// share the one keyboard. An invisible button opens the keyboard, and a visible label shows the
/// text (or asterisks) plus a blinking bar.
/// </summary>
public static string InputText ( string text, bool is_password, Rect rect, int numfield, string default_text ){

	// Once the keyboard is closed no field is selected, so no field keeps copying the keyboard
	// text.
	if ( !iPhoneKeyboard.visible ){
		fieldSelected = -1;
	}
	
	if (keyboard != null && fieldSelected == numfield){
		text = keyboard.text;
	}

	int a;
	string s;
	Color c1,c2;
	
	// Content and background alpha 0 hide the button while it still receives taps.
	c1 = GUI.contentColor;
	c1.a = a = 0;
	GUI.contentColor = c1;
	
	c2 = GUI.backgroundColor;
	c2.a = a = 0;
	GUI.backgroundColor = c2;
	
	if (GUI.Button(rect, "", "textfield")){
		// When switching from another field, text equal to default_text is cleared and written
		// into the open keyboard before a new keyboard opens for this field.
		if (fieldSelected != -1 && fieldSelected != numfield){
			if (text == default_text)
				text = "";
			keyboard.text = text;
		}
		
		keyboard = iPhoneKeyboard.Open( text , iPhoneKeyboardType.Default, false, false, is_password );
		fieldSelected = numfield;

	}

	c1 = GUI.contentColor;
	// Both alphas are set back to 1 so the label drawn below is visible.
	c1.a = a = 1;
	GUI.contentColor = c1;

	c2 = GUI.backgroundColor;
	c2.a = a = 1;
	GUI.backgroundColor = c2;
	
	// (int)(seconds*4) % 2 toggles every 0.25 s; only the selected field shows the bar.
	a = (int)(Time.realtimeSinceStartup * 4 );
	a = a % 2;
	s = "";
	if ( fieldSelected == numfield && a != 0 )
 		s = "|";

	if ( is_password == true ){
		// Password fields show one '*' per character, followed by the blinking bar.
		GUI.Label( rect, new string(Convert.ToChar("*"), text.Length) + s, "textfield"  );
	}
	else{
		GUI.Label( rect, text + s, "textfield"  );
	}
	
	return text;
}

/// <summary>
/// Draw order sets what ends up on top: home button, award counter, skin/depth/fade, background and
/// corners, CustomGUI, header and user bar, then either the loading screen or the footer and
/// mission menu, CustomPostGUI, spend popup, tutorial overlay and home popup.
/// </summary>
public virtual void  OnGUI (  ){


	if ( this.has_home_button == true ){
		
		// A press does not leave the screen; it opens the confirmation popup handled at the end.
		if ( DefaultGUI.botHome.button( ) == true ){
			DefaultGUI.botHomePopup_visible = true;
		}
	}
	
	this.updateGoldenBallsAward ( );

	this.diffTime = Time.realtimeSinceStartup - this.startTime;

	GUI.skin = DefaultGUI.default_skin;
	GUI.depth = (int)(this.gui_depth);
	Color col = GUI.color;
	col.a = this.alpha;
	GUI.color = col;

	// With any modal open, every control drawn before the modal sets GUI.enabled again is
	// disabled.
	if ( mission_menu.show || show_popGoldenBalls || DefaultGUI.botHomePopup_visible ){
		GUI.enabled = false;
	}
	if ( this.has_bg ){
		this.showBG ( );
		this.fillFondoBlanco ( );
	}
	if ( this.has_corners ){
		cornerTop.draw();
		cornerBottom.draw();
	}

	this.CustomGUI ( );

	Color col2 = GUI.color;
	col2.a = this.alpha;
	GUI.color = col2;

	// The reward banner is drawn before the header bar, so the header covers the banner while it
	// slides from above.
	if ( this.hasTitle ){

		float c3 = 1;
		Color col3 = GUI.color;
		col3.a = c3;
		GUI.color = col3;
		
		DefaultGUI.gb_rewards_menu.draw ( );

		float c4 = 1;
		Color col4 = GUI.color;
		col4.a = c4;
		GUI.color = col4;
		
		DefaultGUI.headerBar1.draw ( );

		if ( this.hasTitle2 ){
			DefaultGUI.headerBar1b.draw ();

			// Tapping the name goes to career options, leaving the current scene in
			// CareerOptions.next_jump for the way back.
			if ( DefaultGUI.userBarName.button() ){
				CareerOptions.next_jump = Application.loadedLevelName;
				jumpScene("career_options");
			}
			DefaultGUI.userBarSeparator1.draw ( );
			
			if ( DefaultGUI.userBarRank.button() ){
				DefaultGUI.mission_menu.setShow ( true );
			}
			DefaultGUI.userBarSeparator2.draw ( );

			// Tapping the ball icon opens the store on its default tab unless already there,
			// recording this scene as the return point.
			if ( DefaultGUI.userBarGoldenBallIcon.button() && ! Application.loadedLevelName.Equals("store") ){
				Store.selected_sub_type = 0;
				Store.selected_type = 0;
				Store.default_selected_type = 0;
				DefaultGUI.lastSceneStore = Application.loadedLevelName;
				jumpScene ( "store" );
			}
			DefaultGUI.userBarGoldenBall.draw();
		}

		GuiStaticFunctions.default_anchor = TextAnchor.MiddleLeft;
		// The title starts 2% into the header without a home button, and 7.8% in with one.
		GuiStaticFunctions.showLabel ( DefaultGUI.headerBar1.rect.x + DefaultGUI.headerBar1.rect.width * (!this.has_home_button? 0.02f : 0.078f), DefaultGUI.headerBar1.rect.y, DefaultGUI.headerBar1.rect.width, DefaultGUI.headerBar1.rect.height, 30, title, true, GuiStaticFunctions.style_30 );
		if ( this.escudo_title != null ){
			this.escudo_title.drawShrink ( 30 );
		}
	}

	if ( this.has_home_button == true ){
		
		if ( DefaultGUI.botHome.button( ) == true ){
			DefaultGUI.botHomePopup_visible = true;
		}
	}
	
	// While a scene change is pending or loading is forced, this pass draws only the loading
	// screen; the footer, CustomPostGUI, popups and tutorial are skipped.
	if ( DefaultGUI.jumpingScene || forceLoading ){
		
		showLoading();

		if ( DefaultGUI.jumpingScene ){
			this.jumpSceneComplete ( );
		}
	}
	else{
		if ( this.hasFooter ){
			
			// t = min(seconds since the menu last opened or closed, 0.6) / 0.6. The overlay alpha
			// is 0.7*t while opening and 0.7*(1-t) while closing, so 0.3 s after opening gives
			// 0.35.
			float delta_time_end = 0.6f;
			float time_interp = Time.time - mission_menu.time_show;
			if ( time_interp <= delta_time_end )
				time_interp = time_interp;
			else
				time_interp = delta_time_end;
			time_interp = time_interp / delta_time_end;
			
			if ( mission_menu.show || time_interp <= 1.0f ){
				// The mission overlay and menu re-enable input for themselves; only the spend
				// popup disables it again.
				GUI.enabled = true;
				Color oldcolor = GUI.color;
				GUI.color = Color.black;
				if (! mission_menu.show )
				{
					float f = 0.7f * ( 1.0f - time_interp );
					Color oldcolorLocal = GUI.color;
					float oldcolorLocalAlpha;
					oldcolorLocal.a = oldcolorLocalAlpha = f;
					GUI.color = oldcolorLocal;
				}
				else
				{
					float f2 = 0.7f * time_interp;
					Color oldcolorLocal2 = GUI.color;
					float oldcolorLocalAlpha2;
					oldcolorLocal2.a = oldcolorLocalAlpha2 = f2;
					GUI.color = oldcolorLocal2;
				}
				GUI.DrawTexture ( fullWindowRect, textoverlay, ScaleMode.StretchToFill);
				GUI.color = oldcolor;
			}

			if ( show_popGoldenBalls )
				GUI.enabled = false;
			DefaultGUI.mission_menu.draw ( );
			
			DefaultGUI.footerBar.drawWithState();
		}

		this.CustomPostGUI ( );
		
		// The spend popup is handled only when neither the home popup nor the tutorial overlay is
		// active.
		if ( !DefaultGUI.botHomePopup_visible && ! this.is_tutorial_top ){
			if ( show_popGoldenBalls ){
				GUI.enabled = true;
				DefaultGUI.popGoldenBalls.draw ( );
				if ( DefaultGUI.popGoldenBalls.buttonOK() ){
					show_popGoldenBalls = false;
					// With enough balls the cost is spent and balonesCallback runs. Otherwise the
					// player goes to the store, with competition_menu as the store's return scene.
					if ( GlobalData.golden_balls >= cant_popGoldenBalls ){
						substractGoldenBalls ( cant_popGoldenBalls, referer_popGoldenBalls );
						this.balonesCallback ( );
						show_popGoldenBalls = false;
						referer_popGoldenBalls = "";
					}
					else{
						Store.selected_type = 0;
						Store.prev_scene = "competition_menu";
						jumpScene ( "store", true);
					}
				}
				if ( DefaultGUI.popGoldenBalls.buttonNO() ){
					show_popGoldenBalls = false;
					referer_popGoldenBalls = "";
				}
			}
		}

		// The tutorial arrow and coach text draw only while this screen's own tutorial flag is up
		// and the home popup is closed.
		if ( !DefaultGUI.botHomePopup_visible && this.is_tutorial_top ){
			if ( DefaultGUI.tutorial_state.draw_flecha || DefaultGUI.tutorial_state.flecha_autonoma ){
				// An autonomous arrow puts its tip above the stored point, with the same 10-unit
				// bob used by the button methods.
				if ( DefaultGUI.tutorial_state.flecha_autonoma ){
					DefaultGUI.flecha_tutorial.rect.x = DefaultGUI.tutorial_state.flecha_x;
					DefaultGUI.flecha_tutorial.rect.y = DefaultGUI.tutorial_state.flecha_y - DefaultGUI.flecha_tutorial.rect.height*1.1f - 10*DefaultGUI.yp * Mathf.Sin(Time.time*10);
				}
				DefaultGUI.flecha_tutorial.draw ( );
				if ( DefaultGUI.showing_tutorial_text ){
					// The coach text is drawn at depth 0 and the screen depth is restored
					// afterwards.
					GUI.depth = 0;
					// The text fades in over 1 s and stays until 7 s. Then the timer restarts in
					// hiding mode and d falls from 1 to 0 over 1 s, ending the text. For example,
					// 0.4 s into hiding gives d = 0.6 for the avatar, its bar and the text.
					float a = Time.time - DefaultGUI.time_tutorial_text;
					if ( ! (a <= 7 ) ){
						DefaultGUI.time_tutorial_text = Time.time;
						DefaultGUI.hiding_tutorial_text = true;
						a = Time.time - DefaultGUI.time_tutorial_text;
					}

					float dur,d;
					dur = 1f;
					if ( a <= dur )
						d = a;
					else
						d = dur;
					d = d / dur;
					if ( DefaultGUI.hiding_tutorial_text ){
						d = 1.0f - d;
						if ( d == 0 )
							DefaultGUI.showing_tutorial_text = false;
					}

					DefaultGUI.sombra_tutorial.alpha = d;
					DefaultGUI.entrenador_tutorial.alpha = d;
					// A negative margin enlarges the bar by 100 units at the top-left, as in
					// drawShrink.
					DefaultGUI.sombra_tutorial.drawShrink ( -100 );
					DefaultGUI.entrenador_tutorial.draw();

					float act_alpha = GUI.color.a;
					Color col4 = GUI.color;
					col4.a = d;
					GUI.color = col4;

					GuiStaticFunctions.default_color = Color.white;
					GuiStaticFunctions.showLabel ( 0, Screen.height - 90*DefaultGUI.yp, Screen.width, 90*DefaultGUI.yp, 28, DefaultGUI.tutorial_text_tut, false, GuiStaticFunctions.style_30 );

					Color col5 = GUI.color;
					col5.a = act_alpha;
					GUI.color = col5;
					GUI.depth = (int)this.gui_depth;
				}
			}
		}
		
		// The home popup comes last and re-enables input for itself. YES sets the main game state
		// and jumps to main_menu; NO just closes it.
		if ( DefaultGUI.botHomePopup_visible ){
			GUI.enabled = true;
			DefaultGUI.botHomePopup.draw ( );
			if ( DefaultGUI.botHomePopup.buttonOK() ){
				GlobalData.state = GameState.Main;
				jumpScene ( "main_menu" );
				DefaultGUI.botHomePopup_visible = false;
			}
			if ( DefaultGUI.botHomePopup.buttonNO() ){
				DefaultGUI.botHomePopup_visible = false;
			}
		}
	}
}

/// <summary>
/// Opaque overlay, then background, corners, the hint bar with the hint picked in Start, and the
/// "Loading" label.
/// </summary>
public virtual void  showLoading ( ){

	float a = 1;
	Color c0 = GUI.color;
	float c0a;
	c0.a = c0a = a;
	GUI.color = c0;
	GUI.DrawTexture ( fullWindowRect, textoverlay, ScaleMode.StretchToFill);

	showBG ( );
	cornerTop.draw();
	cornerBottom.draw();

	hintBG.draw ( );
	hintLabel.draw ( );
	loadingLabel.draw ( );
}

public virtual void  showLoadingHint ( ){

}

/// <summary>
/// Screen hooks, empty here. CustomStart runs inside Start after the shared setup, CustomUpdate
/// after the scroller in Update, CustomGUI between background and header, and CustomPostGUI after
/// the footer but before popups, and not while loading.
/// </summary>
public virtual void  CustomStart (  ){
}

public virtual void  CustomUpdate (  ){
}

public virtual void  CustomGUI (  ){
}

public virtual void  CustomPostGUI (  ){
}

public virtual void  startAnimUpdate ( float size ){
}

public virtual void  startAnim ( ){
}

public virtual void  completeAnim ( ){
}

public virtual void  drawText ( float x, float y, float w, float h, string t, Color c, TextAnchor a ){
}

/// <summary>
/// Same as the next overload with zero offsets.
/// </summary>
public static Rect getRectText ( Texture tex, TextAnchor anchor ){
	return DefaultGUI.getRectText ( tex, anchor, 0 ,0 );
}

/// <summary>
/// Sizes the rect from the texture scaled by xp and yp; a null texture gets 350x40 virtual units.
/// </summary>
public static Rect getRectText ( Texture tex, TextAnchor anchor, float offsetx, float offsety ){
	float w,h;
	w=0;
	h=0;
	if (tex == null) {
		w = 350 * DefaultGUI.xp;
		h = 40 * DefaultGUI.yp;
	} else {
		w = tex.width * DefaultGUI.xp;
		h = tex.height * DefaultGUI.yp;
	}
	return DefaultGUI.getRectSize ( anchor, offsetx, offsety, w, h );
}

/// <summary>
/// The width is forced_width virtual units and the height keeps the texture's aspect ratio; a null
/// texture gives a square forced_width on each side.
/// </summary>
public static Rect getRectTextForced ( Texture tex, TextAnchor anchor, float offsetx, float offsety, float forced_width ){
	float w,h;
	w=0;
	h=0;
	if (tex == null) {
		w = forced_width * DefaultGUI.xp;
		h = forced_width * DefaultGUI.yp;
	} else {
		w = forced_width * DefaultGUI.xp;
		h = w * tex.height / tex.width;
	}

	return DefaultGUI.getRectSize ( anchor, offsetx, offsety, w, h );
}

/// <summary>
/// The anchor chooses the screen edge or centre that the offsets are measured from. Offsets are in
/// virtual units; w and h are already pixels. Right and bottom anchors measure inward from those
/// edges, centre anchors add the offset. LowerRight, 100x50 px, offsets 15,10 on 1280x720 at 1.333
/// gives x = 1280-100-20 = 1160 and y = 720-50-13.3 = 656.7.
/// </summary>
public static Rect getRectSize ( TextAnchor anchor, float offsetx, float offsety, float w, float h ){
	Rect result;
	float x=0,y=0;
	switch ( anchor ) {
	case TextAnchor.LowerCenter:
	{
		x = Screen.width/2 - w/2 + offsetx * DefaultGUI.xp;
		y = Screen.height - h - offsety * DefaultGUI.yp;
		break;
	}
	case TextAnchor.LowerLeft:
	{
		x = offsetx * DefaultGUI.xp;
		y = Screen.height - h - offsety * DefaultGUI.yp;
		break;
	}
	case TextAnchor.LowerRight:
	{
		x = Screen.width - w - offsetx * DefaultGUI.xp;
		y = Screen.height - h - offsety * DefaultGUI.yp;
		break;
	}
	case TextAnchor.MiddleCenter:
	{
		x = Screen.width/2 - w/2 + offsetx * DefaultGUI.xp;
		y = Screen.height/2 - h/2 + offsety * DefaultGUI.yp;
		break;
	}
	case TextAnchor.MiddleLeft:
	{
		x = offsetx * DefaultGUI.xp;
		y = Screen.height/2 - h/2 + offsety * DefaultGUI.yp;
		break;
	}
	case TextAnchor.MiddleRight:
	{
		x = Screen.width - w - offsetx * DefaultGUI.xp;
		y = Screen.height/2 - h/2 + offsety * DefaultGUI.yp;
		break;
	}
	case TextAnchor.UpperCenter:
	{
		x = Screen.width/2 - w/2 + offsetx * DefaultGUI.xp;
		y = offsety * DefaultGUI.yp;
		break;
	}
	case TextAnchor.UpperLeft:
	{
		x = offsetx * DefaultGUI.xp;
		y = offsety * DefaultGUI.yp;
		break;
	}
	case TextAnchor.UpperRight:
	{
		x = Screen.width - w - offsetx * DefaultGUI.xp;
		y = offsety * DefaultGUI.yp;
		break;
	}
	}
	result = new Rect ( x, y, w, h);
	return result;
}

/// <summary>
/// iTween onupdate target: writes the animated rect into the shared button named by
/// anim_button_name.
/// </summary>
public virtual void  buttonUpdate ( Rect r ){
	this.anim_button_rect = r;
	if ( this.anim_button_name== "prev") {
		DefaultGUI.botPrev.rect = r;
	} else if ( this.anim_button_name == "next") {
		DefaultGUI.botNext.rect = r;
	}
} 

/// <summary>
/// Pulses a shared button. It grows 15 units on every side in 0.2 s (easeOutExpo), then buttonFase2
/// shrinks it back in 0.3 s. Each phase's iTween callback names must match these method names. At
/// xp 1, a 100x50 rect grows to 130x80.
/// </summary>
public virtual void  fireButtonAnim ( string bname, Rect initrect ){
	this.anim_button_name = bname;
	this.anim_button_rect = initrect;
	this.anim_button_init = initrect;
	float mar = 30 - 15;
	this.anim_button_final = new Rect ( initrect.xMin - mar * DefaultGUI.xp, initrect.yMin - mar * DefaultGUI.yp, initrect.width + 2 * mar * DefaultGUI.xp, initrect.height + 2 * mar * DefaultGUI.yp );

	GameObject gm = this.gameObject;
	Hashtable ht1 = new Hashtable();
	ht1.Add("from", this.anim_button_init );
	ht1.Add("to", this.anim_button_final);
	ht1.Add("onupdate", "buttonUpdate");
	ht1.Add("oncomplete", "buttonFase2");
	ht1.Add("time", 0.2f);
	ht1.Add("easetype", "easeOutExpo");
	iTween.ValueTo ( gm, ht1);
}

public virtual void  buttonFase2 (  ){
	GameObject gm = this.gameObject;
	Hashtable ht1 = new Hashtable();
	ht1.Add("from", this.anim_button_final );
	ht1.Add("to", this.anim_button_init);
	ht1.Add("onupdate", "buttonUpdate");
	ht1.Add("oncomplete", "buttonComplete");
	ht1.Add("time", 0.3f);
	ht1.Add("easetype", "easeInOutQuad");
	iTween.ValueTo ( gm, ht1);
}

/// <summary>
/// Clearing the name stops buttonUpdate from moving either shared button.
/// </summary>
public virtual void  buttonComplete (  ){
	this.anim_button_name = "";
}

/// <summary>
/// Maps single-letter role codes to localized names; any other code, null included, gives
/// Midfielder.
/// </summary>
public static string formatPosition ( string code ){
	string pos = "";
	switch ( code ) {
	case "G":
	{
		pos = "Goalkeeper";
		break;
	}
	case "D":
	{
		pos = "Defender";
		break;
	}
	case "M":
	{
		pos = "Midfielder";
		break;
	}
	case "F":
	{
		pos = "Forward";
		break;
	}
	default:
	{
		pos = "Midfielder";
		break;
	}
	}
	return LocaleManager.getLiteral(pos);
}

/// <summary>
/// Translucent stripe over a row, black at 0.1 alpha by default.
/// </summary>
public static void  drawPijama ( float x, float y, float w, float h ){
	Color colnegra = Color.black;
	colnegra.a = 0.1f;
	DefaultGUI.drawPijama ( x, y, w, h, colnegra );
}

public static void  drawPijama ( float x, float y, float w, float h, Color col ){
	DefaultGUI.pijama_rect = new Rect ( x, y, w, h);
	Color col2 = GUI.color;
	GUI.color = col;
	GUI.DrawTexture ( DefaultGUI.pijama_rect, textoverlay, ScaleMode.StretchToFill );
	GUI.color = col2;
}

/// <summary>
/// Invisible clickable stripe: the button is drawn with alpha 0 and the previous colour is
/// restored.
/// </summary>
public static bool  drawPijamaButton ( float x, float y, float w, float h ){
	DefaultGUI.pijama_rect = new Rect ( x, y, w, h);
	Color col2 = GUI.color;
	bool retbutt;
	float c3 = 0;
	Color col3 = GUI.color;
	col3.a = c3;
	GUI.color = col3;
	retbutt = GUI.Button ( DefaultGUI.pijama_rect, "" );
	GUI.color = col2;
	return retbutt;
}

/// <summary>
/// Walks back from the end, inserting a comma every three characters while the character just
/// before the group is a digit. "1234567" gets a comma at 4, then at 1, giving "1,234,567". "-1234"
/// gives "-1,234", and "999" is returned as is.
/// </summary>
public static string formatNumber ( string num ){
	int i = num.Length;
	while ( i > 3 && char.IsDigit ( num[i-4] ) ){
		i = i - 3;
		num = num.Insert ( i, "," );
	}
	return num;
}

/// <summary>
/// Prefixes "$"; GUIPopUpSelect.getIntValue strips the first character and the commas to turn such
/// strings back into a number.
/// </summary>
public static string formatCurrency ( string num ){
	return "$" + DefaultGUI.formatNumber ( num );
}

/// <summary>
/// For cup rounds: 1 or less gives "groups", 2 "1/8", 3 "1/4", 4 "semifinal", up to 50 "final", up
/// to 100 "ended", and above that null. League rounds give "round " plus the number.
/// </summary>
public static string getRoundName ( int num, bool league ){
	return ( (! league)? ( (num<=1)? "groups" : ((num<=2)? "1/8" : ((num<=3)? "1/4" : ((num<=4)? "semifinal" : ((num <= 50)? "final" : ((num <= 100)? "ended" : null ))))) ): "round " + num );
}

/// <summary>
/// A cost of 0 runs balonesCallback at once with no popup. Otherwise the popup is shown, and OnGUI
/// completes the spend when OK is pressed.
/// </summary>
public virtual void  popupBalones ( int cant, string referer, int obj ) {
	DefaultGUI.cant_popGoldenBalls = cant;
	DefaultGUI.popGoldenBalls.message = LocaleManager.getLiteral("sure_to_spend_gold","balones", cant + "" );
	DefaultGUI.referer_popGoldenBalls = referer;
	DefaultGUI.object_popGoldenBalls = obj;
	if ( cant == 0 )
		balonesCallback ( );
	else
		show_popGoldenBalls = true;
}

/// <summary>
/// Acts on referer_popGoldenBalls after the balls have been paid; unknown referers do nothing.
/// </summary>
public virtual void  balonesCallback ( ) {
	if ( DefaultGUI.referer_popGoldenBalls == "select_team" ){
		// Unlocks the team under the PlayerPrefs key "team" plus the id and saves immediately. The
		// editor then opens that team and competition creation uses it; any other game state just
		// keeps the unlock.
		PlayerPrefs.SetInt("team" + DefaultGUI.object_popGoldenBalls,1);
		PlayerPrefs.Save ( );
		if ( GlobalData.state == GameState.Editor ){
			jumpScene ( "team_edit" );
			GlobalData.team1 = Team.loadTeam(database, DefaultGUI.object_popGoldenBalls);
		}
		else if ( GlobalData.state == GameState.CompetitionCreation ){
			jumpScene ( "match_options" );
			GlobalData.currentcompetition.user_team = DefaultGUI.object_popGoldenBalls;
		}
	}
	else if ( DefaultGUI.referer_popGoldenBalls == "compra_estrella" ){
		Player player = Player.loadPlayer ( database, DefaultGUI.object_popGoldenBalls );
		player.loadStats ( DefaultGUI.database, GlobalData.currentcompetition.id, 0);
		// Counts the players already on the user's team in this saved game and gives the bought
		// player that count as his lineup value; with 18 players he gets lineup 18.
		DataTable dt = DefaultGUI.database.ExecuteQuery( "select count(*) as cn from players_stats where id_team=" + GlobalData.currentcompetition.user_team + " and id_saved_game=" + GlobalData.currentcompetition.id + ";");
		DefaultGUI.database.ExecuteNonQuery( "update players_stats set id_team=" + GlobalData.currentcompetition.user_team + ", lineup=" + dt.Rows[0]["cn"] + " where id=" + player.id + " and id_saved_game=" + GlobalData.currentcompetition.id + ";");
		// Drops the player's cached texture for this competition and records a buy_player mission
		// step.
		PlayerCustomization.removeTexturePlayer ( player, GlobalData.currentcompetition.id );
		Missions.addMission ( Missions.buy_player, 1 );
	}
	else if ( DefaultGUI.referer_popGoldenBalls == "skip_mission" ){
		// Passes the mission's quota plus one to addMission for the slot being skipped.
		Missions.addMission ( Missions.misiones_actuales[ DefaultGUI.object_popGoldenBalls ].id, Missions.misiones_actuales[ DefaultGUI.object_popGoldenBalls ].quota+1, true );
	}
}

/// <summary>
/// Minutes and seconds always get two digits, and hours appear only when there is at least one. 125
/// gives "02:05", 3725 gives "01:02:05" and 36000 gives "10:00:00".
/// </summary>
public virtual string formatTime ( int seconds ){
	string retval="";
	int hours = (int)Mathf.Floor(seconds/3600);
	if ( hours < 1 ){
		retval = retval + "";
	}
	else if ( hours < 10 ){
		retval = retval + ("0" + hours);
		retval = retval + ":";
	}
	else{
		retval = retval + hours;
		retval = retval + ":";
	}
	int minutes = (int)(Mathf.Floor(seconds / 60) % 60);
	if ( minutes < 10 ){
		retval = retval + ("0" + minutes);
	}
	else{
		retval = retval + minutes;
	}
	int secs = seconds % 60;
	if ( secs < 10 ){
		retval = retval + (":0" + secs);
	}
	else{
		retval = retval + (":" + secs);
	}
	return retval;
}

public virtual DefaultGUI.GUIPopupIAP popupBalonesRich ( float quant, string text, int object_id, string type, string image ) {
	return popupBalonesRich( quant, text, object_id, type, image, "");
}

/// <summary>
/// Builds and shows a purchase popup. The title key is extra_title when it is not empty, otherwise
/// text, and the description key is text plus "_desc". The referer, object and cost stored here are
/// what GUIPopupIAP's OK path uses, so the caller must keep and draw the returned popup.
/// </summary>
public virtual DefaultGUI.GUIPopupIAP popupBalonesRich ( float quant, string text, int object_id, string type, string image, string extra_title) {
	string title = (extra_title != "")? extra_title : text;
	DefaultGUI.GUIPopupIAP pop = new DefaultGUI.GUIPopupIAP ( this, LocaleManager.getLiteral(title), LocaleManager.getLiteral(text + "_desc"), quant + "", type, image );
	pop.visible = true;
	referer_popGoldenBalls = text;
	object_popGoldenBalls = object_id;
	cant_popGoldenBalls = (int)quant;
	return pop;
}

/// <summary>
/// A label, a previous button, the current value and a next button in one row, cycling through a
/// string array.
/// </summary>
[Serializable]
public class GUISelect {
	public GUIObject bprev;
	public GUIObject bnext;
	public String[] values;
	public int selectval;
	public String label;
	public Rect rlabel;
	public Rect rval;
	public GUIStyle st;
	public bool changed;

	public GUISelect ( Rect r, String[] vals, int initsel, String lab ){
		values = vals;
		selectval = initsel;
		label = lab;

		// The initial index is clamped into the array's range. An empty array leaves it at -1,
		// which getValue and draw cannot index.
		if ( selectval < 0 )
			selectval = 0;
		if ( selectval >= values.Length )
			selectval = values.Length-1;

		bprev = new GUIObject ( "newGUI/boton_previous_petit", TextAnchor.UpperLeft, 0, 0, null );
		bnext = new GUIObject ( "newGUI/boton_next_petit", TextAnchor.UpperLeft, 0, 0, null );

		// The row width minus both buttons is split into 55% label, a 10% gap before the previous
		// button, and 35% value. A 500 px row with 40 px buttons gives 231, 42 and 147 px.
		float w = r.width - bprev.rect.width - bnext.rect.width;
		rlabel = new Rect ( r.xMin, r.yMin, w*0.55f, bnext.rect.height);
		bprev.moveToTop ( rlabel.xMax + w*0.1f, rlabel.yMin );
		rval = new Rect ( bprev.rect.xMax, r.yMin, w*0.35f, bnext.rect.height);
		bnext.moveToTop ( rval.xMax, rval.yMin );

		st = new GUIStyle ( );
		st.normal.textColor = Color.black;
	}

	/// <summary>
	/// Wraps around in both directions and returns true only on the pass in which a button was
	/// pressed.
	/// </summary>
	public virtual bool  draw ( ){

		changed = false;
		st.alignment = TextAnchor.MiddleRight;
		GUI.Label ( rlabel, this.label, st );
		if ( bprev.button() ){
			this.selectval--;
			if ( this.selectval < 0 )
				this.selectval = this.selectval = this.values.Length-1;
			changed = true;
		}
		st.alignment = TextAnchor.MiddleCenter;
		GUI.Label ( rval, this.values[this.selectval], st );
		if ( bnext.button() ){
			this.selectval++;
			if ( this.selectval >= this.values.Length )
				this.selectval = 0;
			changed = true;
		}
		return changed;
	}

	/// <summary>
	/// Clamps into range instead of wrapping.
	/// </summary>
	public virtual void  setValue ( int val ){
		this.selectval = val;
		if ( this.selectval < 0 )
			this.selectval = 0;
		else if ( this.selectval >= values.Length )
			this.selectval = values.Length-1;
	}

	public virtual String getValue ( ){
		return this.values[this.selectval];
	}
}


/// <summary>
/// A label and a text field split 55/45 across the row, each 50 virtual units high.
/// </summary>
[Serializable]
public class GUIText {
	public string text = "";
	public string label;
	public Rect rlabel;
	public Rect rval;
	public GUIStyle st;
	public bool changed = false;
	
	public GUIText ( Rect r, string inittext, string lab ){
		this.text = inittext;
		this.label = lab;
		float w = r.width;
		this.rlabel = new Rect ( r.xMin, r.yMin, w*0.55f, 50f*DefaultGUI.yp);
		this.rval = new Rect ( rlabel.xMax, r.yMin, w*0.45f, 50*DefaultGUI.yp);
		st = new GUIStyle ( );
		st.normal.textColor = Color.black;
	}
	
	public virtual bool  draw ( ){
		this.changed = false;
		st.alignment = TextAnchor.MiddleRight;
		GUI.Label ( rlabel, label, st );
		
		// Every GUIText edits through InputText field number 1 with an empty default, so all of
		// them share one keyboard selection slot.
		this.text = formatText ( DefaultGUI.InputText(this.text, false, this.rval, 1, "") );

		return this.changed;
	}

	/// <summary>
	/// Hook applied to the text after every edit; the base returns it unchanged.
	/// </summary>
	public virtual string formatText ( string t ){
		return t;
	}
}

/// <summary>
/// Keeps the text a whole number within [min, max]. With min 1 and max 10, "15" becomes "10", while
/// "abc" and "" become "1".
/// </summary>
[Serializable]
public class GUINumericText : GUIText {
	public int min = 0;
	public int max = 0;
	
	public GUINumericText ( Rect r, int initval, string lab, int mi, int ma ) : base (r, "" + initval , lab) {
		this.min = mi;
		this.max = ma;
	}
	
	public override string formatText ( string t ){
		int res;
		if ( int.TryParse ( t, out res ) )
		{
			if ( res > this.max )
				res = this.max;
			else if ( res < this.min )
				res = this.min;

			t = "" + res;
		}
		else{
			t = "" + this.min;
		}

		return t;
	}
}

/// <summary>
/// Rating bar: grey base, a gold fill proportional to value/99 coloured by getColorBarra, an
/// optional cyan extension after the fill, an overlay frame and a numeric label.
/// </summary>
[Serializable]
public class GUIStars {
	public GUIObject bprev;
	public GUIObject bovr;
	public GUILabel label;
	public Rect bnext_r;
	public Texture bnext_t;
	public Rect bred_r;
	public bool has_red = false;
	public float val;
	public float val_red;
	public Color colorbar;
	public bool show_label = true;

	private bool  animation;
	private float animation_time;
	private float animation_limit;
	private float animation_current;
	private float animation_base_width;

	public GUIStars ( TextAnchor anchor, float offsetx, float offsety, float valor ){
		// Normalised to 0..1: 66 gives 0.667, negatives give 0 and anything above 99 gives 1.
		val = Mathf.Max ( 0, Mathf.Min( valor/99, 1 ));
		colorbar = getColorBarra ( valor );
		bovr = new GUIObject ( "newGUI/stars_ovr", anchor, offsetx, offsety, null );
		bprev = new GUIObject ( "newGUI/stars_grey", TextAnchor.UpperLeft, bovr.rect.x / DefaultGUI.xp + 9, bovr.rect.y / DefaultGUI.yp + 2, null );
		label = new GUILabel ( TextAnchor.UpperLeft, Mathf.Floor(valor) + "", "dinamicrightwhite", bprev.rect.x/DefaultGUI.xp+25, bprev.rect.y/DefaultGUI.yp, bprev.rect.width/DefaultGUI.xp, bprev.rect.height/DefaultGUI.yp );
		bnext_t = (Texture)UnityEngine.Resources.Load("newGUI/stars_gold");
		bnext_r = new Rect ( bprev.rect.x, bprev.rect.y, bnext_t.width*DefaultGUI.xp*val , bnext_t.height*DefaultGUI.yp );
		has_red = false;
		animation_base_width = bprev.rect.width;
	}

	/// <summary>
	/// Adds a cyan extension of red_value/99, capped so fill and extension never pass the full
	/// width. With val 0.8 and red 40, 0.404 is cut to 0.2.
	/// </summary>
	public virtual void  setRedPartValue ( float red_value ){
		has_red = true;
		val_red = Mathf.Min ( red_value/99, 1 - val );
		val_red = Mathf.Max ( 0, Mathf.Min( val_red, 1 ));
		bred_r = new Rect ( bnext_r.xMin, bnext_r.yMin, bnext_r.width+bnext_t.width*DefaultGUI.xp*val_red , bnext_r.height );
	}

	public virtual void  draw ( ){
		updateAnim ( );
		bprev.draw();
		Color oldColor = GUI.color;
		if ( has_red ){
			GUI.color = Color.cyan;
			GUI.DrawTexture ( bred_r, bnext_t, ScaleMode.StretchToFill );
		}
		GUI.color = colorbar;
		GUI.DrawTexture ( bnext_r, bnext_t, ScaleMode.StretchToFill );
		GUI.color = oldColor;
		bovr.draw();
		if ( show_label == true )
			label.draw();
	}

	/// <summary>
	/// Starts counting up to the new value, capped at 99, from the current value, or from 0 when
	/// the new value is lower.
	/// </summary>
	public virtual void  updateStars ( float valor ){
		
		animation_current = val * 99;
		if ( ! (valor >= animation_current) )
			animation_current = 0;
		animation = true;
		
		if ( ! (valor <= 99) )
			valor = 99;
		animation_limit = valor;
		
		animation_time = Time.time;
	}

	/// <summary>
	/// Advances 20 units per second of game time, so 30 to 50 takes one second. On reaching the
	/// limit it stores val and rebuilds the cyan part from it.
	/// </summary>
	public virtual void  updateAnim ( ){
		if ( animation == false )
			return;
		animation_current = animation_current + (Time.time - animation_time)*20f;
		animation_time = Time.time;
		if ( ! (animation_current <= animation_limit) ){
			animation_current = animation_limit;
			val = animation_current / 99;
			animation = false;
			
			setRedPartValue ( val_red*99 );
		}
		bnext_r.width = animation_base_width * animation_current/99;
		colorbar = getColorBarra ( animation_current );
		label.text = Mathf.Floor(animation_current) + "";
		
	}

	/// <summary>
	/// Red is 1 below 66, falls linearly to 0 at 99 and stays 0 above. Green is 0 up to 33, rises
	/// linearly to 1 at 66 and stays 1 above. 49.5 gives orange (1, 0.5, 0) and 82.5 gives (0.5, 1,
	/// 0).
	/// </summary>
	public virtual Color getColorBarra ( float valor ){

		float rmin = 33;
		float rmax = 99;
		float rmed = (rmax + rmin)/2;

		float red;
		//red
		if ( ! (valor >= rmed) )
			red = 255;
		else if ( ! (valor < rmax) )
			red = 0;
		else
			red = -255/(rmax-rmed) * (valor - rmed) + 255;

		red = red / 255.0f;

		//green
		float green;
		if ( ! (valor < rmed) )
			green = 255;
		else if ( ! (valor > rmin) )
			green = 0;
		else
			green = 255/(rmed-rmin) * (valor - rmin) + 0;

		green = green / 255.0f;

		//blue
		float blue = 0.0f;

		return new Color(red, green, blue);
	}
}

/// <summary>
/// Small value bar: a number with a green strip under it, the right-hand share of which is
/// overdrawn in red by 1 - value/99.
/// </summary>
[Serializable]
public class GUIMiniStars {
	public Rect green_rect;
	public Rect red_rect;
	public Texture bar_text;
	public float val;
	public float fullvalue;
	public GUILabel label;

	public GUIMiniStars ( TextAnchor anchor, float offsetx, float offsety, float valor ){
		fullvalue = Mathf.Floor(valor);
		label = new GUILabel ( anchor, fullvalue + "", "centeredlabel", offsetx, offsety, 80, 35 );
		val = Mathf.Max ( 0, Mathf.Min( valor/99, 1 ));

		bar_text = (Texture)UnityEngine.Resources.Load("newGUI/starsmini_grey");
		float w = bar_text.width*DefaultGUI.xp;
		float h = bar_text.height*DefaultGUI.yp;

		// The strip is centred horizontally under the label and bottom-aligned with it.
		green_rect = new Rect ( label.rect.x - (w-label.rect.width)/2, label.rect.yMax-h, w, h );

		// With value 75, val is 0.758, so the red rect covers the rightmost 24% of the strip.
		red_rect = new Rect ( green_rect.xMax - green_rect.width*(1-val), green_rect.y, green_rect.width*(1-val), green_rect.height );
	}

	public virtual void  draw ( ){
		label.draw();

		Color oldcolor = GUI.color;

		GUI.color = Color.green;
		GUI.DrawTexture ( green_rect, bar_text, ScaleMode.StretchToFill );

		GUI.color = Color.red;
		GUI.DrawTexture ( red_rect, bar_text, ScaleMode.StretchToFill );

		GUI.color = oldcolor;
	}
}

/// <summary>
/// Modal box with a title, a message and two buttons over a 70% black overlay.
/// </summary>
[Serializable]
public class GUIPopUp {
	public GUIObject backgr;
	public GUIObject textpop;
	public GUIObject button1;
	public GUIObject button2;
	public Rect text_rect;
	public Rect title_rect;
	public string title = "";
	public string message = "";
	public bool enabled = true;
	
	public GUIPopUp ( string tit, string text, string text_OK, string text_NO ) : this ( tit, text, text_OK, text_NO, false ){
	}

	public GUIPopUp ( string tit, string text, string text_OK, string text_NO, bool has_menu ){
		// With has_menu the whole popup, buttons included, shifts right by half the side menu
		// width.
		backgr = new GUIObject ( "newGUI/pastilla_popup", TextAnchor.MiddleCenter, (!has_menu)? 0 : DefaultGUI.competition_menu_width/2, 0, null );
		title_rect = new Rect ( backgr.rect.x + 20*DefaultGUI.xp, backgr.rect.y, backgr.rect.width, 45*DefaultGUI.yp);
		text_rect = new Rect ( backgr.rect.x + 20*DefaultGUI.xp, backgr.rect.y + title_rect.height*0.8f, backgr.rect.width*0.9f, 80*DefaultGUI.yp);
		message = text;
		title = tit;
			button1 = new GUIObject ( text_OK, TextAnchor.MiddleCenter, 240 + ((!has_menu)? 0 : DefaultGUI.competition_menu_width/2), 50, DefaultGUI.default_skin.GetStyle("buttontactic") );
			button2 = new GUIObject ( text_NO, TextAnchor.MiddleCenter, 70 + ((!has_menu)? 0 : DefaultGUI.competition_menu_width/2), 50, DefaultGUI.default_skin.GetStyle("buttontactic") );
	}
	
	/// <summary>
	/// draw only paints; presses are read through buttonOK and buttonNO in the same pass. A
	/// disabled popup draws nothing and reports no presses.
	/// </summary>
	public virtual void  draw ( ){
		if ( !enabled )
			return;
		//fondo
		Color oldcolor = GUI.color;
		GUI.color = Color.black;
		float a = 0.7f;
		Color newColor = GUI.color;
		float newColorAlpha;
		newColor.a = newColorAlpha = a;
		GUI.color = newColor;
		GUI.DrawTexture ( fullWindowRect, textoverlay, ScaleMode.StretchToFill);
		GUI.color = oldcolor;

		backgr.draw ( );
			GUI.Label ( text_rect, message, "leftlabelblack" );
			GUI.Label ( title_rect, title, "leftlabelwhite" );
	}
	
	public virtual bool  buttonOK ( ){
		if ( !enabled )
			return false;
		return button1.button();
	}
	
	public virtual bool  buttonNO ( ){
		if ( !enabled )
			return false;
		return button2.button();
	}
}


/// <summary>
/// Modal box like GUIPopUp with a GUISelect inside; OK and NO are read separately, after draw.
/// </summary>
[Serializable]
public class GUIPopUpSelect {
	public GUIObject backgr;
	public GUIObject textpop;
	public GUIObject button1;
	public GUIObject button2;
	public GUISelect selector;
	public Rect text_rect;
	public Rect title_rect;
	public Rect selector_rect;
	public string title = "";
	public string message = "";
	
	public GUIPopUpSelect ( string tit, string text, string text_OK, string text_NO, string[] data, int selected, string hint ){
		backgr = new GUIObject ( "newGUI/pastilla_results", TextAnchor.MiddleCenter, 70, 0, null );
		title_rect = new Rect ( backgr.rect.x + 20*DefaultGUI.xp, backgr.rect.y, backgr.rect.width, 45*DefaultGUI.yp);
		text_rect = new Rect ( backgr.rect.x + 20*DefaultGUI.xp, backgr.rect.y + title_rect.height, backgr.rect.width, 45*DefaultGUI.yp);
		selector_rect = new Rect ( backgr.rect.xMax - 450*DefaultGUI.xp, backgr.rect.y + 60*DefaultGUI.yp, backgr.rect.width*0.6f, 45*DefaultGUI.yp);
		message = text;
		title = tit;
		selector = new DefaultGUI.GUISelect( selector_rect, data, selected, hint );
		button1 = new GUIObject ( text_OK, TextAnchor.MiddleCenter, -180, 40, DefaultGUI.default_skin.GetStyle("buttontactic") );
		button2 = new GUIObject ( text_NO, TextAnchor.MiddleCenter, 0, 40, DefaultGUI.default_skin.GetStyle("buttontactic") );

	}
	
	public virtual void  draw ( ){
		//fondo
		Color oldcolor = GUI.color;
		GUI.color = Color.black;
		float a = 0.7f;
		Color newColor = GUI.color;
		float newColorAlpha;
		newColor.a = newColorAlpha = a;
		GUI.color = newColor;
		GUI.DrawTexture ( fullWindowRect, textoverlay, ScaleMode.StretchToFill);
		GUI.color = oldcolor;
		
		backgr.draw ( );
		GUI.Label ( text_rect, message, "leftlabelblack" );
		GUI.Label ( title_rect, title, "leftlabelwhite" );

		selector.draw ( );
	}
	
	public virtual bool  buttonOK ( ){
		return button1.button();
	}
	
	public virtual bool  buttonNO ( ){
		return button2.button();
	}

	public virtual string getValue ( ){
		return selector.getValue();
	}

	/// <summary>
	/// Drops the first character and the commas before parsing, so "$1,000" from formatCurrency
	/// gives 1000.
	/// </summary>
	public virtual int getIntValue ( ){
		string s = selector.getValue().Remove(0, 1).Replace(",", "");
		return UnityScript.Lang.UnityBuiltins.parseInt ( s );
	}
}

/// <summary>
/// Text drawn through a named skin style. The base constructors it calls set nothing, so rect and
/// text come only from these constructors.
/// </summary>
[Serializable]
public class GUILabel : GUIObject {
	public string style = "";
	public string text = "";
	public bool has_shadow = false;
	
	public GUILabel ( string t, string s, float x, float y, float w, float h ) : base (t, s, x, y, w, h){
		// Offsets are measured from the screen centre: x = -100 puts the left edge 100 virtual
		// units left of centre.
		this.rect = new Rect ( Screen.width*0.5f + x*DefaultGUI.xp, Screen.height*0.5f + y*DefaultGUI.yp, w * DefaultGUI.xp, h*DefaultGUI.yp);
		this.text = t;
		style = s;
	}

	/// <summary>
	/// Same layout, but measured from the centre of a forcew by forceh area instead of the screen.
	/// </summary>
	public GUILabel ( string t, string s, float x, float y, float w, float h, float forcew, float forceh ) : base (t, s, x, y, w, h, forcew, forceh){
		this.rect = new Rect ( forcew*0.5f + x*DefaultGUI.xp, forceh*0.5f + y*DefaultGUI.yp, w * DefaultGUI.xp, h*DefaultGUI.yp);
		this.text = t;
		style = s;
	}

	public GUILabel ( UnityEngine.TextAnchor anchor, string t, string s, float x, float y, float w, float h ) : base (anchor, t, s, x, y, w, h){
		this.rect = getRectSize ( anchor, x, y, w * DefaultGUI.xp, h*DefaultGUI.yp);
		this.text = t;
		style = s;
	}
	
	/// <summary>
	/// The shadow draws the text in black at five positions around the rect: left, right, up, down,
	/// and 2.5 units down. The rect is restored before the text is drawn on top in full colour.
	/// </summary>
	public override void  draw ( ){
		float c = GUI.color.a;
		Color col = GUI.color;
		col.a = alpha;
		GUI.color = col;
		
		if ( has_shadow ){
			float rectx = rect.x;
			float recty = rect.y;
			float rx = DefaultGUI.xp;
			float ry = DefaultGUI.yp;
			col = GUI.color;
			col.r = 0;
			GUI.color = col;
			col = GUI.color;
			col.g = 0;
			GUI.color = col;
			col = GUI.color;
			col.b = 0;
			GUI.color = col;
			this.rect.x = this.rect.x - rx;
			GUI.Label( rect, text, style );
			this.rect.x = this.rect.x + 2*rx;
			GUI.Label ( rect, text, style );
			this.rect.x = this.rect.x - rx;
			this.rect.y = this.rect.y - ry;
			GUI.Label ( rect, text, style );
			this.rect.y = this.rect.y + 2*ry;
			GUI.Label ( rect, text, style );
			this.rect.y = this.rect.y + 1.5f*ry;
			GUI.Label ( rect, text, style );
			
			col = GUI.color;
			col.r = 1;
			GUI.color = col;
			col = GUI.color;
			col.g = 1;
			GUI.color = col;
			col = GUI.color;
			col.b = 1;
			GUI.color = col;
			this.rect.x = rectx;
			this.rect.y = recty;
		}
		
		GUI.Label( rect, text, style );
		
		col = GUI.color;
		col.a = c;
		GUI.color = col;
	}

	/// <summary>
	/// The shadow is one black copy offset by one unit right and down; the text is then drawn in
	/// the given colour and the previous colour is restored.
	/// </summary>
	public virtual void  draw ( Color color ){
		Color oldcolor;
		if ( has_shadow ){
			oldcolor = GUI.color;
			oldcolor.r = 0;
			GUI.color = oldcolor;
			oldcolor = GUI.color;
			oldcolor.g = 0;
			GUI.color = oldcolor;
			oldcolor = GUI.color;
			oldcolor.b = 0;
			GUI.color = oldcolor;
			this.rect.x = this.rect.x + 1 * DefaultGUI.xp;
			this.rect.y = this.rect.y + 1 * DefaultGUI.yp;
			
			GUI.Label ( rect, text, style );
			
			oldcolor = GUI.color;
			oldcolor.r = 1;
			GUI.color = oldcolor;
			oldcolor = GUI.color;
			oldcolor.g = 1;
			GUI.color = oldcolor;
			oldcolor = GUI.color;
			oldcolor.b = 1;
			GUI.color = oldcolor;
			
			this.rect.x = this.rect.x - 1 * DefaultGUI.xp;
			this.rect.y = this.rect.y - 1* DefaultGUI.yp;
		}
		
		oldcolor = GUI.color;
		GUI.color = color;
		
		GUI.Label( rect, text, style );
		
		GUI.color = oldcolor;
	}

	/// <summary>
	/// An invisible button with the label's style, with the text drawn over it. There is no
	/// tutorial gating or click sound, unlike GUIObject.button.
	/// </summary>
	public override bool  button ( ){
		if ( alpha <= 0 ){
            return false;
		}
		else{
			bool pressed = GUI.Button( rect, "", this.style);
			draw();
			return pressed;
		}
	}
}


/// <summary>
/// Price tag: a ball icon with a formatted count for coin prices, or the raw price string without
/// the icon for money prices.
/// </summary>
[Serializable]
public class GUIGoldCost {
	public GUIObject image;
	private GUILabel label;
	public string cost;
	private bool is_money;
	
	public GUIGoldCost ( int c, TextAnchor anchor, float offx, float offy ) : this ( c + "", anchor, offx, offy, false ){
	}
	
	public GUIGoldCost ( string c, TextAnchor anchor, float offx, float offy, bool _is_money ){
		is_money = _is_money;		
		cost = c;
		if ( is_money )
			image = new GUIObject ( "newGUI/goldenball_cost_money", anchor, offx, offy, null );
		else
			image = new GUIObject ( "newGUI/goldenball_cost_long", anchor, offx, offy, null );
		string lab = null;
		if ( is_money )
			lab = cost;
		else
			lab = DefaultGUI.formatNumber ( cost );
		label = new GUILabel ( TextAnchor.UpperLeft, lab, "leftlabelblack", image.rect.x/DefaultGUI.xp+35, image.rect.y/DefaultGUI.yp, image.rect.width/DefaultGUI.xp, image.rect.height/DefaultGUI.yp );
	}

	public virtual void  draw ( ){
		// A cost of exactly "0" draws nothing.
		if ( this.cost == "0" )
			return;
		if ( ! is_money )
			image.draw ( );
		label.draw ( );
	}
}

/// <summary>
/// Golden-ball icon with a number that can count up or down toward a target.
/// </summary>
[Serializable]
public class GUIGold {
	public string style = "rightlabelblack";
	private string text;
	public bool has_shadow = false;
	public float alpha = 1;
	public GUIObject image;
	public Rect text_rect;

	public bool subiendo;
	public bool bajando;
	public float valor_actual;
	public int valor_final;
	public float subiendo_speed = 12;
	
	public GUIGold ( string t, float x, float y, float w, float h ){
		text = t;
		image = new GUIObject ( "newGUI/golden_ball", TextAnchor.UpperLeft, x, y - 4, null );
		text_rect = new Rect ( x*DefaultGUI.xp , y*DefaultGUI.yp , w * DefaultGUI.xp, h*DefaultGUI.yp );
	}

	public virtual void  animAlpha ( float size ){
		alpha = size;
	}

	public virtual void  Text ( string t ){
		this.text = t;
	}
	
	public virtual void  draw ( ){
		float c = GUI.color.a;
		Color col = GUI.color;
		col.a = alpha;
		GUI.color = col;

		if ( has_shadow ){
			col = GUI.color;
			col.r = 0;
			GUI.color = col;
			col = GUI.color;
			col.g = 0;
			GUI.color = col;
			col = GUI.color;
			col.b = 0;
			GUI.color = col;
			col = GUI.color;
			col.r = 1;
			GUI.color = col;
			col = GUI.color;
			col.g = 1;
			GUI.color = col;
			col = GUI.color;
			col.b = 1;
			GUI.color = col;
		}
		this.image.drawShrink(3);

		col = GUI.color;
		col.a = c;
		GUI.color = col;
	}

	/// <summary>
	/// Moves valor_actual by subiendo_speed per second toward valor_final, so 0 to 60 takes 5 s at
	/// the default 12. It stops on the target with the award sound, and redraws the text each frame
	/// while moving.
	/// </summary>
	public virtual void  drawWithText ( ){
		if ( this.subiendo ){
			this.valor_actual += subiendo_speed * Time.deltaTime;
			if ( ! (this.valor_actual < this.valor_final) ){
				this.valor_actual = this.valor_final;
				this.subiendo = false;
				MyUnitySingleton.playMoneyAward ( );
			}
			text = DefaultGUI.formatNumber ( "" + Mathf.Round(this.valor_actual) );
		}
		if ( this.bajando ){
			this.valor_actual -= subiendo_speed * Time.deltaTime;
			if ( ! (this.valor_actual > this.valor_final) ){
				this.valor_actual = this.valor_final;
				this.bajando = false;
				MyUnitySingleton.playMoneyAward ( );
			}
			text = DefaultGUI.formatNumber ( "" + Mathf.Round(this.valor_actual) );
		}

		draw ( );
		GUI.Label ( this.text_rect, this.text, this.style);
	}

	/// <summary>
	/// A value of 0 just shows "0"; any other value starts counting from 0.
	/// </summary>
	public virtual void  setSubiendo ( int val ){
		if ( val == 0 )
			text = "0";
		else{
			this.valor_actual = 0;
			this.valor_final = val;
			this.subiendo = true;
		}
	}

	/// <summary>
	/// A value of 0 just shows "0"; any other value starts from 0 with the downward count flag set.
	/// </summary>
	public virtual void  setBajando ( int val ){
		if ( val == 0 )
			text = "0";
		else{
			this.valor_actual = 0;
			this.valor_final = val;
			this.bajando = true;
		}		
	}
}

/// <summary>
/// Slide-up mission panel over the footer: three mission rows with skip buttons, a rank row with a
/// progress bar, and an animated swap when a mission completes.
/// </summary>
[Serializable]
public class GUIMenuMission {
	public GUIObject box;
	public GUIObject box2;
	public GUILabel lab_missions;
	public float shrink;
	public float alpha;
	GUILabel[] lab_progress;
	GUILabel[] lab_desc;
	GUILabel[] lab_limit;
	GUIObject[] icon;
	GUIObject[] skip;
	GUIPopUp completionPopup;
	int yp2;
	GUIObject boton_close;
	GUILabel level_title;
	GUILabel level_progress;
	GUIStars stars;
	GUIObject estrella;
	DefaultGUI parent;

	public GUIObject mission_bg;
	public bool show = false;
	public float time_show = 0;

	private bool  hiding;
	private bool  showing;
	private bool  ended;

	/// <summary>
	/// alpha starts at 1.5, the top of the range the swap animation runs through; yp2 is the row
	/// step used while drawing.
	/// </summary>
	public GUIMenuMission ( ){
		shrink = 50;
		alpha = 1.5f;
		yp2 = 90;
	}

	public virtual void  setShow ( bool s ){
		time_show = Time.time;
		show = s;
	}

	public virtual void  setHide ( ){
		this.setShow ( false );
	}

	public virtual void  setShow (  ){
		this.setShow ( true );
	}
	
	/// <summary>
	/// time_show is set 1000 s in the past so the panel starts fully slid away. The arrays are
	/// sized by the whole mission list, but only indices 0 to 2 are used, one per current slot.
	/// </summary>
	public virtual void  init ( ){
		time_show = Time.time - 1000;
		mission_bg = new DefaultGUI.GUIObject("newGUI/fondo_misiones", TextAnchor.LowerCenter, 0, -17, null, 628);
		mission_bg.has_audio = false;
		boton_close = new GUIObject ( "newGUI/triangulo_misiones", TextAnchor.UpperCenter, 0, mission_bg.rect.yMin/DefaultGUI.yp + 6, null );
		lab_missions = new GUILabel ( TextAnchor.UpperCenter, LocaleManager.getLiteral("Missions"), "centeredlabelwhite", 0, mission_bg.rect.yMin/DefaultGUI.yp + 22, 300, 20 );
		estrella = new GUIObject ( "newGUI/estrella", TextAnchor.UpperLeft, 0, 0, null );
			box = new GUIObject ( "newGUI/pastilla_misiones", TextAnchor.UpperCenter, 0, mission_bg.rect.yMin/DefaultGUI.yp + 62, null );
			box2 = new GUIObject ( "newGUI/pastilla_misiones02", TextAnchor.UpperCenter, 0, mission_bg.rect.yMin/DefaultGUI.yp + 396, null );
			
		lab_desc = new GUILabel[ Missions.lista_misiones.Count ];
		lab_progress = new GUILabel[ Missions.lista_misiones.Count ];
		lab_limit = new GUILabel[ Missions.lista_misiones.Count ];
		icon = new GUIObject[ Missions.lista_misiones.Count ];
		skip = new GUIObject[ Missions.lista_misiones.Count ];

		int i = 0;
		float cont = box.rect.yMin/DefaultGUI.yp;
		Missions.Mission mis;
		// Rows are spaced by the box height plus 14 units. An empty slot leaves its row without
		// widgets but keeps the spacing.
		for ( int q = 0; q < 3; q++ ){
			mis = Missions.misiones_actuales[q];
			if ( mis == null ){
				i++;
				cont += box.rect.height/DefaultGUI.yp + 14;
			}
			else{
				icon[i] = new GUIObject ( mis.image, TextAnchor.UpperLeft, box.rect.xMin/DefaultGUI.xp+10, cont+10, null );
					lab_desc[i] = new GUILabel ( TextAnchor.UpperLeft, LocaleManager.getLiteral(mis.description), "leftlabelblack", box.rect.xMin/DefaultGUI.xp+95, cont, 200, box.rect.height/DefaultGUI.yp );
				string prog = "";
				if ( mis.quota > 1 )
					prog = LocaleManager.getLiteral("faltan: ") + (mis.quota - mis.val);
				lab_progress[i] = new GUILabel ( TextAnchor.UpperLeft, prog, "centeredlabel", box.rect.xMin/DefaultGUI.xp+305, cont, 90, box.rect.height/DefaultGUI.yp );
				lab_limit[i] = new GUILabel ( TextAnchor.UpperLeft, mis.stars + "", "centeredlabel", box.rect.xMin/DefaultGUI.xp+500, cont-25, 70, box.rect.height/DefaultGUI.yp);
				skip[i] = new GUIObject ( LocaleManager.getLiteral("skip"), TextAnchor.UpperLeft, box.rect.xMin/DefaultGUI.xp+420, cont+50, DefaultGUI.default_skin.GetStyle("buttontactic") );
				i++;
				cont += box.rect.height/DefaultGUI.yp + 14;
			}
		}

		//nivel
		this.level_title = new GUILabel ( TextAnchor.UpperLeft, LocaleManager.getLiteral("Level") + " " + Missions.actual_rank.id + ": " + LocaleManager.getLiteral(Missions.actual_rank.name), "leftlabelblack", box2.rect.xMin/DefaultGUI.xp+35, box2.rect.yMin/DefaultGUI.yp+8, 205, 35 );
		this.level_progress = new GUILabel ( TextAnchor.UpperLeft, Missions.actual_stars + "/" + Missions.actual_rank.stars, "leftlabelblack", box2.rect.xMin/DefaultGUI.xp+415, box2.rect.yMin/DefaultGUI.yp+8, 70, 35 );
		// Rank progress as an integer percentage: 7 of 10 stars gives 70.
		int rank_level_stars_counter = (100*Missions.actual_stars) / (Missions.actual_rank.stars);
		stars = new GUIStars ( TextAnchor.UpperLeft, box2.rect.xMin/DefaultGUI.xp+220, box2.rect.yMin/DefaultGUI.yp+12, rank_level_stars_counter );
		stars.show_label = false;
		completionPopup = new DefaultGUI.GUIPopUp(LocaleManager.getLiteral("Missions"), LocaleManager.getLiteral("all_missions_complete_popup"), LocaleManager.getLiteral("restart"), "NO", false);
	}
	
	/// <summary>
	/// The panel slides down by up to 408 units over 0.6 s when hidden and back up when shown.
	/// Hidden for 0.3 s gives t 0.5, a 204-unit offset.
	/// </summary>
	public virtual void  draw ( ){
		float delta_time_end = 0.6f;
		float time_interp = Time.time - this.time_show;
		if ( time_interp <= delta_time_end )
			time_interp = time_interp;
		else
			time_interp = delta_time_end;
		time_interp = time_interp / delta_time_end;
		
		float distX = 0;
		if ( ! show ){
			distX = time_interp * 408 * DefaultGUI.yp;
		}
		else{
			distX = (1 - time_interp) * 408 * DefaultGUI.yp;
		}
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, distX, 0), Quaternion.identity, Vector3.one);

		// The skip cost is (mission stars + rank stars) times the base cost. The request is left
		// for Update to turn into the spend popup.
		for ( int q = 0; q < 3; q++ ){
			if ( Missions.misiones_actuales[q] == null )
				continue;
			if ( skip[q].button() ){
				DefaultGUI.balonesSkipMission = (Missions.misiones_actuales[q].stars*Coins.skip_mission_base) + (Missions.actual_rank.stars*Coins.skip_mission_base);
				DefaultGUI.indexSkipMission = q;
				DefaultGUI.solveSkipMission = true;
			}
		}

		bool ok = false;
		// Only taps in the middle 80% of the handle's width toggle the panel; outside it the
		// handle is just drawn.
		float mar = mission_bg.rect.width * 0.1f;
		if ( Input.mousePosition.x > mission_bg.rect.xMin + mar )
			if ( Input.mousePosition.x < mission_bg.rect.xMax - mar )
				ok = true;
		if ( ok ){
			if ( mission_bg.button ( ) ){
				// Toggling is blocked while completed missions are waiting to be swapped.
				if ( Missions.misiones_cumplidas.Count <= 0 )
				{
					time_show = Time.time;
					show = ! show;
					
					if ( show ){
						MyUnitySingleton.playShowMission ( );
						TutorialBeginner.successTutorialState ( TutorialBeginner.TUTORIAL_MISIONES );
						mission_bg.is_tutorial = false;
					}
					else{
						MyUnitySingleton.playHideMission ( );
						TutorialBeginner.successTutorialState ( TutorialBeginner.TUTORIAL_MISIONES_COMPLETAS );
					}
				}
			}
		}
		else{
			mission_bg.draw ( );
		}

		boton_close.draw();
		lab_missions.draw();

		// Once fully hidden, only the handle and the title are drawn, and the matrix is reset
		// before returning.
		if (! show ){
			if ( time_interp >= 1 ){
				GUI.matrix = Matrix4x4.identity;
				return;
			}
		}
		// The single box widget is drawn three times, stepping down by its height plus 14 units.
		box.rect.y = mission_bg.rect.yMin + 62*DefaultGUI.yp;
		box.draw();
		box.rect.y = box.rect.y + ( box.rect.height + 14 * DefaultGUI.yp );
		box.draw();
		box.rect.y = box.rect.y + ( box.rect.height + 14 * DefaultGUI.yp );
		box.draw();
		box2.draw();

		// The first completed mission's widgets take the swap alpha, so that row fades out and in.
		if ( Missions.misiones_cumplidas.Count > 0 ){
			int b = Missions.misiones_cumplidas[0];
			lab_desc[b].alpha = alpha;
			lab_limit[b].alpha = alpha;
			lab_progress[b].alpha = alpha;
			icon[b].alpha = alpha;
			skip[b].alpha = alpha;
		}

		int index = 0;
		float x = Screen.height/2 - box.rect.height/2 + 45*DefaultGUI.yp;
		for ( int q = 0; q < 3; q++ ){
			if ( Missions.misiones_actuales[q] == null ){
				index++;
				x += yp2;
			}
			else{
				lab_progress[index].draw();
				lab_desc[index].draw();
				estrella.rect.y = lab_limit[index].rect.y + lab_limit[index].rect.height/2 - estrella.rect.height/2;
				// Stars are centred on the limit label's x: three 20 px stars start at x-30 and
				// are drawn at x-30, x-10 and x+10.
				float aval= -Missions.misiones_actuales[q].stars * estrella.rect.width/2;
				for ( int c = 0; c < Missions.misiones_actuales[q].stars; c++ ){
					estrella.rect.x = aval + lab_limit[index].rect.x + estrella.rect.width*c;
					estrella.alpha = lab_limit[index].alpha;
					estrella.draw();
				}
				icon[index].draw();
				skip[index].drawlabel();
				index++;
				x += yp2;
			}
		}

		//nivell
		this.level_title.draw();
		this.level_progress.draw();
		estrella.rect.x = level_progress.rect.x - estrella.rect.width*1.1f;
		estrella.rect.y = level_progress.rect.y + level_progress.rect.height/2 - estrella.rect.height/2;
		estrella.draw();
		this.stars.draw();

		GUI.matrix = Matrix4x4.identity;

		// When every mission is complete, "restart" clears and reloads the missions, rebuilds the
		// panel and closes it.
		if ( Missions.missions_complete && show ){
			completionPopup.draw ( );
			if ( completionPopup.buttonOK() ){
				Missions.missions_complete = false;
				Missions.cleanMissions ( );
				Missions.initMisiones ( );
				init();
				updateRank ( );
				setShow ( false );
			}
			if ( completionPopup.buttonNO() ){
				setShow ( false );
			}
		}
	}
	
	/// <summary>
	/// Swap state machine. A pending completion while shown starts hiding: alpha falls 1 per second
	/// from 1.5 until it drops below -0.5. changeMission then fills the slot and alpha rises back
	/// above 1.5. ended then removes that completion, and the panel closes when none remain. When
	/// idle, flagged progress changes refresh the labels.
	/// </summary>
	public virtual void  update (  ){
		if ( this.hiding == true ){
			this.alpha -= (1 * Time.deltaTime);
			if ( ! (this.alpha >= -0.5f) ){
				this.changeMission ( );
			}
		}
		else if ( this.showing == true ){
			this.alpha += (1 * Time.deltaTime);
			if ( ! (this.alpha <= 1.5f) ){
				this.ended = true;
				this.showing = false;
			}
		}
		else if ( this.ended ){
			Missions.misiones_cumplidas.RemoveAt(0);
			this.ended = false;
			if ( Missions.misiones_cumplidas.Count == 0 )
				this.setHide ( );
		}
		else if ( Missions.misiones_cumplidas.Count > 0 && show ){
			this.hiding = true;
			MyUnitySingleton.playMissionComplete ( );
		}
		else if ( Missions.misiones_actualizadas == true ){
			this.updateMissionsValues ( );
			Missions.misiones_actualizadas = false;
		}
	}

	/// <summary>
	/// Coroutine that calls the callback after the given number of seconds.
	/// </summary>
	public virtual IEnumerator delayFunction ( float time, Action callback ){
		yield return new WaitForSeconds ( time );
		callback.Invoke();
	}

	public virtual void  startAnimAlphaMission ( float size ){
		this.alpha = size;
	}
	
	/// <summary>
	/// Clears the completed mission from its slot, refreshes the rank, shows a level-up reward when
	/// gold was awarded, and refills or blanks that slot's widgets before the fade-in starts.
	/// </summary>
	public virtual void  changeMission ( ){
		int index = Missions.cleanMissionCompleted ( );
		this.updateRank ( );
		if ( Missions.gold_award > 0 ){
			MyUnitySingleton.playLevelUp();
			DefaultGUI.gb_rewards_menu.showBalones ( Missions.gold_award, "level_up", "" );
		}
		if ( Missions.misiones_actuales[index] != null ){
			this.lab_desc[index].text = LocaleManager.getLiteral(Missions.misiones_actuales[index].description);
			string prog = "";
			if ( Missions.misiones_actuales[index].quota > 1 )
				prog = LocaleManager.getLiteral("faltan: ") + (Missions.misiones_actuales[index].quota - Missions.misiones_actuales[index].val);
			this.lab_progress[index].text = prog;
			string clms = "";
			for ( int i = 0; i < Missions.misiones_actuales[index].stars; i++ )
				clms = clms + "*";
			this.lab_limit[index].text = clms;
			this.icon[index] = new GUIObject ( Missions.misiones_actuales[index].image, TextAnchor.UpperLeft, icon[index].rect.x/DefaultGUI.xp, icon[index].rect.y/DefaultGUI.yp, null );
		}
		else{
			this.lab_desc[index].text = "";
			this.lab_progress[index].text = "";
			this.lab_limit[index].text = "";
		}
		this.hiding = false;
		this.showing = true;
	}
	
	/// <summary>
	/// Refreshes the rank text in the user bar, the level title and count, and restarts the
	/// progress bar count-up.
	/// </summary>
	public virtual void  updateRank ( ){
		DefaultGUI.userBarRank.text = LocaleManager.getLiteral(Missions.actual_rank.name);
		this.level_title.text = LocaleManager.getLiteral("Level") + " " + Missions.actual_rank.id + ": " + LocaleManager.getLiteral(Missions.actual_rank.name);
		this.level_progress.text = Missions.actual_stars + "/" + Missions.actual_rank.stars;
		int rank_level_stars_counter = (100*Missions.actual_stars) / (Missions.actual_rank.stars);
		stars.updateStars ( rank_level_stars_counter );
	}
	
	/// <summary>
	/// Rewrites only the "remaining" labels; missions with a quota of 1 show nothing.
	/// </summary>
	public virtual void  updateMissionsValues ( ){
		Missions.Mission mis = null;
		for ( int q = 0; q < 3; q++ ){
			mis = Missions.misiones_actuales[q];
			if ( mis == null ){
				continue;
			}
			string prog = "";
			if ( mis.quota > 1 )
				prog = LocaleManager.getLiteral("faltan: ") + (mis.quota - mis.val);
			this.lab_progress[q].text = prog;
		}
	}
}

/// <summary>
/// Opens a gap under one row of a list by pushing every later row down, optionally stretching a
/// background stripe row to fill the gap.
/// </summary>
[Serializable]
public class RowFeeder {
	public int element;
	public int new_element;
	public UnityScript.Lang.Array minx;
	public UnityScript.Lang.Array lists;
	public float actualx;
	public float maxx;
	public bool growing;
	public bool decreasing = false;
	public float speed;
	public int pijama;
	public float base_height;
	
	public RowFeeder ( ){
		element = -1;
		new_element = -1;
		this.minx = new UnityScript.Lang.Array();
		this.lists = new UnityScript.Lang.Array();
		this.maxx = 100 * DefaultGUI.yp;
		this.speed = 400;
		pijama = -1;
	}
	
	public virtual void  AddList ( DefaultGUI.GUIObject[] l1 ){
		this.AddList ( l1, false );
	}

	/// <summary>
	/// minx is rebuilt from this list only, holding the y of each non-null entry. grow and decrease
	/// read it by row index for every list, so all lists are expected to share row positions. The
	/// pijama list's first entry sets base_height.
	/// </summary>
	public virtual void  AddList ( DefaultGUI.GUIObject[] l1, bool is_pijama ){
		this.lists.Add(l1);
		this.minx = new UnityScript.Lang.Array ( );
		float v = 0;
		for ( int i = 0; i < l1.Length; i++ ){
			if ( l1[i] != null ){
				v = l1[i].rect.y;
				this.minx.Add ( v );
			}
		}
		if ( is_pijama ){
			pijama = this.lists.Count - 1;
			v = l1[0].rect.height;
			base_height = v;
		}
	}

	public virtual void  update (  ){
		if ( this.growing == true ){
			this.grow (  );
		} else if ( this.decreasing == true ){
			this.decrease (  );
		}
	}

	/// <summary>
	/// If a gap is already open, it first closes and then opens at el; picking the same row only
	/// closes it.
	/// </summary>
	public virtual void  startGrowing ( int el ){
		if ( this.actualx > 0 ){
			this.decreasing = true;
			this.new_element = el;
		}
		else{
			this.growing = true;
			this.element = el;
		}
	}

	/// <summary>
	/// Opens at speed px/s up to maxx (100 virtual units), so 400 px/s at yp 1 takes 0.25 s. Rows
	/// after element move down by the gap and the stripe row stretches by it.
	/// </summary>
	private void  grow (  ){
		if ( this.actualx < this.maxx ){
			this.actualx += this.speed * Time.deltaTime;
		} else {
			this.actualx = this.maxx;
			this.growing = false;
		}
		IEnumerator me1 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.lists);
		while (me1.MoveNext()){
			DefaultGUI.GUIObject[] list = (DefaultGUI.GUIObject[]) me1.Current;
			if ( list == null ){
				continue;
			}
			for ( int i = this.element+1; i < list.Length; i++ ){
				float vfy = (float) this.minx[i];
				list[i].rect.y = vfy + this.actualx;
			}
			UnityScript.Lang.UnityRuntimeServices.Update(me1, list);
		}
		if ( this.pijama >= 0 )
			(lists[this.pijama] as DefaultGUI.GUIObject[])[this.element].rect.height = this.actualx + base_height;
	}
	
	/// <summary>
	/// Closes twice as fast as it opens. Once fully closed, it starts opening a queued different
	/// row and clears the queue.
	/// </summary>
	private void  decrease (  ){
		if ( this.actualx > 0 ){
			this.actualx -= (this.speed*2) * Time.deltaTime;
		} else {
			this.actualx = 0;
			this.decreasing = false;
		}
		IEnumerator me2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.lists);
		while (me2.MoveNext()){
			DefaultGUI.GUIObject[] list = (DefaultGUI.GUIObject[]) me2.Current;
			if ( list == null ){
				continue;
			}
			for ( int i = this.element+1; i < list.Length; i++ ){
				float vfy = (float) this.minx[i];
				list[i].rect.y = vfy + this.actualx;
			}
			UnityScript.Lang.UnityRuntimeServices.Update(me2, list);
		}
		if ( this.pijama >= 0 )
			(lists[this.pijama] as DefaultGUI.GUIObject[])[this.element].rect.height = base_height + this.actualx;
		if ( decreasing == false && this.new_element != -1 ){
			if ( this.element != this.new_element )
				this.startGrowing(this.new_element);
			this.new_element = -1;
		}
	}
}

/// <summary>
/// Reward banner that slides down from behind the header, stays 5 s, then slides back up.
/// </summary>
[Serializable]
public class GUIPremioBalones {
	private GUIObject sombramenu;
	private GUIObject cajamenu;
	private GUIObject button_accept;

	private GUILabel text;
	private GUILabel text_gb;
	private GUIObject gbicon;
	
	public bool show = false;
	private float showTime;
	private bool hidding = false;
	
	private int award = 0;
	
	public GUIPremioBalones ( ){
		this.cajamenu = new GUIObject ( "newGUI/taula_stats", TextAnchor.UpperRight, 10, -160, null );
		this.sombramenu = new GUIObject ( "newGUI/sombramenu", TextAnchor.UpperLeft, this.cajamenu.rect.x/DefaultGUI.xp+2, DefaultGUI.headerBar1.rect.yMax/DefaultGUI.yp, null );
		this.sombramenu.rect.width = this.cajamenu.rect.width - 4*DefaultGUI.xp;
		this.text = new GUILabel ( TextAnchor.UpperLeft, "ola ke ase", "leftlabelblack", this.cajamenu.rect.xMin/DefaultGUI.xp+20, this.sombramenu.rect.yMax/DefaultGUI.yp-5, this.cajamenu.rect.width/DefaultGUI.xp-40, 50 );
		this.gbicon = new GUIObject ( "newGUI/golden_ball2", TextAnchor.UpperLeft, this.cajamenu.rect.xMin/DefaultGUI.xp+20, this.cajamenu.rect.yMax/DefaultGUI.yp-55, null );
		this.text_gb = new GUILabel ( TextAnchor.UpperLeft, "+3,000", "leftlabelblack", this.gbicon.rect.xMax/DefaultGUI.xp+10, this.gbicon.rect.yMin/DefaultGUI.yp, 100, this.gbicon.rect.height/DefaultGUI.yp );
		this.button_accept = new GUIObject ( LocaleManager.getLiteral("Accept"), TextAnchor.UpperLeft, this.cajamenu.rect.xMax/DefaultGUI.xp-175, this.cajamenu.rect.yMax/DefaultGUI.yp-55, DefaultGUI.default_skin.GetStyle("buttongolden") );
	}
	
	/// <summary>
	/// Reports the reward for tracking and records the old balance as the displayed value before
	/// adding the balls, so the user bar counts up to the new total.
	/// </summary>
	public virtual void  showBalones ( int balones, string lab, string extra ) {
		mobileIntegration.trackCoinsRewardEvent ( lab + extra, balones );

		this.award = balones;
		this.text_gb.text = "+" + DefaultGUI.formatNumber ( "" + balones );
		this.text.text = LocaleManager.getLiteral(lab);
		this.show = true;
		this.showTime = Time.time;
		this.hidding = false;
		DefaultGUI.golden_balls_award_current = GlobalData.golden_balls;
		GlobalData.addGoldenBalls ( balones );
		DefaultGUI.golden_balls_award_rest = DefaultGUI.golden_balls_award_rest + this.award;
		MyUnitySingleton.playMoneyAward ( );
	}
	
	/// <summary>
	/// It slides 150 units over 0.6 s while the shadow fades. After 5 s visible it switches to
	/// hiding, and it turns itself off once the slide out ends.
	/// </summary>
	public virtual void  draw ( ){
		if ( ! this.show )
			return;

		//interpolacion
		float delta_time_end = 0.6f;
		float time_interp = Time.time - this.showTime;
		if ( time_interp <= delta_time_end )
			time_interp = time_interp;
		else
			time_interp = delta_time_end;
		time_interp = time_interp / delta_time_end;
		
		float distY = 0;
		if ( hidding ){
			distY = -time_interp * 150 * DefaultGUI.yp;
			sombramenu.alpha = 1 - time_interp;
		}
		else{
			distY = -(1 - time_interp) * 150 * DefaultGUI.yp;
			sombramenu.alpha = time_interp;
		}
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, distY, 0), Quaternion.identity, Vector3.one);

		this.cajamenu.draw();
		this.text.draw();
		this.gbicon.draw();
		this.text_gb.draw();

		GUI.matrix = Matrix4x4.identity;
		this.sombramenu.drawFill();
		
		if ( hidding && time_interp >= 1 ){
			this.show = false;
		}

		if ( ! hidding ){
			float time = Time.time - this.showTime;
			if ( time > 5 ){
				this.showTime = Time.time;
				this.hidding = true;
			}
		}
	}
}

/// <summary>
/// Shared tutorial flags: is_tutorial_top gates buttons, draw_flecha and flecha_autonoma control
/// the arrow, and flecha_x and flecha_y hold the arrow offset or point.
/// </summary>
[Serializable]
public class TutorialState {
	public bool is_tutorial_top = false;
	public bool draw_flecha = false;
	public bool flecha_autonoma = false;
	public float flecha_x;
	public float flecha_y;
}

/// <summary>
/// Line-up card for one player: photo, a role-coloured plate, number, a rating bar coloured by
/// value, sanction and injury icons, and small animations.
/// </summary>
[Serializable]
public class GUIPlayer {

    private float faceShrink = 20;

	public Player player;
	public DefaultGUI.GUIObject photo;
	public DefaultGUI.GUIObject back;
	public DefaultGUI.GUIObject back_average;
    public Rect dorsal_rect;
    public string dorsal = "1";
    public DefaultGUI.GUIObject average;
	public DefaultGUI.GUIObject sanction;
	public DefaultGUI.GUIObject lesion;
	public DefaultGUI.GUIObject light;
	public Color average_color;
	public int animation = 0;
	public float animation_time = 0;
	public float animation_limit = 0;
	public float animation_current = 0;
	public float animation_base_width;

	
	/// <summary>
	/// Calls Average on the player first, since the bar width and colour depend on player.average.
	/// Stamina seeds the running animation.
	/// </summary>
	public GUIPlayer ( Player pl, float x, float y, Texture2D tex ){
        player = pl;
		player.Average();
		photo = new GUIObject ( "newGUI/boto_powerup_equipo_on", TextAnchor.UpperLeft, x, y, null );
		photo.setTexture1 ( tex );
		back = new GUIObject ( "newGUI/pastilla_jugador_alineacion", TextAnchor.UpperLeft, photo.rect.x/DefaultGUI.xp + faceShrink, photo.rect.y/DefaultGUI.yp + 88, null );
		back_average = new GUIObject ( "newGUI/avg_back", TextAnchor.UpperLeft, photo.rect.x/DefaultGUI.xp + faceShrink + 52, photo.rect.y/DefaultGUI.yp + 64, null );
        dorsal_rect = new Rect(back.rect.xMin, back.rect.yMin, 22 * DefaultGUI.xp, 22 * DefaultGUI.yp);
		dorsal = player.dorsal + "";
		average = new GUIObject ( "newGUI/fondo_energia", TextAnchor.UpperLeft, back.rect.xMin/DefaultGUI.xp+23, back.rect.yMin/DefaultGUI.yp+1, null );
		animation_base_width = average.rect.width;
		// The bar width scales with the rating: 75 gives 75/99 of the base width. Its height is
		// doubled.
		average.rect.width = average.rect.width * player.average / 99;
		average.rect.height = average.rect.height * 2;
		average_color = getColorBarra ( player.average );

		animation_current = player.stamina;

		string t = "icon_tarjetas01";
		if ( player.sanction > 0 )
			t = "icon_tarjetas02";
		sanction = new GUIObject ( "newGUI/" + t, TextAnchor.UpperLeft, photo.rect.xMax/DefaultGUI.xp - 55, photo.rect.yMin/DefaultGUI.yp + 25, null );
		lesion = new GUIObject ( "newGUI/icon_lesion", TextAnchor.UpperLeft, photo.rect.xMin/DefaultGUI.xp, photo.rect.yMin/DefaultGUI.yp + 25, null );
		if ( player.injured < 1 )
			lesion.alpha = 0;
		// The card icon shows for a sanction or for three or more yellow cards; its texture
		// depends only on the sanction.
		if ( player.sanction < 1 && player.yellow_cards < 3 )
			sanction.alpha = 0;
		light = new GUIObject ( "newGUI/luz_alineacion01", TextAnchor.UpperLeft, x-50, y-68, null );
		setPastilla ( this.getPastillaPosition ( ) );
	}

	/// <summary>
	/// Starts the running animation (mode 1) toward limit, capped at 99.
	/// </summary>
	public virtual void  startAnimation ( float limit ){
		animation = 1;
		if ( ! (limit <= 99) )
		   limit = 99;
		animation_limit = limit;
		animation_time = Time.time;
	}

	public virtual void  startAnimationType ( int type ){
		animation = type;
		animation_time = Time.time;
	}

	public virtual Color getColorBarra ( float valor ){
		
		float rmin = 33;
		float rmax = 99;
		float rmed = (rmax + rmin)/2;
		
		float red=0, green=0, blue=0;
		
		//red
		if ( ! (valor >= rmed) )
			red = 255;
		else if ( ! (valor < rmax) )
			red = 0;
		else
			red = -255f/(rmax-rmed) * (valor - rmed) + 255f;
		
		red = red / 255.0f;
		
		//green
		if ( ! (valor < rmed) )
			green = 255;
		else if ( ! (valor > rmin) )
			green = 0;
		else
			green = 255f/(rmed-rmin) * (valor - rmin) + 0;
		
		green = green / 255.0f;
		
		//blue
		blue = 0.0f;
		
		return new Color(red, green, blue);
	}

	public virtual void  setPastilla ( Texture tex ){
		back.setTexture1 ( tex );
	}

	public virtual void  setPastilla (  ){
		back.setTexture1 ( this.getPastillaPosition() );
	}

	public virtual Texture getPastilla (  ){
		return back.tx;
	}
	
	/// <summary>
	/// Modes: 1 grows the bar 1 unit per second up to the limit, then switches to 2, a 0.5 s pulse.
	/// 3 fades the card icon over 1 s, 4 fades the injury icon over 1 s, and 5 waits 0.5 s. Every
	/// mode ends at 0.
	/// </summary>
	public virtual void  updateAnim ( ){
		//running animation
		if ( animation == 1 ){
			animation_current = animation_current + (Time.time - animation_time)*1f;
			animation_time = Time.time;
			if ( ! (animation_current <= animation_limit) ){
				animation = 2;
				animation_current = animation_limit;
			}
			
			average.rect.width = animation_base_width * animation_current/99;
			average_color = getColorBarra ( animation_current );

		}
		if ( animation == 2 ){
			if ( ! (Time.time - animation_time <= 0.5f) ){
				animation = 0;
			}
		}
		else if ( animation == 3 ){
			sanction.alpha = 1 - (Time.time - animation_time);
			if ( ! (sanction.alpha > 0) ){
				sanction.alpha = 0;
				animation = 0;
			}
		}
		else if ( animation == 4 ){
			lesion.alpha = 1 - (Time.time - animation_time);
			if ( ! (lesion.alpha > 0) ){
				lesion.alpha = 0;
				animation = 0;
			}
		}
		else if ( animation == 5 ){
			if ( ! (Time.time - animation_time <= 0.5f) ){
				animation = 0;
			}
		}
	}
	
	public virtual void  draw ( ){
		updateAnim ( );
		photo.drawShrink(faceShrink);
		back.draw ( );
		GUI.color = average_color;
		// Pulse margin -10*sin(t*2π): the bar grows by up to 10 units at 0.25 s and is back to
		// normal at 0.5 s.
		if ( animation == 2 )
			average.drawShrink(-10 * Mathf.Sin((Time.time-animation_time) * Mathf.PI/0.5f));
		else
			average.drawFill ( );
		GUI.color = Color.white;
		sanction.drawShrink(15);
		lesion.drawShrink (15);
		back_average.draw ( );
        GUI.Label(this.dorsal_rect, this.dorsal, "dinamiccenteredwhite");
        GUI.Label(back_average.rect, "" + player.average, "dinamiccenteredblack");
	}

	/// <summary>
	/// Draws a pulsing light behind the card (margin 65 ± 10) and then the card.
	/// </summary>
	public virtual void  drawLight ( ){
		light.drawShrink(65 - 10 * Mathf.Sin(Time.time*10));
		draw ( );
	}

	public virtual bool  button ( ){
		updateAnim ( );
		bool pressed = photo.buttonShrink(faceShrink);
		back.draw ( );
		GUI.color = average_color;
		if ( animation == 2 )
			average.drawFillShrink(-10 * Mathf.Sin((Time.time-animation_time) * Mathf.PI/0.5f));
		else
			average.drawFill ( );
		GUI.color = Color.white;
		sanction.drawShrink(15);
		lesion.drawShrink (15);
		back_average.draw ( );
        GUI.Label(this.dorsal_rect, this.dorsal, "dinamiccenteredwhite");
        GUI.Label(back_average.rect, "" + player.average, "dinamiccenteredblack");
		return pressed;
	}
	
	/// <summary>
	/// Temporarily scales the GUI by 2 and shifts it using the photo position, the current scroll
	/// and initscrollposition, runs button, then restores the matrix.
	/// </summary>
	public virtual bool  buttonShrinkScroll ( Vector2 scroll ){
		Matrix4x4 g = GUI.matrix;
		int k = 2;
		float ky = Screen.height/k + photo.rect.y;
		float kx = Screen.width/k + (DefaultGUI.initscrollposition - (scroll.x - photo.rect.x));
		GUI.matrix = Matrix4x4.TRS(new Vector3(-kx, -ky, 0), Quaternion.identity, new Vector3(k, k, k));
		bool ret = button ( );
		GUI.matrix = g;
		return ret;
	}

	/// <summary>
	/// Like drawLight with a smaller pulse (50 ± 5), but returns the photo's press.
	/// </summary>
	public virtual bool  buttonLight ( ){
		light.drawShrink(50 - 5 * Mathf.Sin(Time.time*10));
		return button ( );
	}
	
	/// <summary>
	/// Swaps in another player and rebuilds the bar and icons for them; the plate is set from the
	/// argument and then replaced by the role plate.
	/// </summary>
	public virtual void  changePlayer ( Player pl, Texture2D tex, Texture2D pastilla ){
		player = pl;
		photo.setTexture1 ( tex );
		dorsal = player.dorsal + "";
		setPastilla ( pastilla );
		average = new GUIObject ( "newGUI/fondo_energia", TextAnchor.UpperLeft, back.rect.xMin/DefaultGUI.xp+23, back.rect.yMin/DefaultGUI.yp+1, null );
		animation_base_width = average.rect.width;
		average.rect.width = average.rect.width * player.average / 99;
		average.rect.height = average.rect.height * 2;
		average_color = getColorBarra ( player.average );

		string t = "icon_tarjetas01";
		if ( player.sanction > 0 )
			t = "icon_tarjetas02";
		sanction = new GUIObject ( "newGUI/" + t, TextAnchor.UpperLeft, photo.rect.xMax/DefaultGUI.xp - 60, photo.rect.yMin/DefaultGUI.yp + 28, null );
		lesion = new GUIObject ( "newGUI/icon_lesion", TextAnchor.UpperLeft, photo.rect.xMax/DefaultGUI.xp - 60, photo.rect.yMin/DefaultGUI.yp + 50, null );
		if ( player.injured < 1 )
			lesion.alpha = 0;
		if ( player.sanction < 1 && player.yellow_cards < 3 )
			sanction.alpha = 0;
		setPastilla ( this.getPastillaPosition ( ) );
	}

	/// <summary>
	/// Role plate for players who can play; players who cannot play, or have an unknown role, get
	/// the sanctioned plate.
	/// </summary>
	private Texture2D getPastillaPosition (  ){
		Texture2D tt = null;
		if ( player.canPlay ( ) ) {
			if ( player.rol.Equals("G") )
				tt = (Texture2D)Resources.Load("newGUI/pastilla_alineacion_portero");
			else if ( player.rol.Equals("D") )
				tt = (Texture2D)Resources.Load("newGUI/pastilla_alineacion_defensa");
			else if ( player.rol.Equals("M") )
				tt = (Texture2D)Resources.Load("newGUI/pastilla_alineacion_migcampista");
			else if ( player.rol.Equals("F") )
				tt = (Texture2D)Resources.Load("newGUI/pastilla_alineacion_davanter");
			else
				tt = (Texture2D) Resources.Load ( "newGUI/pastilla_alineacion_sancionat" );
		}
		else
			tt = (Texture2D) Resources.Load ( "newGUI/pastilla_alineacion_sancionat" );
		return tt;
	}
}

/// <summary>
/// Purchase popup for either a golden-ball price ("coins") or a store product, with cancel and
/// purchase buttons.
/// </summary>
[Serializable]
public class GUIPopupIAP {
	public GUIObject bg;
	public GUILabel title;
	public GUILabel desctiption;
	public GUIObject icon;
	public GUIObject button_cancel;
	public GUIObject button_ok;
	public float quant;
	public string quant_iap = "0€";
	public string type = "coins";
	public string title_label;
	public GUIGoldCost cost;
	public DefaultGUI parent;
	public bool visible = false;

	public InAppProduct product;

	/// <summary>
	/// Only the "coins" type parses p as the price; other types keep the default quant_iap text.
	/// </summary>
	public GUIPopupIAP ( DefaultGUI par, string t, string d, string p, string ty, string i ){
		parent = par;
		title_label = t;
		type = ty;
		if ( type == "coins" )
			quant = UnityScript.Lang.UnityBuiltins.parseInt ( p );
		createGUI ( t, d, i );
	}

	public GUIPopupIAP ( DefaultGUI par, InAppProduct prod ){
		parent = par;
		product = prod;
		quant_iap = prod.price;
		type = prod.name_id;
		title_label = prod.name_literal;
		createGUI ( LocaleManager.getLiteral(prod.name_literal), LocaleManager.getLiteral(prod.desc_literal), prod.icon );
	}

	private void  createGUI ( string t, string d, string i ){
		bg = new GUIObject ( "newGUI/menu_jugador_seleccio", TextAnchor.MiddleCenter, 0, 0, null );
		title = new GUILabel ( TextAnchor.UpperLeft, t, "leftlabelwhite", this.bg.rect.xMin/DefaultGUI.xp + 14, this.bg.rect.yMin/DefaultGUI.xp + 12, 333, 34 );
		string valueCost = "0";
		if ( type == "coins" )
			valueCost = Mathf.Floor(quant) + "";
		else
			valueCost = quant_iap;
		cost = new DefaultGUI.GUIGoldCost ( valueCost, TextAnchor.UpperLeft, this.bg.rect.xMin/DefaultGUI.xp + 145, this.bg.rect.yMin/DefaultGUI.xp + 240, type != "coins" );
		desctiption = new GUILabel ( TextAnchor.UpperLeft, d, "leftlabelblack", this.bg.rect.xMin/DefaultGUI.xp + 150, this.bg.rect.yMin/DefaultGUI.xp + 10, 190, 250 );
		icon = new GUIObject ( i, TextAnchor.UpperLeft, this.bg.rect.xMin/DefaultGUI.xp + 15, this.bg.rect.yMin/DefaultGUI.yp + 65, null );
		button_cancel = new GUIObject ( LocaleManager.getLiteral("cancel"), TextAnchor.UpperLeft, this.bg.rect.xMin/DefaultGUI.xp + 15, this.bg.rect.yMax/DefaultGUI.yp - 77, DefaultGUI.default_skin.GetStyle("buttontactic") );
		button_ok = new GUIObject ( LocaleManager.getLiteral("purchase"), TextAnchor.UpperLeft, this.bg.rect.xMin/DefaultGUI.xp + 185, this.bg.rect.yMax/DefaultGUI.yp - 77, DefaultGUI.default_skin.GetStyle("buttontactic") );
		visible = false;
	}
	
	/// <summary>
	/// Returns true on the pass in which a purchase went ahead. It returns false when the player is
	/// sent to the store for lack of balls, when nothing was pressed, or when the popup is hidden.
	/// </summary>
	public virtual bool  draw ( ){
		if ( this.visible ){
			Color oldcolor = GUI.color;
			GUI.color = Color.black;
			float a = 0.7f;
			Color newColor = GUI.color;
			float newColorAlpha;
			newColor.a = newColorAlpha = a;
			GUI.color = newColor;
			GUI.DrawTexture ( DefaultGUI.fullWindowRect, DefaultGUI.textoverlay, ScaleMode.StretchToFill);
			GUI.color = oldcolor;
			this.bg.draw ( );
			this.icon.draw ( );
			this.title.draw ( );
			this.desctiption.draw ( );
			this.cost.draw ( );
			if ( this.button_cancel.button() )
				this.visible = false;
			if ( this.button_ok.button() ){
				this.visible = false;
				if ( type == "coins" ){
					// The amount checked and spent is DefaultGUI.cant_popGoldenBalls, set by
					// popupBalonesRich, not this popup's quant.
					if ( GlobalData.golden_balls >= DefaultGUI.cant_popGoldenBalls ){
						DefaultGUI.substractGoldenBalls ( DefaultGUI.cant_popGoldenBalls, this.title_label );
						this.parent.balonesCallback ( );
					}
					else{
						Store.selected_type = 0;
						Store.prev_scene = Application.loadedLevelName;
						GlobalData.closeGame = true;
						DefaultGUI.jumpScene ( "store", true);
						return false;
					}
				}
				else if ( this.product != null ){
					InAppPayments.requestPurchase ( this.product.name_id );
				}
				return true;
			}
		}
		return false;
	}
}

/// <summary>
/// Two offers side by side: raise the game limit, or refill games, with a live countdown to the
/// next free game.
/// </summary>
[Serializable]
public class GUIPopupBuyMatches {
	public GUIObject buy_bg1;
	public GUILabel buy_title1;
	public GUIGoldCost buy_cost1;
	public GUILabel buy_desctiption1;
	public GUIObject buy_icon1;
	public GUIObject buy_button_ok1;

	public GUIObject buy_bg2;
	public GUILabel buy_title2;
	public GUIGoldCost buy_cost2;
	public GUILabel buy_desctiption2;
	public GUILabel buy_time2;
	public GUILabel buy_games2;
	public GUIObject buy_icon2;
	public GUIObject buy_button_ok2;

	public InAppProduct iapIncrease;
	public InAppProduct iapRefill;

	private GUIObject close_card_view;
	
	public bool visible;
	
	private int games_left_limit;
	private int games_left_num;
	private DateTime last_time;

	/// <summary>
	/// Reads the saved limit, defaulting to the global one, and the current games left; createGUI
	/// must be called before draw.
	/// </summary>
	public GUIPopupBuyMatches ( DateTime lt ){
		this.games_left_limit = GlobalData.default_games_left_limit;
		this.iapIncrease = InAppPayments.getProductByNameID(InAppPayments.increase_limit);
		this.iapRefill = InAppPayments.getProductByNameID(InAppPayments.refill_games);
		this.visible = false;
		this.last_time = lt;
		games_left_limit = PlayerPrefs.GetInt("GamesLeftLimit", GlobalData.default_games_left_limit);
		games_left_num = GlobalData.getCurrentGamesLeft ( );
	}

	public virtual void  createGUI ( ){
	
		buy_bg1 = new GUIObject ( "newGUI/menu_jugador_seleccio", TextAnchor.MiddleCenter, -220, 0, null );
		buy_title1 = new GUILabel ( TextAnchor.UpperLeft, LocaleManager.getLiteral(iapIncrease.name_literal), "leftlabelwhite", this.buy_bg1.rect.xMin/DefaultGUI.xp + 14, this.buy_bg1.rect.yMin/DefaultGUI.xp + 12, 333, 34 );
		buy_cost1 = new DefaultGUI.GUIGoldCost ( this.iapIncrease.price, TextAnchor.UpperLeft, this.buy_bg1.rect.xMin/DefaultGUI.xp + 115, this.buy_bg1.rect.yMin/DefaultGUI.xp + 250, true );
		buy_desctiption1 = new GUILabel ( TextAnchor.UpperLeft, LocaleManager.getLiteral(iapIncrease.desc_literal), "leftlabelblack", this.buy_bg1.rect.xMin/DefaultGUI.xp + 150, this.buy_bg1.rect.yMin/DefaultGUI.xp + 10, 190, 250 );
		buy_icon1 = new GUIObject ( iapIncrease.icon, TextAnchor.UpperLeft, this.buy_bg1.rect.xMin/DefaultGUI.xp + 15, this.buy_bg1.rect.yMin/DefaultGUI.yp + 85, null );
		buy_button_ok1 = new GUIObject ( LocaleManager.getLiteral("purchase"), TextAnchor.UpperLeft, this.buy_bg1.rect.xMin/DefaultGUI.xp + 100, this.buy_bg1.rect.yMax/DefaultGUI.yp - 77, DefaultGUI.default_skin.GetStyle("buttontactic") );
	
		//games x dinero
		buy_bg2 = new GUIObject ( "newGUI/menu_jugador_seleccio", TextAnchor.MiddleCenter, 220, 0, null );
		buy_title2 = new GUILabel ( TextAnchor.UpperLeft, LocaleManager.getLiteral(iapRefill.name_literal), "leftlabelwhite", this.buy_bg2.rect.xMin/DefaultGUI.xp + 14, this.buy_bg2.rect.yMin/DefaultGUI.xp + 12, 333, 34 );
		buy_cost2 = new DefaultGUI.GUIGoldCost ( this.iapRefill.price, TextAnchor.UpperLeft, this.buy_bg2.rect.xMin/DefaultGUI.xp + 115, this.buy_bg2.rect.yMin/DefaultGUI.xp + 250, true );
		buy_desctiption2 = new GUILabel ( TextAnchor.UpperLeft, LocaleManager.getLiteral(iapRefill.desc_literal), "leftlabelblack", this.buy_bg2.rect.xMin/DefaultGUI.xp + 150, this.buy_bg2.rect.yMin/DefaultGUI.xp + 10, 190, 250 );
		buy_games2 = new GUILabel ( TextAnchor.UpperLeft, games_left_num + " " + LocaleManager.getLiteral("Games left"), "leftlabelblack", this.buy_bg2.rect.xMin/DefaultGUI.xp + 150, this.buy_bg2.rect.yMin/DefaultGUI.xp + 170, 190, 50 );
		buy_time2 = new GUILabel ( TextAnchor.UpperLeft, LocaleManager.getLiteral("Full"), "leftlabelblack", this.buy_bg2.rect.xMin/DefaultGUI.xp + 150, this.buy_bg2.rect.yMin/DefaultGUI.xp + 200, 190, 50 );
		buy_icon2 = new GUIObject ( iapRefill.icon, TextAnchor.UpperLeft, this.buy_bg2.rect.xMin/DefaultGUI.xp + 15, this.buy_bg2.rect.yMin/DefaultGUI.yp + 85, null );
		buy_button_ok2 = new GUIObject ( LocaleManager.getLiteral("purchase"), TextAnchor.UpperLeft, this.buy_bg2.rect.xMin/DefaultGUI.xp + 100, this.buy_bg2.rect.yMax/DefaultGUI.yp - 77, DefaultGUI.default_skin.GetStyle("buttontactic") );
	
		close_card_view = new GUIObject ( "newGUI/boton_borrar", TextAnchor.UpperRight, 10, 40, null );
	}

	public virtual bool  draw ( ){
		if ( !this.visible ){
			return false;
		}
			
		DefaultGUI.fillFondoNegro ( );
		
		if ( this.close_card_view.buttonShrink(10) )
			this.visible = false;
		
		// The raise-limit offer is disabled once the saved limit is above the default.
		if ( GlobalData.default_games_left_limit < this.games_left_limit )
			UnityEngine.GUI.enabled = false;
		this.buy_bg1.draw ( );
		this.buy_title1.draw ( );
		this.buy_cost1.draw ( );
		this.buy_desctiption1.draw ( );
		this.buy_icon1.draw ( );

		if ( this.buy_button_ok1.button() ){
			if ( iapIncrease != null )
				InAppPayments.requestPurchase ( iapIncrease.name_id );
			return true;
		}
		UnityEngine.GUI.enabled = true;
		
		// The refill offer is disabled when games are full; otherwise the countdown advances.
		if ( this.games_left_num >= this.games_left_limit )
			UnityEngine.GUI.enabled = false;
		else
			this.updateTime ( );
		this.buy_bg2.draw ( );
		this.buy_title2.draw ( );
		this.buy_cost2.draw ( );
		this.buy_desctiption2.draw ( );
		this.buy_time2.draw ( );
		this.buy_games2.draw ( );
		this.buy_icon2.draw ( );
		
		if ( this.buy_button_ok2.button() ){
			if ( iapRefill != null )
				InAppPayments.requestPurchase ( iapRefill.name_id );
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Counts down 1800 s from last_time. At zero it adds a game and restarts the timer. The
	/// display shows floor(seg/60) and the remainder, each padded to two digits, so 125 s left
	/// shows "02:05".
	/// </summary>
	private void  updateTime (  ){
		double seg = System.DateTime.Now.Subtract(this.last_time).TotalSeconds;
		seg = 1800 - seg;
		if ( !(seg > 0) ){
			seg = 1800;
			this.last_time = System.DateTime.Now;
			this.games_left_num ++;
			this.buy_games2.text = this.games_left_num + " " + LocaleManager.getLiteral("Games left") ;
		}
		int h = (int)Mathf.Floor((float)(seg/60));
		seg = seg - h*60;
		int m = (int)Mathf.Floor((float)(seg));
		if ( this.games_left_num >= this.games_left_limit )
			this.buy_time2.text = LocaleManager.getLiteral("Full");
		else
			this.buy_time2.text = ((h>=10)? "" : "0") + h + ":" + ((m>=10)? "" : "0") + m;
	}
}
}

/*
 * In-match tutorial overlay that shows a guide bar, a portrait and a series of hint texts only
 * while GlobalData.state is Tutorial; in any other state it deactivates itself. The overlay fades
 * with iTween tweens whose oncomplete always calls completeAnim, and completeAnim reads the bar's
 * alpha to choose the next step. If the bar is shown it schedules a fade-out after 4 seconds; if
 * hidden it advances current_tutorial and fades in the next text after that entry's pause time.
 * The chain ends once current_tutorial reaches the number of texts, and the skip button returns to
 * the main menu at any time.
 */
using UnityEngine;

[System.Serializable]
public class TutorialInGame : DefaultGUI 
{
	public GUIObject tutorial;
	public GUIObject tutorial_rik;
	public GUILabel tutorial_text;
	public GUIObject bot_skip;

	/// <summary>
	/// Static, so the index keeps its value across scene loads. It indexes tutorial_texts,
	/// pause_times and the enabled player arrays.
	/// </summary>
	public static int current_tutorial = 0;
	public static string[] tutorial_texts = {	"Welcome to Striker Soccer 2!\nI'm Richard, I will guide you through your first steps in the game.",
		"Use the joystick on the screen to move your player.",
		"Tap the button 'Pass' to pass the ball. It will automatically select the best aligned player.",
		"Use the button 'Shoot' to shoot the ball. The bar on the right side indicates the force of the shoot.",
		"A very shot tap on 'shoot' will give you an instant shoot.",
		"When you don't have the ball, you have two new options, 'steal' and 'tackle'.",
		"Use 'steal' the get the ball from a near player.",
		"Use 'tackle' to win some speed to your opponent but be aware of faults.",
		"Using tackle when the ball is flying will make you jump."
	};

	/// <summary>
	/// Seconds to wait before each text fades in, indexed like tutorial_texts. Entry 0 is never
	/// read, because the first fade-in uses a fixed delay of 1.
	/// </summary>
	public static int[] pause_times = {2,2,6,6,8,8,2,6,6};

	/// <summary>
	/// Each array holds a single entry, read at index current_tutorial in Awake and copied into the
	/// tutorial config.
	/// </summary>
	public static string[] tutorial_players_enabled1 = {"0000001100"};
	public static string[] tutorial_players_enabled2 = {"0000001100"};

	public override void Awake()
	{
		
		if(GlobalData.state == GameState.Tutorial)
		{
			// A new TutorialConfig is built only in tutorial state.
			GlobalData.tutorial_config = new TutorialConfig();
			GlobalData.tutorial_config.enabled_players1 = tutorial_players_enabled1[current_tutorial];
			GlobalData.tutorial_config.enabled_players2 = tutorial_players_enabled2[current_tutorial];
		}
		
	}

	public override void CustomStart()
	{
		if(GlobalData.state == GameState.Tutorial) 
		{
			tutorial = new GUIObject("newGUI/richard_bar",TextAnchor.LowerLeft,96,15);
			tutorial.animAlpha(0);

			tutorial_rik = new GUIObject("newGUI/richard_happy",TextAnchor.LowerLeft,0,0);
			tutorial_rik.animAlpha(0);

			tutorial_text = new GUILabel(TextAnchor.LowerLeft, tutorial_texts[current_tutorial], "centeredlabelwhite", 233, 48, 658, 68);
			tutorial_text.animAlpha(0);
			tutorial_text.has_shadow = true;


			bot_skip = new GUIObject("skip", TextAnchor.UpperRight, 30, 30, default_skin.GetStyle("buttontactic"));
			
			// First fade-in: alpha goes from 0 to 1 over 2 seconds after a 1 second delay, which
			// starts the completeAnim chain.
			iTween.ValueTo(gameObject,
			               iTween.Hash(	"from",0f, 
			            				"to",1f, 
			            				"delay", 1, 
			               				"onupdate", "startAnimUpdate", 
			               				"oncomplete", "completeAnim",
			               				"time", 2, 
			               				"easetype", iTween.EaseType.easeOutCubic));
		}

		// The /public object is disabled in every state, not only in the tutorial.
		GameObject pub = GameObject.Find("/public");
		if(pub != null) pub.SetActiveRecursively(false);
		if(GlobalData.state != GameState.Tutorial) transform.gameObject.SetActiveRecursively(false);
        else
        {
            // Entering the tutorial marks it done in PlayerPrefs straight away.
            PlayerPrefs.SetInt("TutorialDone", 1);
            PlayerPrefs.Save();
        }
		has_home_button = false;
	}
	
	public override void startAnimUpdate(float size)
	{
		tutorial.animAlpha(size);
		tutorial_text.animAlpha(size);
		tutorial_rik.animAlpha(size);
	}
	
	/// <summary>
	/// Target of the tweens' onstart callback; it does nothing here.
	/// </summary>
	public override void startAnim()
	{
	}
	
	public override void completeAnim()
	{
		// An alpha of 0.5 tells which fade just ended: after a fade-in alpha is near 1, after a
		// fade-out near 0. Trace: the first fade-in ends at 1, so a fade-out follows after 4 s.
		// That ends at 0, so current_tutorial becomes 1 and text 1 fades in after pause_times[1] =
		// 2 s.
		bool shown = (tutorial.alpha >= 0.5f);
		
		if(!shown)
		{

			current_tutorial++;
			// With 9 texts, the chain stops after the fade-out of index 8 raises current_tutorial
			// to 9.
			if(current_tutorial < tutorial_texts.Length)
			{		
				
				tutorial_text.text = tutorial_texts[current_tutorial];

				iTween.ValueTo(gameObject,iTween.Hash(	"from",0f, 
				               						"to",1f, 
				            						"delay", pause_times[current_tutorial], 
				                					"onstart", "startAnim", 
				               						"onupdate", "startAnimUpdate", 
				               						"oncomplete", "completeAnim",
				               						"time", 2, 
				               						"easetype", iTween.EaseType.easeOutCubic));
			}

		}
		else
		{
			iTween.ValueTo(gameObject,iTween.Hash(	"from",1f, 
			               						"to",0f, 
			            						"delay", 4, 
			                					"onstart", "startAnim", 
			               						"onupdate", "startAnimUpdate", 
			               						"oncomplete", "completeAnim",
			               						"time", 2, 
			               						"easetype", iTween.EaseType.easeOutCubic));
		}
		
	}
	
	public override void CustomUpdate ()
	{
	}
	

	public override void CustomGUI()
	{
		// Reset every frame so the home button stays hidden.
		has_home_button = false;
		tutorial.draw();
		tutorial_rik.draw();
		tutorial_text.draw();
		if(bot_skip.button())
		{
			goBack();
		}

	}


	/// <summary>
	/// The scene change is requested before the state switches to Main.
	/// </summary>
	public override void goBack ()
	{
		jumpScene("main_menu");
		GlobalData.state = GameState.Main;
	}



}

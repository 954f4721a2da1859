/*
 * Pause overlay for penalties: CustomGUI blacks out the screen under a large "Paused" label, while
 * the cancel button or goBack restarts music, sets state Main and leaves for main_menu through an
 * interstitial.
 */
using UnityEngine;

[System.Serializable]
public class PenaltiesPause : DefaultGUI {

	public override void  CustomStart ()
	{
		has_home_button = false;
		hasFooter = true;
	}
	
	public override void  CustomGUI ()
	{
		if( jumpingScene )
			return;
		
		fillFondoNegro();
		GuiStaticFunctions.default_color = Color.white;
		GuiStaticFunctions.showLabel(0,0,Screen.width,Screen.height,70,"Paused",false, GuiStaticFunctions.style_70);
	}

	public override void  CustomPostGUI ()
	{
		if( jumpingScene )
			return;

		if(botPrevCancel.button())
		{
			MyUnitySingleton.playMusic();
			GlobalData.state = GameState.Main;
			GlobalData.goToInterstital("main_menu", string.Empty);
		}

		// Resuming clears GlobalData.pauseState and hides this object instead of changing scene.
		if(botNext.button())
		{
			GlobalData.pauseState=false;
			gameObject.SetActive(false);
		}
	}

	public override void  buttonUpdate (Rect r)
	{
		base.buttonUpdate(r);
	}

	public override void  goBack ()
	{
		MyUnitySingleton.playMusic();
		GlobalData.state = GameState.Main;
		GlobalData.goToInterstital("main_menu", string.Empty);
	}
}

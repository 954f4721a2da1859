/*
 * Tutorial layer with no home button, flagged as the top tutorial view and drawn at GUI depth 1.
 */
using UnityEngine;


[System.Serializable]
public class TutorialViewer : DefaultGUI 
{
	
	public override void CustomStart()
	{
		has_home_button = false;
		is_tutorial_top = true;
		gui_depth = 1;
	}
	
}

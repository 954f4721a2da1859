/*
 * Missions screen: sets the title, turns on the footer and mission menu, and its previous button,
 * animated in from the left, returns to the main menu with a button animation.
 */
using UnityEngine;

[System.Serializable]
public class ViewMissions : DefaultGUI 
{

	public override void CustomStart()
	{
        title = LocaleManager.getLiteral("Missions");
		has_bg = true;
		hasFooter = true;
		title_anim = true;
		mission_menu.setShow(true);
		has_competition_button = false;
	}
	
	public override void startAnimUpdate(float size)
	{
		botPrev.animAppearLeft(size);	
		botPrev.animAlpha(size);
	}

	public override void CustomUpdate ()
	{


	}

	public override void CustomGUI()
	{
		
		if(botPrev.button()) goBack();

	}
	public override void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);
		jumpScene("main_menu");
	}

}

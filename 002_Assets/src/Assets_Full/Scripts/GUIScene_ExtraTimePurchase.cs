/*
 * Once per scene, before any jump, sends players with enough golden balls for extra time back to
 * Store.prev_scene with extraTimeState set, and everyone else to match_competition_end.
 */
using UnityEngine;

/* GUI behaviour */
[System.Serializable]
public class ExtratimePurchase : DefaultGUI
{
	public override void CustomStart()
	{
		has_bg = false;
		title_anim = false;
		has_home_button = false;
		hasFooter = false;
	}


	public override void CustomGUI ()
	{	
		if(!jumpingScene)
		{
			if(GlobalData.golden_balls >= Coins.compra_minutos_partido)
			{
				GlobalData.extraTimeState = true;
				jumpScene(Store.prev_scene);

			}
			else
			{
				jumpScene("match_competition_end");
			}
		}			
	}
}

/*
 * Shows a daily-login coin reward. CustomStart reads the last connection time from PlayerPrefs. On
 * a first run it grants the welcome reward, resets the streak and schedules a notification for 24
 * hours later. Otherwise it counts whole days elapsed. At one or more days it advances or resets
 * the streak, grants that day's reward, stores the new time and sets the static visible flag. It
 * then builds one card per reward. CustomGUI draws them as an overlay until the Next button or
 * goBack clears visible.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DailyRewards : DefaultGUI {
	
	/// <summary>
	/// One entry per streak day; its length sets both the cycle length and the number of cards.
	/// </summary>
	int[] daily_coins_reward = new int[] {50,150,350,750,2000};
	int first_time_coins_reward = 250;

	[System.NonSerialized]
	public static bool visible;
	
	GUIObject[] box;
	GUILabel[] box_title;
	GUILabel[] box_footer;
	
	GUIObject confetti;
	
	int current_dia;
	
	// Use this for initialization
	public override void CustomStart () {
		gui_depth = 10;
		has_home_button = false;
		hasTitle = false;
		hasFooter = false;
		has_bg = false;

		confetti = new GUIObject(TextAnchor.UpperLeft,0,0,1024,512,true);
		
		string sld = PlayerPrefs.GetString("LastConnection",string.Empty);
		
		if (sld == string.Empty) {
			gb_rewards_menu.showBalones(first_time_coins_reward,"welcome_reward",string.Empty);
			PlayerPrefs.SetInt("RewardDays",0);
			PlayerPrefs.SetString("LastConnection",DateTime.Now.ToString("yyyy-MM-dd H:mm:ss"));
			PlayerPrefs.Save();
			mobileIntegration.createNotification(LocaleManager.getLiteral("golden_balls_notification_ticker"),
				LocaleManager.getLiteral("golden_balls_notification_title","number",formatNumber(string.Empty + 100)),
				LocaleManager.getLiteral("golden_balls_notification_contents"),
				24 * 3600);
		} else {
			DateTime ld = DateTime.Parse(sld);
			// Whole days are floored: 23 hours gives 0, which grants nothing and leaves the stored
			// time unchanged, while 1.9 days gives 1.
			int count = (int)Mathf.Floor((float)DateTime.Now.Subtract(ld).TotalDays);
			
			// si la diferencia es mayor o igual a 1 entonces aplicamos premio
			if (count >= 1) {
				
				// Si han pasado mas de 1 dia entonces reseteamos la racha
				int dia = PlayerPrefs.GetInt("RewardDays");
				if (count > 1)
					dia = -1;
				
				// A stored 2 with count 1 becomes 3, paying 750. Any count above 1 becomes -1 and
				// then 0, paying 50. A stored 4 wraps to 5 % 5 = 0.
				dia = (++dia) % daily_coins_reward.Length;
				current_dia = dia;
				
				gb_rewards_menu.showBalones(daily_coins_reward[dia],"welcome_back_reward",string.Empty);
				PlayerPrefs.SetInt("RewardDays",dia);
				PlayerPrefs.SetString("LastConnection",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
				PlayerPrefs.Save();
				visible = true;
				
				GameObject.Find("Confeti").GetComponent<Confeti>().CumShot();
			}
		}
		
		int size = daily_coins_reward.Length;
		box = new GUIObject[size];
		box_title = new GUILabel[size];
		box_footer = new GUILabel[size];
		for(int i=0;i<size;i++) {
			// Offsets (i-2)*190 give -380 to 380, centring five cards.
			box[i] = new GUIObject("newGUI/card_coins",TextAnchor.MiddleCenter,(i-2)*190,0,null);
			// Titles sit 6 units below each card's top-left corner, and footers sit 245 below it.
			box_title[i] = new GUILabel(TextAnchor.UpperLeft,
				LocaleManager.getLiteral("day_num","num",string.Empty+(i+1)),
				"centeredlabelwhite",
				box[i].rect.xMin / xp,
				box[i].rect.yMin / yp + 6,177,27);
			
			box_footer[i] = new GUILabel(TextAnchor.UpperLeft,
				LocaleManager.getLiteral("price golden balls","price_gb",string.Empty+daily_coins_reward[i]),
				"centeredlabelwhite",
				box[i].rect.xMin / xp,
				box[i].rect.yMin / yp + 245,177,27);
		}
	}

	public DailyRewards () {
	}
	
	// Update is called once per frame
	public override void CustomUpdate () {
	
	}
	
	public override void CustomGUI () {
		if (visible) {
			fillFondoNegro();
			confetti.draw();
			int size = daily_coins_reward.Length;
			for(int i=0;i<size;i++) {
				// GUI.color is not reset inside the loop, so every card after the current day
				// stays grey until the reset after the loop. A card's alpha stays at 0.8 once it
				// has been set.
				if (i > current_dia) {
					GUI.color = new Color(0.6f,0.6f,0.6f);
					box[i].alpha = 0.8f;
				}
				
				box[i].draw();
				box_title[i].draw();
				box_footer[i].draw();
			}
			GUI.color = Color.white;
			// The title and footer are shown only while the overlay is visible.
			hasFooter = true;
			hasTitle = true;
			title = LocaleManager.getLiteral("HOME");
		} else {
			hasTitle = false;
			title = string.Empty;
			hasFooter = false;
		}
	}
	
	public override void CustomPostGUI () {
		if (visible) {
			if (botNext.button()) visible = false;
		}
	}
	
	public override void goBack () {
		visible = false;
	}
}

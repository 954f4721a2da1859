/*
 * Shows an interstitial screen before moving on to GlobalData.nextScene, after first calling
 * mobileIntegration.showInterstitial. CustomStart builds the artwork and two buttons that fade in
 * through iTween callbacks, and in most cases it jumps straight to the next scene. CustomGUI draws
 * the screen, the message text and the skip and remove-ads buttons.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Interstitial : DefaultGUI
{
	
	public GUIObject bg;
	public GUIObject logo;
	public GUIObject rik;

	public GUIObject bot_skip;
	public GUIObject bot_buy;
	
	public Rect r;
	public GUIStyle gs;
	
	public override void CustomStart()
	{
		mobileIntegration.showInterstitial();
		
		has_bg = false;
		title_anim = false;
		has_home_button = false;
		hasFooter = false;
		bg = new GUIObject("newGUI/fons_tutorial",TextAnchor.MiddleCenter,0,0,null);
		logo = new GUIObject("newGUI/logo_striker_soccer",TextAnchor.UpperCenter,0,-100,null);
		rik = new GUIObject("newGUI/richard",TextAnchor.LowerRight,-40,-50,null);
		bot_skip = new GUIObject(LocaleManager.getLiteral ("SKIP"),TextAnchor.LowerRight,120,24,default_skin.GetStyle("homebutton"));
		bot_buy = new GUIObject(LocaleManager.getLiteral ("REMOVE_ADS"),TextAnchor.LowerRight,490,24,default_skin.GetStyle("homebutton"));
		bot_skip.alpha = 0;
		bot_buy.alpha = 0;
		gs = new GUIStyle();
		gs.font = default_skin.font;
		gs.wordWrap = true;
		r = new Rect(0,0,10,10);
		
		// Remove-ads fades in over one second at once, and skip fades in after a four-second
		// delay; each fade runs through its named update method.
		iTween.ValueTo(this.gameObject,new Hashtable{{"from",0.0f},{"to",1.0f},{"onupdate","startAnimUpdate"},{"time",1},{"delay",0},{"easetype","easeOutCubic"}});
		iTween.ValueTo(this.gameObject,new Hashtable{{"from",0.0f},{"to",1.0f},{"onupdate","startSkipUpdate"},{"time",1},{"delay",4},{"easetype","easeOutCubic"}});
		
		
		back_button = "main_menu";
		// A non-empty message gets a line break so that it sits above the localized text it is
		// prepended to in CustomGUI.
		if(GlobalData.interstitialMsg != String.Empty)GlobalData.interstitialMsg += "\n";
		
		// The integer Range excludes 4, so roll is 0 to 3, and the screen stays only when roll is
		// 0, one case in four.
		int roll = UnityEngine.Random.Range(0,4);
		if(roll!=0)jumpScene(GlobalData.nextScene);
	}
			
	public override void startAnimUpdate(float size)
	{ 
		bot_buy.animAlpha(size);
	}
	
	public void startSkipUpdate(float size)
	{ 
		bot_skip.animAlpha(size);
	}
	
	public override void CustomUpdate(){ }
		
	public override void CustomGUI(){
		if(jumpingScene){ 
			return;	
		}
		
		GUI.enabled = true;
		bg.draw();
		logo.drawShrink(110);
		rik.draw();
		
		if(bot_skip.button()){
			fireButtonAnim("skip",bot_skip.rect);
			AdBurst.hideInterstitial();
			jumpScene(GlobalData.nextScene);
		}
		if(bot_buy.button()){
			fireButtonAnim("buy",bot_buy.rect);
			jumpScene(GlobalData.nextScene);
			InAppPayments.requestPurchase(InAppPayments.remove_ads);
		}
		
		drawText(bg.rect.xMin + 60*xp ,bg.rect.yMin + 40 * yp, 350*xp, 300*yp, GlobalData.interstitialMsg + LocaleManager.getLiteral ("intersitial_message"),Color.black,TextAnchor.MiddleLeft);
	}
	
	public void interstitialDismissed(string data){
		jumpScene(GlobalData.nextScene);
	}

		
	/// <summary>
	/// Reuses the r and gs fields instead of allocating a Rect and a style on each call.
	/// </summary>
	public override void drawText(float x,float y,float w,float h,string t,Color c,TextAnchor a){
		r.xMin = x;
		r.yMin = y;
		r.xMax = x + w;
		r.yMax = y + h;
		gs.normal.textColor = c;
		gs.alignment = a;
		GUI.Label(r, t, gs);
	}
	
	/// <summary>
	/// Copies the animated rectangle back to whichever button started the animation.
	/// </summary>
	public override void buttonUpdate(Rect r){
		base.buttonUpdate(r);
		if(anim_button_name=="skip")bot_skip.rect=r;
		else if(anim_button_name=="buy")bot_buy.rect=r;
	}
	
	
}

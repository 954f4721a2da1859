/*
 * Shows a formation picker: CustomStart loads the tactics and builds one button per tactic,
 * restoring the saved choice. CustomGUI then draws the chosen formation's player pins on a pitch
 * each frame and moves the highlight when another button is pressed. Confirming saves the choice
 * and sets the user's team tactic, while going back leaves the saved choice unchanged; both lead
 * to the match preview.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class SelectTactic :  DefaultGUI{

	public  DefaultGUI.GUIObject box;
	public DefaultGUI.GUIObject map;
	public DefaultGUI.GUIObject pin;
	public DefaultGUI.GUIObject[] botons;
	public Rect rtitle;
	
	public Tactic[] tactics;
	
	public int sel_tactic;
	
	public override void CustomStart() {
	
		tactics=Tactic.loadTactics();

		title = LocaleManager.getLiteral ("Select_your_tactic");
		has_bg = true;
		title_anim = true;
		has_home_button = true;
		hasFooter=true;
		//1st area
		box = new DefaultGUI.GUIObject ("newGUI/menu_tactics", TextAnchor.MiddleCenter, -225, 0, null);
		map = new DefaultGUI.GUIObject ("newGUI/camp_futbol", TextAnchor.MiddleCenter, 144, 16 , null );
		pin= new DefaultGUI.GUIObject ("newGUI/fitxa_tactica", TextAnchor.UpperLeft, 0, 0 , null ); 
		
		rtitle = new Rect (box.rect.xMin, box.rect.yMin+5*yp,310*xp,40*yp);
		
		botons=new DefaultGUI.GUIObject[tactics.Length];
		
		// Button positions are in unscaled units (pixel edge divided by xp/yp), 50 units apart;
		// with three tactics they sit at sy, sy+50 and sy+100.
		float sx=box.rect.xMin/xp+76;
		float sy=box.rect.yMin/yp+54;
		for (int i=0;i<tactics.Length;i++)
		 botons[i]=new DefaultGUI.GUIObject (tactics[i].name,TextAnchor.UpperLeft,sx,sy+i*50,default_skin.GetStyle("buttontactic") );
		
		// The stored index must be below tactics.Length, or the next line indexes past the array.
		sel_tactic=PlayerPrefs.GetInt("TacticSelected",0);
		
		botons[sel_tactic].st=default_skin.GetStyle("buttontactic_select");
		
		back_button="main_menu";
		
		// iTween feeds values from 0 to 1 over one second into startAnimUpdate, fading and sliding
		// the widgets in.
		iTween.ValueTo(this.gameObject,new Hashtable{{"from",0.0f},{"to",1.0f},{"onupdate","startAnimUpdate"},{"time",1},{"easetype","easeOutCubic"}});
		
		
	}
	
	public override void startAnimUpdate(float size)
	{
		box.animAlpha (size);
		map.animAlpha(size);
		botNext.animAppearRight(size);
		botNext.animAlpha(size);
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
	}
	
	
	public override void CustomUpdate () {
	
	}
	
	public override void CustomGUI()
	{
		map.draw();
		
		// The formation's coordinate table is looked up by tactic name, and the loop below reads
		// its first 10 rows, so every table needs at least 10.
		int[,] tactic_map=(int[,])Tactic.tactic_coordinates[tactics[sel_tactic].name];
		
		 for (int i=0;i<10;i++)
		 {
		 	// Grid x runs over 14 steps and y over 15, so x=7 lands halfway across the map width
		 	// plus 50 scaled units.
		 	float px=tactic_map[i,0]/14.0f*(map.rect.width+50*xp);
		 	float py=tactic_map[i,1]/15.0f*(map.rect.height+20*yp);
		 	
		 pin.moveToTop(px+map.rect.xMin-40*xp,py+map.rect.yMin-10*yp);
		 	pin.draw();
		 }
		
		
		for (int i=0;i<botons.Length;i++)
		 if (botons[i].button())
		 {
		   // The old highlight is reset before sel_tactic changes, so exactly one button keeps the
		   // selected style.
		   botons[sel_tactic].st=default_skin.GetStyle("buttontactic");
		   botons[i].st=default_skin.GetStyle("buttontactic_select");
		   sel_tactic=i;
		 }
		GUI.Label(rtitle,LocaleManager.getLiteral("Formations"),"centeredlabelwhite");
	}
	
	public override void CustomPostGUI () {
	if (botPrevCancel.button()) goBack();
		if ( botNextOK.button())
	{
			// Confirming records the mission and saves both the tactic name and its index, which
			// CustomStart reads back next time.
			Missions.addMission(Missions.cambiar_tactica,1);
			PlayerPrefs.SetString("last_tactic",tactics[sel_tactic].name);
			PlayerPrefs.SetInt("TacticSelected",sel_tactic);
			PlayerPrefs.Save();
			fireButtonAnim ("next",botNext.rect);
			jumpScene ("match_preview" );
			GlobalData.TacticTeam0="newTactics/"+tactics[sel_tactic].name;
		}
	}

	
	public override void goBack(){
		fireButtonAnim ("prev",botPrev.rect);

		jumpScene ("match_preview");
	}
}

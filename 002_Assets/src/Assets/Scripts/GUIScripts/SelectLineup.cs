/*
 * Runs a lineup screen: a pitch shows the goalkeeper and ten starters as pins placed by the
 * selected tactic's coordinates, and a drag-scrolled list shows the substitutes. Tapping a pin
 * fills the top detail panel (slot 0) and tapping a substitute row fills the bottom one (slot 1);
 * the Change button swaps those two players inside the shared team and refreshes the pin and row.
 * Sanction and injury buttons open a coin purchase popup, and balonesCallback applies the purchase
 * to the database and to the matching widgets. Confirming starts a counter that CustomGUI advances
 * while a loading screen shows; once it passes 10, CustomUpdate saves the batting order of lineup
 * slots and returns to match preview.
 */
using UnityEngine;
using System.Collections;
using System;
using Boo.Lang;

[System.Serializable]
public class SelectLineup : DefaultGUI {
	
 
	public DefaultGUI.GUIObject map;
	public DefaultGUI.GUIObject[] pin_back;
	public Rect[] pin_dorsal;
	public DefaultGUI.GUIPlayer[] pin;
	GUILabel tit_substitutes;
	
	Texture tx_por;
	Texture tx_def;
	Texture tx_med;
	Texture tx_del;
	Texture tx_red;
	public DefaultGUI.GUIPlayer[] face_ref;
	GUILabel[] stars;
	GUILabel[] tit_dors;
	GUILabel[] tit_player;
	GUILabel[] tit_pos;
	GUIMiniStars[] tit_salary;
	GUIObject[] pijama;
	GUIObject pijama_top;
	GUIObject pijama_bottom;
	GUIObject arrow_top;
	GUIObject arrow_bottom;
	
	private Color color_orange;
	
	public GUIObject bot_tactic;
	public GUIObject bot_change;
	public Tactic[] tactics;
	public int sel_tactic=0;
	
	/// <summary>
	/// Index into pin: 0 is the goalkeeper, 1 to 10 map to team.players[0..9], and -1 means no
	/// starter is selected.
	/// </summary>
	public int player_selected=-1;
	/// <summary>
	/// Index into team.substitutes and the row arrays (face_ref, tit_player, pijama), or -1 when no
	/// substitute is selected.
	/// </summary>
	public int player_selected2=-1;
	/// <summary>
	/// face_ref slot that holds the goalkeeper row built after the substitutes; it is skipped when
	/// purchases refresh rows.
	/// </summary>
	public int player_flotante=-1;
	public Vector2 scrollPositionY;
	public float scrollPositionYdest;
	public float scrollStartY;
	public Rect scrollRectYPlayer;
	public Vector2 scrollPositionYPlayer;
	public Rect scrollRectY2Player;
	
	private bool scrollingY = false;
	private float scroll_speedY;
	private Rect scrollRectY;
	private Rect scrollRectY2;
	/// <summary>
	/// Unscaled height of one substitute row; row rects multiply it by yp.
	/// </summary>
	float yp2=88f;
	private Team team;
	int total_players;
	
	string[] lineup_colors;
	
	public bool isMovingScroll;
	public float startScrollPosition;
	
	public GUIPopupIAP popupBuyStarPlayer;//popup de compra de al,l 
	
	GUIObject[] linia_titulars;
	
	public override void CustomStart() {
		player_gui = new GUIPlayer[2];
		but_sanction = new GUIObject[2];
		but_lesion = new GUIObject[2];
		player_name = new GUILabel[2];
		player_pos = new GUILabel[2];
		players_selected = new Player[2];
		tactics=Tactic.loadTactics();
		// Falls back to the first loaded tactic when no choice was stored.
		sel_tactic = PlayerPrefs.GetInt("TacticSelected",0);
		
		color_orange=new Color(1f,0.5f,0f,0.3f);
		team=GlobalData.team1;
		// One slot per substitute plus one extra for the goalkeeper row that sits after them.
		total_players=team.substitutes.Length+1;
		
		// During the tired-starter tutorial the first starter's stamina is lowered to 50.
		if(TutorialBeginner.current_tutorial==TutorialBeginner.TUTORIAL_TITULAR_CANSADO) team.players[0].stamina=50;
		
		title=LocaleManager.getLiteral("Select_your_lineup");
		has_bg=true;
		title_anim=true;
		has_home_button=true;
		hasFooter=true;
		
		// Slot 0 is the goalkeeper and slots 1 to 10 match pin[1..10]; printPlayerRow compares
		// these letters with a substitute's rol to pick out position matches.
		lineup_colors=new string[11];
		
		lineup_colors[0]="G";		
		for(var i=1;i<11;i++){
			// Uses i-1 because slot i matches team.players[i-1]; for example a positionsy of 8
			// gives "M", 3 gives "D" and 14 gives "F".
			var loc=tactics[sel_tactic].positionsy[i-1];
			if(loc<6)lineup_colors[i]="D";else if(loc<11)lineup_colors[i]="M";else if(loc<=15)lineup_colors[i]="F";			
		}
		
		tx_por = (Texture)Resources.Load("newGUI/pastilla_alineacion_portero");
		tx_def=(Texture)Resources.Load("newGUI/pastilla_alineacion_defensa");
		tx_med=(Texture)Resources.Load("newGUI/pastilla_alineacion_migcampista");
		tx_del=(Texture)Resources.Load("newGUI/pastilla_alineacion_davanter");
		tx_red=(Texture)Resources.Load("newGUI/pastilla_alineacion_sancionat");
		
		// Created here so that the visible checks and draw calls in CustomGUI and CustomPostGUI
		// work before any purchase is requested.
		popupBuyStarPlayer = new GUIPopupIAP(this,"","","0","coins","inapp/limit_increase");//popup de compra de al,l
		
		
		stars=new GUILabel[total_players];
		tit_dors=new GUILabel[total_players];
		tit_player=new GUILabel[total_players];
		tit_pos=new GUILabel[total_players];
		tit_salary=new GUIMiniStars[total_players];
		pijama=new GUIObject[total_players];
		
		// The map must exist before initPins and scrollRectY, because both read map.rect.
		map = new GUIObject("newGUI/camp_futbol",TextAnchor.UpperLeft,competition_menu_margin, headerBar1.rect.yMax/yp+competition_menu_margin, null);
		
		// Only slots 0 to 10 are filled by initPins, so any slots beyond them stay null;
		// balonesCallback checks for that.
		pin=new GUIPlayer[Mathf.Max(11, total_players)];
		face_ref=new GUIPlayer[total_players];
		linia_titulars=new GUIObject[Mathf.Min(11, total_players)];
		
		initPins();
	
		bot_tactic=new GUIObject(LocaleManager.getLiteral("Tactic"), TextAnchor.UpperCenter,85,470, default_skin.GetStyle("buttontactic"));
		//Calcul canvis

		var contrect=0;
		var contpos=0;
		
		// The list starts 300 scaled units right of the pitch and 50 below its top, and fills the
		// space to the screen edge and down to the footer; initiatePlayerRow reads its width, so
		// it must be set first.
		scrollRectY = new Rect(map.rect.xMax+300*xp, map.rect.yMin+50*yp, Screen.width-map.rect.xMax-300*xp-competition_menu_margin*xp, footerBar.rect.yMin - map.rect.yMin-competition_menu_margin*yp-50*yp);
		scrollRectYPlayer = new Rect(scrollRectY.xMin, scrollRectY.yMin-(yp2+50)*yp, scrollRectY.width, (yp2+10)*yp);
		scrollPositionYPlayer = new Vector2(0,0);
		scrollRectY2Player=new Rect(0, 0, scrollRectYPlayer.width, yp2*yp);
		pijama_top = new GUIObject("newGUI/pijama_row",TextAnchor.UpperLeft,(map.rect.xMax+0)/xp, map.rect.y/yp, null);
		pijama_top.rect.width=280*xp;pijama_top.rect.height=yp2*yp*1.5f;
		pijama_bottom = new GUIObject("newGUI/pijama_row",TextAnchor.UpperLeft,(map.rect.xMax+20f)/xp, pijama_top.rect.yMax/yp+100, null);
		pijama_bottom.rect.width=280*xp;pijama_bottom.rect.height=yp2*yp*1.5f;
		arrow_top=new GUIObject("newGUI/change_arrow_top", TextAnchor.UpperLeft, pijama_top.rect.xMin/xp+30, pijama_top.rect.yMax/yp-6, null);
		arrow_bottom=new GUIObject("newGUI/change_arrow_bottom", TextAnchor.UpperLeft, pijama_bottom.rect.xMax/xp-110, pijama_bottom.rect.yMin/yp-38+5, null);
		bot_change=new GUIObject(LocaleManager.getLiteral("Change"), TextAnchor.UpperLeft, pijama_top.rect.xMin/xp+150-78 , pijama_top.rect.yMax/yp + 30, default_skin.GetStyle("buttontactic"));
		
		foreach(Player p in team.substitutes){	    	
			initiatePlayerRow(p, contrect, contpos);
			contrect++;
			contpos++;
		}
		
		// The goalkeeper row takes the last slot but uses row position 0; the substitutes loop in
		// CustomGUI never draws it.
		initiatePlayerRow(team.goalkeeper, contrect, 0);
		player_flotante=contrect;
		contrect++;
			
		// Here contrect is substitutes+1, so the height covers one yp2 row per substitute; with 7
		// substitutes it is 88*7*yp+20.
		scrollRectY2=new Rect(0, 0, scrollRectY.width, yp2*(contrect-1)*yp+20);
		
		Hashtable anim_args=new Hashtable();
		anim_args.Add("from",0f);
		anim_args.Add("to",1.0f);
		anim_args.Add("onupdate","startAnimUpdate");
		anim_args.Add("time",1);
		anim_args.Add("easetype","easeOutCubic");
		iTween.ValueTo(gameObject,anim_args);
		
		back_button="main_menu";
		
		
		
		tit_substitutes=new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral("Substitutes"),"leftlabelblack",scrollRectY.xMin/xp, scrollRectYPlayer.yMax/yp,200,35);
	}
	
	public override void startAnimUpdate(float size) {
		map.animAlpha(size);
		botNextOK.animAppearRight(size);
		botNextOK.animAlpha(size);
		botPrevCancel.animAppearLeft(size);
		botPrevCancel.animAlpha(size);
	}
	
	public void initPins() {
		// Face textures are cached by player id and competition id, or by 0 when no competition is
		// running.
		int state_season=(GlobalData.state==GameState.Competition)?GlobalData.currentcompetition.id:0;

		
		pin[0]=new GUIPlayer(team.goalkeeper, (map.rect.xMin+map.rect.width*0.33f)/xp, (map.rect.yMax*0.78f)/yp, TextureFaceGen.getCached(team.goalkeeper.id,state_season));

		pin[0].setPastilla(getPastillaPosition(team.goalkeeper, 0,true));
		
		// The tactic name picks a table of ten (column, row) grid cells, one for each outfield
		// starter.
		int[,] tc=(int[,])Tactic.tactic_coordinates[tactics[sel_tactic].name];
		
		for(var i=0;i<10;i++){			
			// The grid maps 14 columns across the pitch width plus 100 scaled units; for example a
			// column of 7 lands halfway, at 0.5*(width+100*xp).
			var b=(tc[i,0]/14.0f)*(map.rect.width+100*xp);
			var c=(tc[i,1]/15.0f)*(map.rect.height+20*yp);			
			// The result is divided by xp/yp to return to unscaled units, and the pin is then
			// shifted up and left by fixed amounts so that it is centred on its cell.
			pin[(i+1)]=new GUIPlayer(team.players[i], -45+(b+map.rect.xMin)/xp-64, -10+(c+map.rect.yMin)/yp-94, TextureFaceGen.getCached(team.players[i].id,state_season));
			pin[(i+1)].setPastilla(getPastillaPosition(team.players[i], i+1,true));
		}
	}
	
	public override void CustomUpdate(){
		
		//drag vertical scroll
		
		if (Input.GetMouseButtonDown(0)) {
            scrollingY = true;
            scrollStartY = Input.mousePosition.y - scrollPositionY.y;
			startScrollPosition=scrollPositionY.y;
        }
		
		if(scrollingY){
			if (Input.GetMouseButton(0)) {
				var old_scroll_position=scrollPositionY.y;
	            scrollPositionY.y = Input.mousePosition.y - scrollStartY;
				scrollPositionYdest=scrollPositionY.y;            
	            // Speed is kept in units per second so that the coasting after release does not
	            // depend on frame time.
	            scroll_speedY = (scrollPositionY.y-old_scroll_position)/Time.deltaTime;
				// Moving more than 20 units from where the press began counts as a drag, and
				// printPlayerRow then ignores row taps.
				if(Mathf.Abs(startScrollPosition-scrollPositionY.y)>20)isMovingScroll=true;
	        } else {
	            scrollingY = false;
				isMovingScroll=false;
				startScrollPosition=0;
	        }
		}else{		
			
			if (Mathf.Abs(scroll_speedY) > 0.01f) {
				// After release the speed decays by 10% each frame; for example 500 drops to 450
				// and then 405, and coasting stops once it is under 0.01.
				scroll_speedY = scroll_speedY*0.9f;
				scrollPositionY.y=scrollPositionY.y+scroll_speedY*Time.deltaTime;
				scrollPositionYdest=scrollPositionY.y;
			}else{
				scroll_speedY=0;
			}
			// Eases toward the target by a quarter of the gap each frame while the gap is at least
			// one unit.
			if(Mathf.Floor(Mathf.Abs(scrollPositionYdest-scrollPositionY.y))>0){
				scrollPositionY.y=scrollPositionY.y+(scrollPositionYdest-scrollPositionY.y)*0.25f;
			}
			
		}
		 // The counter is started by the OK button in CustomPostGUI and advanced by CustomGUI, so
		 // the save runs only after the loading screen has been drawn for several GUI passes.
		 if(countSaveLineup>10){
			countSaveLineup=0;
			// Stays true so that CustomGUI keeps showing the loading screen after the counter is
			// reset to 0.
			isSavingLineup = true;
			 //callback de guardado de alineacion al completar cuenta regresiva
			SelectLineup.saveLineup(DefaultGUI.database, team);		
			goBack();
		}
		
	}
	
	private int countSaveLineup;//cuenta para hacer el momento de salir si el guardado de Alineacion tarda mas de lo normal. //
	private bool isSavingLineup;// pantalla en negro indicando que esta guardando la alineacoin.
	
	/// <summary>
	/// Slot 0 belongs to the selected starter in the top panel and slot 1 to the selected
	/// substitute in the bottom panel.
	/// </summary>
	GUIPlayer[] player_gui= new GUIPlayer[2];
	GUIObject[] but_sanction=new GUIObject[2];
	GUIObject[] but_lesion=new GUIObject[2];
	GUILabel[] player_name = new GUILabel[2];
	GUILabel[] player_pos = new GUILabel[2];
	Player[] players_selected = new Player[2];
	/// <summary>
	/// Rebuilds one detail panel at the given rect and records playerx in players_selected[index],
	/// which changePlayers and balonesCallback read later.
	/// </summary>
	public void createPlayerSelected(int index, Rect reference,Player playerx){
		int state_season=(GlobalData.state==GameState.Competition)?GlobalData.currentcompetition.id:0;
		player_gui[index] = new GUIPlayer(playerx, reference.xMin/xp+0, reference.yMin/yp+0, TextureFaceGen.getCached(playerx.id,state_season));
		but_sanction[index] =new GUIObject("newGUI/boto_sancio", TextAnchor.UpperLeft, reference.xMin/xp+130, reference.yMin/yp+55, null);
		but_lesion[index] =new GUIObject("newGUI/boto_lesionat", TextAnchor.UpperLeft, reference.xMin/xp+200, reference.yMin/yp+55, null);
		// A dimmed button (alpha 0.3) cannot be clicked in CustomGUI; three or more yellow cards
		// unlock the sanction purchase even when sanction is 0.
		if(playerx.sanction<1&&playerx.yellow_cards<3) but_sanction[index].alpha=0.3f;else but_sanction[index].alpha=1;
		if(playerx.injured<1) but_lesion[index].alpha=0.3f;else but_lesion[index].alpha=1;
		player_name[index]=new GUILabel(TextAnchor.UpperLeft, playerx.ShortenName(),"leftlabelblack",reference.xMin/xp+120, reference.yMin/yp+20,200,35);
		player_pos[index]=new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral(playerx.rol),"rightlabelblack",reference.xMin/xp+120, reference.yMin/yp+20,140,35);
		players_selected[index]=playerx;
		
	}
	
	public override void CustomGUI() {
		// While a save is pending, only the loading screen is drawn and each pass advances the
		// counter.
		if(isSavingLineup||countSaveLineup>0){
			countSaveLineup++;
			showLoading();			
		}else{
		
			// An open purchase popup disables every control below it; GUI.enabled is restored at
			// the end of this method.
			if(popupBuyStarPlayer.visible)GUI.enabled = false;
			map.draw();
			
			// Clicking the selected pin again clears the selection; clicking another pin selects
			// it and rebuilds the top panel.
			for(var a=10; a>=0; a--) {
				bool x=false;
				if(player_selected==a) x=pin[a].buttonLight(); else x=pin[a].button();
				if(x) {
					if(player_selected==a) player_selected = -1;
					else{
						player_selected=a;					
						Player selected_player=null;
						if(a==0) selected_player=team.goalkeeper;
						else selected_player=team.players[a-1];
						createPlayerSelected(0,pijama_top.rect,selected_player);
					}
				}		
			}
				
			scrollPositionY = GUI.BeginScrollView(scrollRectY, scrollPositionY, scrollRectY2);
			var c=0;
			foreach(Player p in team.substitutes) {	//player row
				printPlayerRow(p,c);				
				c++;
			}
			GUI.EndScrollView ();
			tit_substitutes.draw();
			pijama_top.drawFill();
			pijama_bottom.drawFill();
			arrow_top.draw();
			arrow_bottom.draw();
			var b=false;
			// b records whether the GUI was enabled, so the Change button is greyed out only while
			// one of the two selections is missing, and the popup lock is not overridden.
			if(GUI.enabled) {
				b=true;
				if(player_selected>=0&&player_selected2>=0) GUI.enabled = true;
				else GUI.enabled = false;
			}
			// The selection check is repeated here because the button can still report a click
			// when b was false.
			if(bot_change.button()&& player_selected>=0&&player_selected2>=0) {
				changePlayers();
			}
			if(b) GUI.enabled = true;
			
			// Each panel is drawn only while its selection index is set; changePlayers clears both
			// indices, which hides both panels.
			for(var a=0;a<2;a++){
				if((player_selected>=0&&a==0)||(player_selected2>=0&&a==1)){
					player_gui[a].draw();
					player_name[a].draw();
					player_pos[a].draw();
					if(but_sanction[a].button()&&!(but_sanction[a].alpha<1)) {
						popupBuyStarPlayer = popupBalonesRich(Coins.compra_sancion, "compra_sancion",players_selected[a].id,"coins","inapp/upgrade_targeta");
					}
					if(but_lesion[a].button()&&!(but_lesion[a].alpha<1)) {
						popupBuyStarPlayer = popupBalonesRich(Coins.compra_lesion, "compra_lesion",players_selected[a].id,"coins","inapp/upgrade_lesion");
					}
				}
			}
			GUI.enabled = true;
		}
	}
	
	public override void CustomPostGUI() {
		// No navigation while a save is pending.
		if(isSavingLineup||countSaveLineup>0) return;
		if(popupBuyStarPlayer.visible)GUI.enabled = false;
		
		if(botPrevCancel.button()){
			fireButtonAnim("prev",botPrev.rect);
			goBack();
		}
		if(botNextOK.button()){
			fireButtonAnim("next",botPrev.rect);
			// Starts the save countdown that CustomGUI and CustomUpdate carry on with.
			countSaveLineup=1;
			hasFooter=false;
			hasTitle=false;		
			has_home_button=false;
		}
		// Enabled again before drawing so that the popup's own buttons still respond.
		GUI.enabled = true;
		if(popupBuyStarPlayer.draw()){
			
		}
	}
	
	public override void goBack(){
		jumpScene("match_preview");
	}
	
	/// <summary>
	/// cont picks the array slot and contpos picks the vertical row position, which lets the
	/// goalkeeper row take the last slot while sitting at row 0.
	/// </summary>
	public void initiatePlayerRow(Player player, int cont, int contpos) {	
		int state_season=(GlobalData.state==GameState.Competition)?GlobalData.currentcompetition.id:0;
		face_ref[cont]=new GUIPlayer(player, -15, yp2*contpos-23, TextureFaceGen.getCached(player.id,state_season));
		face_ref[cont].setPastilla(getPastillaPosition(player, cont, false));
		tit_player[cont]=new GUILabel(TextAnchor.UpperLeft,player.ShortenName(),"leftlabelblack",scrollRectY.width*0.48f/xp,yp2*contpos+13,200,35);
		
		tit_pos[cont]=new GUILabel(TextAnchor.UpperLeft,LocaleManager.getLiteral(player.rol),"centeredlabel",scrollRectY.width*0.37f/xp,yp2*contpos+45,70,35);
		pijama[cont]=new GUIObject("newGUI/pijama_row",TextAnchor.UpperLeft,scrollRectY.width*0/xp, yp2*(contpos), null);
		pijama[cont].rect.width=scrollRectY.width;pijama[cont].rect.height=yp2*yp;
	}
		
	/// <summary>
	/// The referer string set by the popup picks which columns of the saved game are cleared or
	/// topped up for the player id, and the loops below refresh any pin or row showing that player.
	/// </summary>
	public override void balonesCallback(){
		if(DefaultGUI.referer_popGoldenBalls=="compra_sancion") DefaultGUI.database.ExecuteNonQuery("update players_stats set red_cards=0,yellow_cards=0,sanction=0 where id="+DefaultGUI.object_popGoldenBalls+" and id_saved_game="+GlobalData.currentcompetition.id+";");
		else if(DefaultGUI.referer_popGoldenBalls=="compra_lesion") DefaultGUI.database.ExecuteNonQuery("update players_stats set injured=0 where id="+DefaultGUI.object_popGoldenBalls+" and id_saved_game="+GlobalData.currentcompetition.id+";");
		else if(DefaultGUI.referer_popGoldenBalls=="compra_stamina_jugador"){
					TutorialBeginner.successTutorialState(TutorialBeginner.TUTORIAL_TITULAR_CANSADO);
					if(TutorialBeginner.current_tutorial==TutorialBeginner.TUTORIAL_LESIONADOS) {
						botNextOK.setTutorial(true,tutorial_state);
						base.setTutorialText(TutorialBeginner.getStringTutorial("",TutorialBeginner.TUTORIAL_LESIONADOS));
					}		
					DefaultGUI.database.ExecuteNonQuery("update players_stats set stamina=99,stamina_time=-1 where id="+DefaultGUI.object_popGoldenBalls+" and id_saved_game="+GlobalData.currentcompetition.id+";");
		}
		// A matching starter pin has its flag cleared on the model, its icon hidden and its top
		// panel rebuilt.
		for(int i=0;i<pin.Length;i++){
			if(pin[i]!=null)
			if(pin[i].player.id==DefaultGUI.object_popGoldenBalls){
					if(DefaultGUI.referer_popGoldenBalls=="compra_sancion"){
						but_sanction[0].alpha=0.3f;
						pin[i].startAnimationType(3);pin[i].sanction.alpha=0;pin[i].player.sanction=0;
					}else if(DefaultGUI.referer_popGoldenBalls=="compra_lesion"){
						but_lesion[0].alpha=0.3f;
						pin[i].startAnimationType(4);pin[i].lesion.alpha=0;pin[i].player.injured=0;
					}
					pin[i].setPastilla(getPastillaPosition(pin[i].player,i+1,true));
					players_selected[0]=pin[i].player;
		    		createPlayerSelected(0,pijama_top.rect,players_selected[0]);
			}
		}
		for(int i=0;i<face_ref.Length;i++){
		// Skipping player_flotante stops a goalkeeper purchase from rebuilding the bottom
		// substitute panel through the goalkeeper's extra row.
		if(face_ref[i]!=null && i!=player_flotante)
			if(face_ref[i].player.id==DefaultGUI.object_popGoldenBalls){
					if(DefaultGUI.referer_popGoldenBalls=="compra_sancion"){
						but_sanction[1].alpha=0.3f;
						face_ref[i].sanction.alpha=0;
						face_ref[i].startAnimationType(3);face_ref[i].player.sanction=0; 
					}else if(DefaultGUI.referer_popGoldenBalls=="compra_lesion"){
						but_lesion[1].alpha=0.3f;
						face_ref[i].lesion.alpha=0;
						face_ref[i].startAnimationType(4);face_ref[i].player.injured=0;
					}
					face_ref[i].setPastilla(getPastillaPosition(face_ref[i].player,i+1,true));
					players_selected[1]=face_ref[i].player;
		    		createPlayerSelected(1,pijama_bottom.rect,players_selected[1]);
				}
		}
		// The base handling runs after the local widgets have been updated.
		base.balonesCallback();  
	}
	
	/*pijamas*************************************/
	public void printPlayerRow(Player player, int cont) {
		
		// Taps made while dragging the list are ignored; tapping the selected row again clears it.
		if(pijama[cont].button()&&!isMovingScroll) {
			if(player_selected2==cont) player_selected2=-1;
			else{
				player_selected2=cont;
				Player selected_player=team.substitutes[player_selected2];
				createPlayerSelected(1,pijama_bottom.rect,selected_player);				
			}
		}
		
		Color c = Color.red;
		// Unavailable players get a half-transparent red row; otherwise rows whose rol matches the
		// position letter of the selected pin slot are tinted orange.
		if(!player.canPlay()){
			c = Color.red;c.a=0.5f;
			drawPijama(0, (yp2*cont-2)*yp, scrollRectY.width, yp2*yp, c);
		}else if(player_selected>=0 && player_selected2!=cont && player_selected<=10 && lineup_colors[player_selected]==player.rol){
			c=color_orange;
			drawPijama(0, (yp2*cont-2)*yp, scrollRectY.width, yp2*yp, c);
		}
		
		var is_selected=0;		
		if(player_selected2==cont)is_selected=1;
		if(is_selected==1){			
			c = Color.yellow;
			// Alpha swings between 0.15 and 0.45, so the selected row pulses on top of any other
			// tint.
			c.a=0.3f+0.15f*Mathf.Sin(Time.time*10);
			drawPijama(0, (yp2*cont-2)*yp, scrollRectY.width, yp2*yp, c);
		}
		tit_player[cont].draw();
		tit_pos[cont].draw();
		face_ref[cont].draw();
	}
	
	/// <summary>
	/// Unavailable players get tx_red; any other rol gets the texture for its letter, and
	/// unrecognised letters fall back to the forward texture.
	/// </summary>
	Texture2D getPastillaPosition(Player player,int pos,bool is_pin){
		Texture2D pastilla=null;
		if(player.canPlay()){
			if(player.rol.Equals("G"))pastilla=(Texture2D)tx_por;
			else if(player.rol.Equals("D"))pastilla=(Texture2D)tx_def;
			else if(player.rol.Equals("M"))pastilla=(Texture2D)tx_med;
			else if(player.rol.Equals("F")) pastilla=(Texture2D)tx_del;
			else pastilla=(Texture2D)tx_del;
		}else pastilla=(Texture2D)tx_red;
		return pastilla;
	}
	
	private void changePlayers(){
		Player p1=players_selected[0];
		Player p2=players_selected[1];
		// A swap is refused only when exactly one side is a goalkeeper: G with G or D with M goes
		// ahead, but G with D returns without any change.
		if(p1.rol!=p2.rol){
			if(p1.rol=="G" || p2.rol =="G") return;
		}
		if(player_selected==0) team.goalkeeper=p2;
		else team.players[player_selected-1]=p2;
		team.substitutes[player_selected2]=p1;		
		
		Texture2D pastilla2=getPastillaPosition(p2,player_selected2,true);		
		int state_season=(GlobalData.state==GameState.Competition)?GlobalData.currentcompetition.id:0;
		// The pin is updated in place, while the substitute row is rebuilt in the same slot and at
		// the same row position.
		pin[player_selected].changePlayer(p2,TextureFaceGen.getCached(p2.id,state_season),pastilla2);
		initiatePlayerRow(p1,player_selected2,player_selected2);
		
		
		player_selected=-1;
		player_selected2=-1;
		
	}
	
	/// <summary>
	/// Writes each player's order to lineup in the database and on the Player object: goalkeeper 1,
	/// starters from 2 in array order, then substitutes. With ten starters the first substitute
	/// gets 12. Nothing is written outside a competition or when id_competition is 0.
	/// </summary>
	public static void saveLineup(SqliteDatabase db, Team t){//callback de guardado de alineacion al completar cuenta regresiva
		if(GlobalData.currentcompetition==null||GlobalData.currentcompetition.id_competition==0) return;
		if(t.goalkeeper!=null){
			t.goalkeeper.lineup=1;
			db.ExecuteQuery("update players_stats set lineup=1 where id="+t.goalkeeper.id+" and id_saved_game="+GlobalData.currentcompetition.id+";");
		}
		int cont=2;
		foreach(Player p in t.players){		
			if(p == null) Debug.Log("SelectLineup.saveLineup 7 is null");
			p.lineup=cont;
			db.ExecuteQuery("update players_stats set lineup="+cont+" where id="+p.id+" and id_saved_game="+GlobalData.currentcompetition.id+";");
			cont++;
		}	
		foreach(Player p in t.substitutes){
			p.lineup=cont;
			db.ExecuteQuery("update players_stats set lineup="+cont+" where id="+p.id+" and id_saved_game="+GlobalData.currentcompetition.id+";");
		    cont++;
		  }
	}
}

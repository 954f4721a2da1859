/*
 * Lists the star players that can be bought in the current competition, filtered by position and
 * shown as scrollable rows with icon, name, position, price and average. CustomStart lays out the
 * scroll area and column headers, then viewPlayers queries the players and rebuilds a set of
 * parallel per-row widget arrays, all indexed like players. CustomGUI draws those rows inside a
 * scroll view and opens a coin or in-app purchase popup when a row is tapped. CustomUpdate drives
 * drag scrolling with inertia and raises isMovingScroll so a drag is not read as a tap. Purchases
 * are remembered in PlayerPrefs, and viewPlayers then shows those players at price 0.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[System.Serializable]
public class Market : DefaultGUI {
	
	public GameObject player_profile_obj;
	public GUIObject bg;
	public GUIObject box;
	public float shrink  = 50;
	public Player[] players;
	public Team team;
	private GUIStars[] stars;
	private GUILabel[] tit_player;
	private GUILabel[] tit_pos;
	private GUILabel[] tit_price;
	private GUILabel playerTH;
	private GUILabel posTH;
	private GUILabel averageTH;
	private GUILabel salaryTH;
	private GUILabel priceTH;
	private GUIObject boton_prev_pos;
	private GUIObject boton_next_pos;
	private GUIObject boton_view_all;
	/// <summary>
	/// Row backgrounds that double as tap targets; like the other per-row arrays it is rebuilt in
	/// viewPlayers with one entry per player, so index ac in CustomGUI refers to the same player in
	/// every array.
	/// </summary>
	public GUIObject[] pijama;
	private GUIObject[] star;
	private GUIGoldCost[] price_star;
	private GUIStars[] media_star;
	private GUIObject[] icon_star;
	private GUILabel[] name_star;
	private GUILabel[] pos_star;
	public GUIObject botontrans;
	public GUIObject botonbuscarjug;
	public GUIObject botoncompras;
	[System.NonSerialized] public static int ID_TEAM;
	
	public Vector2 scrollPositionY;
	public float scrollStartY;
    bool scrollingY;
    float scroll_speedY;
    /// <summary>
    /// Row height in unscaled units; rows are placed yp2 apart and the scroll content height is
    /// derived from it.
    /// </summary>
    int yp2 = 60;
 
    Rect scrollRectY;
    Rect scrollRectY2;
	
	/// <summary>
	/// Filter cycle walked by the previous and next buttons; actual_pos indexes it, so its default
	/// 0 means ALL.
	/// </summary>
	[System.NonSerialized] static string[] positions;
	private int actual_pos;
	private string list_order="rol";
	
	public bool isMovingScroll;
	public float startScrollPosition;
	
	public DataTable star_players;
	public int total_stars;
	
	static Market(){ }
	
	public override void CustomStart() {
		positions = new string[] { "ALL", "GOALKEEPER", "DEFFENDER", "MIDDLE", "FORWARD" };
		team = Team.loadTeam(database,GlobalData.currentcompetition.user_team);
		has_home_button = false;
		has_bg=true;
		
		// Viewport to the right of the competition menu, starting 130 scaled units plus two
		// margins from the top and ending above the footer bar.
		scrollRectY = new Rect((competition_menu_width+competition_menu_margin) *  xp,2*competition_menu_margin*yp+130*yp, Screen.width - ((competition_menu_width+competition_menu_margin*2) * xp), Screen.height - (footerBar.rect.height + 3*competition_menu_margin*yp +130*yp));
		playerTH = new GUILabel(0,LocaleManager.getLiteral("player_may"),"centeredlabelred",((scrollRectY.xMin/xp)+15),(scrollRectY.yMin/yp)-(competition_menu_margin*2),150, 40);
		// Header x positions use fractions of the scroll width close to those of the row columns
		// in viewPlayers, so the headings sit over their columns.
		posTH = new GUILabel(0,LocaleManager.getLiteral("pos_may"),"centeredlabelred",(scrollRectY.xMin + (scrollRectY.width * 0.36f))/xp,playerTH.rect.yMin/yp,60,40);		
		priceTH = new GUILabel(0,LocaleManager.getLiteral("price"),"centeredlabelred",(scrollRectY.xMin + (scrollRectY.width * 0.55f))/xp,playerTH.rect.yMin/yp,100,40);	
		averageTH = new GUILabel(0,LocaleManager.getLiteral("average_may"),"centeredlabelred",(scrollRectY.xMin + (scrollRectY.width * 0.79f))/xp,playerTH.rect.yMin/yp,100,40);
		
		boton_prev_pos = new GUIObject("newGUI/boton_previous_petit",0,competition_menu_width+10,(headerBar1.rect.yMax/yp) - 5 +  competition_menu_margin );
		boton_next_pos = new GUIObject("newGUI/boton_next_petit",0,competition_menu_width+215,(headerBar1.rect.yMax/yp) - 5 +  competition_menu_margin );		
		boton_view_all = new GUIObject(LocaleManager.getLiteral("ALL"),0,competition_menu_width+60,headerBar1.rect.yMax/yp + competition_menu_margin ,default_skin.GetStyle("buttontactic"));
		
		// The initial list matches actual_pos 0, the ALL entry.
		viewPlayers("ALL");
		
		back_button = "main_menu";
		has_competition_button = true;
	}
	
	public override void startAnimUpdate(float size){
		bg.animAlpha(size);	
		botPrev.animAppearLeft(size);		
		botPrev.animAlpha(size);	
	}
	
	public override void CustomUpdate(){
		// On press, scrollStartY keeps the offset between pointer and scroll position so the
		// content follows the pointer: with scroll y 100 and pointer y 300 it is 200, and moving
		// the pointer to 340 sets scroll y to 140.
		if(Input.GetMouseButtonDown(0)){
	        scrollingY = true;
	        scrollStartY = Input.mousePosition.y - scrollPositionY.y;
	        startScrollPosition = scrollPositionY.y;
	    }
	 
	    float oldY;
	    if (scrollingY){
	        if (Input.GetMouseButton(0)){
	            oldY = scrollPositionY.y;
	 
	            scrollPositionY.y = Input.mousePosition.y - scrollStartY;
	            // Speed in units per second, kept for the inertia phase after release.
	            scroll_speedY = (scrollPositionY.y - oldY) / Time.deltaTime;
				
				// Only a drag of more than 20 units from where it began counts as scrolling, which
				// CustomGUI uses to ignore row taps.
				if(Mathf.Abs(startScrollPosition - scrollPositionY.y) > 20){
					isMovingScroll=true;
				}
	        }
	        else{
	            scrollingY = false;
				isMovingScroll = false;
				startScrollPosition =  0;
	        }
	    }
	    else{
	        // After release the speed decays by 10% per frame, to about 35% after ten frames, and
	        // is zeroed once it falls to 0.01 or below.
	        if (Mathf.Abs(scroll_speedY) > 0.01f){
	            scroll_speedY *= 0.90f;
				scrollPositionY.y += scroll_speedY * Time.deltaTime;
	        }
	        else{
	            scroll_speedY = 0;
	        }
	    }
	}
	
	public override void CustomGUI(){
		// While the buy popup is open, the controls drawn after this are disabled so the list
		// cannot be tapped behind it.
		if(CompetitionMenuManager.popupBuyStarPlayer.visible)GUI.enabled = false;
		bg.draw();
		box.draw();
		
		// Header buttons set list_order and rebuild the current filter through refreshList.
		if(playerTH.button()){list_order="name"; refreshList();}
		
		if(posTH.button()){list_order="rol";refreshList();}

		if(averageTH.button()){list_order="";refreshList();}
		
		if(priceTH.button()){list_order="price";refreshList();}
		
		scrollPositionY = GUI.BeginScrollView(scrollRectY, scrollPositionY, scrollRectY2);
		
		int ac = 0;	
		foreach(Player pl in players){
						
			// The row background is drawn as a button before the row's widgets so they appear over
			// it; a tap is ignored while isMovingScroll is set.
			if(pijama[ac].button()  && !isMovingScroll){
				DataRow extra_info = pl.extra_info;
				
				// Normalizes a comma decimal separator before parsing, so "1,99" becomes "1.99";
				// the cleaned value is written back into the row.
				extra_info["price_dolars"]=extra_info["price_dolars"].Replace(",",".");
				float price_dolars = float.Parse(extra_info["price_dolars"]);
					
				// A dollar price means an in-app product; if its name_id is already marked bought
				// in PlayerPrefs, a coin popup with cost 0 is shown, otherwise the in-app purchase
				// popup.
				if(price_dolars > 0){
					InAppProduct product = null;					
					product = InAppPayments.getInAppProductPlayer(pl.id);
					
					if(PlayerPrefs.GetInt(product.name_id,0)==1){
						CompetitionMenuManager.popupBuyStarPlayer = this.popupBalonesRich(0, "compra_estrella", pl.id , "coins" ,"store/" + extra_info["icon"], pl.name); 
					}else{
						product.name_literal = pl.name;
						CompetitionMenuManager.popupBuyStarPlayer = new GUIPopupIAP(this,product);
						CompetitionMenuManager.popupBuyStarPlayer.visible=true;
					}
					
				}else{
					// Coin-priced players use price_gb, or 0 when star_player_<id> shows they were
					// already bought with coins.
					String price = extra_info["price_gb"];
					if(PlayerPrefs.GetInt("star_player_"+pl.id,0)==1)price="0";
					CompetitionMenuManager.popupBuyStarPlayer = this.popupBalonesRich(int.Parse(price), "compra_estrella", pl.id , "coins" ,"store/" + extra_info["icon"], pl.name); 
				}
			}
			
			media_star[ac].draw();
			price_star[ac].draw();
			name_star[ac].draw();
			pos_star[ac].draw();
			star[ac].draw();
			icon_star[ac].drawShrink(32);
			ac++;
		}
		
		
		GUI.EndScrollView(); 
		
		
		boton_view_all.button();
		
		// Previous and next wrap around the filter cycle: previous from ALL goes to FORWARD, next
		// from FORWARD goes back to ALL.
		if(boton_prev_pos.button()){
			actual_pos--;
			if(actual_pos<0)actual_pos = positions.Length - 1;
			refreshList();
		}
		if(boton_next_pos.button()){
			actual_pos++;
			if(actual_pos >= positions.Length)actual_pos = 0;
			refreshList();
		}
		
	}
	
	/// <summary>
	/// Maps the selected filter name to the single-letter role code used by getStarOfRound,
	/// rebuilds the rows and shows the localized filter name on the middle button.
	/// </summary>
	public void refreshList(){
		if(positions[actual_pos].Equals("GOALKEEPER"))viewPlayers("G");
		if(positions[actual_pos].Equals("DEFFENDER"))viewPlayers("D");
		if(positions[actual_pos].Equals("MIDDLE"))viewPlayers("M");
		if(positions[actual_pos].Equals("FORWARD"))viewPlayers("F");
		if(positions[actual_pos].Equals("ALL"))viewPlayers("ALL");
		
		boton_view_all.label = LocaleManager.getLiteral(positions[actual_pos]);
	}
	
	/// <summary>
	/// Replaces players and every per-row array together; the sort runs before layout so row
	/// positions follow the sorted order that CustomGUI iterates.
	/// </summary>
	public void viewPlayers(string position) {
		
		players = getStarOfRound(position);
		  		
		icon_star = new GUIObject[players.Length];
		
		name_star = new GUILabel[players.Length];
	
		star =  new GUIObject[players.Length];
		pos_star= new GUILabel[players.Length];
		price_star = new GUIGoldCost[players.Length];
		media_star = new GUIStars[players.Length];
		pijama =  new GUIObject[players.Length];
	
		Player.sortByAV(ref players);
	
		int ac = 0;
		
		foreach(Player pl in players){
			
			
			DataRow extra_info = pl.extra_info;
			
			extra_info["price_dolars"]=extra_info["price_dolars"].Replace(",",".");
			float price_dolars = float.Parse(extra_info["price_dolars"]);

			icon_star[ac] = new GUIObject("store/" + extra_info["icon"], 0 , scrollRectY.width * 0/xp - 25 ,5 + yp2 * ac - 30 );
		
			// Each row sits yp2 lower than the previous one; for row 2 the name label is at y 5 +
			// 120 + 10 = 135.
			name_star[ac] = new GUILabel(0, pl.name, "leftlabelblack", scrollRectY.width * 0.09f/xp ,5 + yp2 * ac + 10,200,40);
			
			star[ac] = new GUIObject("newGUI/estrella",0,scrollRectY.width * 0.36f/xp,5 + yp2 * ac + 15);
		
			pos_star[ac] = new GUILabel(0, LocaleManager.getLiteral(pl.rol), "leftlabelblack", (scrollRectY.width*0.40f)/xp,5 + yp2 * ac + 10,150,40);
			
			String price_gb = extra_info["price_gb"];
			
			if(price_dolars > 0){
				InAppProduct product = InAppPayments.getInAppProductPlayer(pl.id);
			
				// Dollar-priced rows show the in-app product's price string instead of price_gb,
				// or 0 once that product is marked bought.
				price_gb = product.price;
					
				if(PlayerPrefs.GetInt(product.name_id,0)==1){
					price_gb ="0";
					price_dolars = 0;
				}
			}
			
			// A coin purchase also writes 0 into the row's price_dolars, so a later tap takes the
			// coin branch with price 0.
			if(PlayerPrefs.GetInt("star_player_"+pl.id,0)==1){
					price_gb ="0";
					price_dolars = 0;
					pl.extra_info["price_dolars"]="0";
			}
			
			// The last argument is true only for a dollar price that is still unpaid.
			price_star[ac] = new GUIGoldCost(price_gb,0,scrollRectY.width * 0.55f/xp,5 + yp2 * ac + 10, price_dolars > 0);
			
			media_star[ac] = new GUIStars(0,scrollRectY.width * 0.75f/xp,5 + yp2 * ac + 10,pl.average) ;
			
			pijama[ac] = new GUIObject("newGUI/pijama_row",0,0,yp2 * ac ); 
			pijama[ac].rect.width = scrollRectY.width;
			pijama[ac].rect.height = yp2*yp;
			ac++;
		}
		
		// Content height covers every row plus 20: 10 rows give 600 * yp + 20, and an empty list
		// gives just 20.
		scrollRectY2 = new Rect (0, 0,scrollRectY.width, yp2 * ac  * yp  + 20);
		
	}
	
	/// <summary>
	/// Returns type 5 store products for the given role code, or for all roles with "ALL", leaving
	/// out players that already have stats for the user's team in the current saved game.
	/// </summary>
	public Player[] getStarOfRound(string position){
		
		// A role code such as "D" becomes the clause players.rol="D" AND, placed before the fixed
		// conditions.
		if(position!="ALL") position = " players.rol=\"" + position + "\" AND ";
		else position = String.Empty;
		
		String query= "SELECT store_products.* " +
					"FROM store_products INNER JOIN players ON players.id=store_products.id_player " +
					"WHERE " + position +
					"store_products.type=5 AND " +
					"store_products.id_player NOT IN(" +
					"SELECT id FROM players_stats WHERE id_saved_game="+GlobalData.currentcompetition.id +" AND id_team="+team.id+");";
		
		star_players = database.ExecuteQuery(query);
		total_stars = star_players.Rows.Count;
		Player[] bPlayers = new Player[total_stars];
	
		// Each product row is loaded as a Player and kept as extra_info, whose price_dolars,
		// price_gb and icon fields the list reads.
		for(int n=0;n< total_stars;n++){
			bPlayers[n] = Player.loadPlayer(database,int.Parse(star_players.Rows[n]["id_player"]));
			bPlayers[n].extra_info = star_players.Rows[n];
		}
		
		return bPlayers;
	}
	
	/// <summary>
	/// After the base coin-purchase handling, a star purchase marks star_player_&lt;id&gt; in
	/// PlayerPrefs and sets the competition state to Menu.
	/// </summary>
	public override void balonesCallback(){
		base.balonesCallback();
			if(referer_popGoldenBalls=="compra_estrella"){
				PlayerPrefs.SetInt("star_player_"+object_popGoldenBalls,1);
				GlobalData.competition_state = CompetitionState.Menu;	
			}
	}
}

/*
 * Builds and draws the in-game store as a horizontally scrolling row of cards. loadStore sizes a
 * set of parallel arrays with one entry per card. It fills the in-app products that grant golden
 * balls first and then, on the golden-balls tab, the extra free-coins and remove-ads cards through
 * getExtraStoreSlotsCount and loadFreeCoinsSlot. CustomGUI draws each card and routes a buy press
 * by card index either to a product purchase or to the extra slot's action. The static
 * selected_type, shared across instances, picks the tab, and the popups change it before the store
 * is rebuilt.
 */
using UnityEngine;

[System.Serializable]
public class Store : DefaultGUI{
	
	public DefaultGUI.GUIObject [] box;
	public DefaultGUI.GUIObject [] guiteams;
	public Rect[] tit;
	public Rect[] numgold;
	public Rect[] caracteristicas;
	public DefaultGUI.GUIObject[] names;
	public Team[] teams;
	public DefaultGUI.GUIObject[] star;
	public DefaultGUI.GUIObject[] goldenball;
	public DefaultGUI.GUIObject[] icono;
	public DefaultGUI.GUIObject[] buybuttons;
	public DefaultGUI.GUIStars[] averagestar;

	/// <summary>
	/// The tab the store was opened on, saved in CustomStart so that a purchase can return to it.
	/// </summary>
	public static int default_selected_type;
	
	public static int selected_type = 1;
	public static string prev_scene = string.Empty;
	
	/// <summary>
	/// Maps two keys to different literal keys before localising; any other key is localised as it
	/// is.
	/// </summary>
	public string parseName (string n) {
		
		if (n == "strength"){
			return LocaleManager.getLiteral("resistance");
		}else if (n == "income"){
			return  LocaleManager.getLiteral("income bonus");			
		}
		
		return LocaleManager.getLiteral(n);
		
	}
	
	public static int selected_sub_type = 0;
		
	public InAppProduct[] products;
	
	public DefaultGUI.GUIObject [] botons;
	
	public float shrink = 50;

	public Player [] players;

	private int num_extra_slots;

	private int [] extra_slots;
	
	/// <summary>
	/// Codes stored in extra_slots that tell the extra cards apart.
	/// </summary>
	const int EXTRA_SLOT_FREE_COINS = 1;
	const int EXTRA_SLOT_REMOVE_ADS = 5;

	private string [] type_names = new string[]{		
		"golden balls", //0
		"accessories", //1
		"powerups", //2 consumables
		"facilities", //3
		"star players"};//4
	
	public DefaultGUI.GUIPopUp not_enough;
	public bool not_enough_visible = false;
	public DefaultGUI.GUIPopUp not_enough_money;
	public bool not_enough_money_visible = false;
	
	string [] grnames;
	
	string [] numgoldballs;
	
	string [] caracteristicasdesc;

	bool game_rated;
	bool game_liked_facebook;
	bool game_follow_twitter;
	private bool underage;
	
	/// <summary>
	/// Only the golden-balls tab (type 0) has extra cards. This rebuilds extra_slots on each call,
	/// with free coins first when the player is not underage and remove ads next when ads are
	/// enabled; for example, both true gives [1, 5] and a count of 2. Other tabs return 0 and leave
	/// extra_slots unchanged.
	/// </summary>
	public int getExtraStoreSlotsCount(){

		int extra_slots_count = 0;
		
		if (selected_type == 0){			
			int temp_slot = 0;
			if (!underage) temp_slot++;
			if (AdBurst.adsEnabled()) temp_slot++;

			extra_slots = new int[temp_slot];			
			int cur = 0;
			if (!underage){ 
				extra_slots[cur] = EXTRA_SLOT_FREE_COINS;
				cur ++;
			}				
			if (AdBurst.adsEnabled()){ 
				extra_slots[cur] = EXTRA_SLOT_REMOVE_ADS;
				cur ++;
			}

			extra_slots_count = temp_slot;

		}else{			
			extra_slots_count = 0;			
		}
		
		return extra_slots_count;		
		
	}
	
	/// <summary>
	/// i indexes extra_slots, while i + start is the card slot; start is the product count, so
	/// extra cards follow the products. An unknown slot code leaves the texts unset and the icon
	/// path as "store/".
	/// </summary>
	public void loadFreeCoinsSlot(int i, float x, float y, int start){
		
		string icondirectory = string.Empty;
		string button = string.Empty;
		
		int extra_slot = extra_slots[i];
		
		if (extra_slot == EXTRA_SLOT_FREE_COINS){
			icondirectory = "free_coins";
			button = "get_it";
			
			grnames[i+start] = LocaleManager.getLiteral("free_coins");
			
			numgoldballs[i+start] = LocaleManager.getLiteral("free");
			
			caracteristicasdesc[i+start] = LocaleManager.getLiteral("earn coins for free");

			
		}else if (extra_slot == EXTRA_SLOT_REMOVE_ADS){
			icondirectory = "remove_ads";
			button = "remove";

			grnames[i+start] = LocaleManager.getLiteral("REMOVE_ADS");
			
			InAppProduct remove_ads = InAppPayments.getProductByNameID(InAppPayments.remove_ads);
			
			// The remove-ads card shows the store price of that product instead of a coin amount.
			numgoldballs[i+start] = (remove_ads.price);
			
			caracteristicasdesc[i+start] = LocaleManager.getLiteral("remove_all_ads");
			
		}else{
			
		}
		
		goldenball[i+start] = new DefaultGUI.GUIObject("newGUI/golden_ball", TextAnchor.UpperLeft, x + 65, y + 332, null);						
		icono[i+start] = new DefaultGUI.GUIObject("store/"+icondirectory, TextAnchor.UpperLeft, x + 45, y + 50, null);
		buybuttons[i+start] = new DefaultGUI.GUIObject(LocaleManager.getLiteral(button), TextAnchor.UpperLeft,  x + 31, y + 275, default_skin.GetStyle("buttongolden"));

	}
	
	public void loadStore (){

		int i;
		int j;

		num_extra_slots = getExtraStoreSlotsCount();
		int elements = num_extra_slots;
		
		int products_count = 0; 
		// Products are counted first and copied in a second pass, keeping only those that grant
		// golden balls, in list order.
		foreach(InAppProduct p in InAppPayments.ProductsList){
			if (p.monedes > 0) products_count++; //Only golden balls
		}

		//Convert from list to array
		products = new InAppProduct[products_count];
		i=0;
		foreach(InAppProduct p in InAppPayments.ProductsList){
			if (p.monedes > 0){ //Only golden balls
				products[i] = p;
				i++;
			}
		}

		// Card count is extra slots plus products; for example, 3 products and 2 extra slots give
		// 5 cards, with the extras at indices 3 and 4.
		elements+= products_count;

		box = new DefaultGUI.GUIObject[elements];
		
		tit = new Rect[elements];
		numgold = new Rect[elements];
		caracteristicas = new Rect[elements];
		star = new DefaultGUI.GUIObject[elements];
		goldenball = new DefaultGUI.GUIObject[elements];
		icono = new DefaultGUI.GUIObject[elements];
		buybuttons = new DefaultGUI.GUIObject[elements];
		averagestar = new DefaultGUI.GUIStars[elements];

		grnames = new string[elements];
		numgoldballs = new string[elements];
		caracteristicasdesc = new string[elements];
		players = new Player[elements];
		
		not_enough = new DefaultGUI.GUIPopUp(LocaleManager.getLiteral("Buy_item"), LocaleManager.getLiteral("No_enough_golden_balls"), string.Empty, LocaleManager.getLiteral("OK"), false);
		not_enough_money = new DefaultGUI.GUIPopUp(LocaleManager.getLiteral("Buy_item"), LocaleManager.getLiteral("No_enough_money"), string.Empty, LocaleManager.getLiteral("OK"), false);
		
		// Tells the scrolling code how many cards there are.
		scrollCount = elements;

		j = 0;	
		i = 0;
		for( int offset=0; offset<elements; offset++ ){
			
			// Cards are 240 units apart, which matches the scrollWidth set in CustomStart.
			float npos = offset*240;
			float npos2 = 0;
			
			box[offset] = new DefaultGUI.GUIObject("newGUI/menu_store2", TextAnchor.MiddleLeft, npos, npos2, null);
			box[offset].setMargin(-20, -10);
			
			tit[offset] = new Rect (box[offset].rect.xMin+10*xp, box[offset].rect.yMin+5*yp, 310*xp,23*yp);
			numgold[offset] = new Rect (box[offset].rect.xMin+90*xp, box[offset].rect.yMin+6*yp, 150*xp, 680*yp);
			caracteristicas[offset] = new Rect(box[offset].rect.xMin+15*xp, box[offset].rect.yMin+60*yp, 190*xp, 300 * yp);

			star[offset] = new DefaultGUI.GUIObject("newGUI/estrella", TextAnchor.MiddleLeft,  npos + 80, npos2- 55, null);

			averagestar[offset] = new DefaultGUI.GUIStars(TextAnchor.MiddleLeft, npos+40,npos2+220, 0);

			// In this branch i always equals offset, because products fill the first
			// products_count cards.
			if (offset < products_count){ //Products from the InAppPurchases
			
				InAppProduct p = products[i];
				
				goldenball[offset] = new DefaultGUI.GUIObject("newGUI/golden_ball", TextAnchor.MiddleLeft,  npos + 65, npos2 + 332, null);
				icono[offset] = new DefaultGUI.GUIObject(p.icon, TextAnchor.MiddleLeft,  npos + 45, npos2 + 50, null);
				buybuttons[offset] = new DefaultGUI.GUIObject(LocaleManager.getLiteral("BUY"), TextAnchor.MiddleLeft,  npos + 31, npos2 + 275, default_skin.GetStyle("buttongolden"));

				grnames[offset] = LocaleManager.getLiteral("price golden balls", "price_gb", formatNumber(""+p.monedes)); 
				numgoldballs[offset] = ""+p.price;
				
				caracteristicasdesc[offset] = LocaleManager.getLiteral("price golden balls", "price_gb", formatNumber(""+p.monedes));
				
				i++;	
			
			}else{
								
				// j counts extra slots from 0, and loadFreeCoinsSlot writes into card j +
				// products_count, which equals offset.
				loadFreeCoinsSlot(j, npos, npos2, products_count);
				
				j++;					
				
			}

		}

		
	}

	public override void CustomStart (){

		// Any stored value other than 0, including the missing-key default of -1, marks the player
		// as underage, which hides the free-coins card.
		if (PlayerPrefs.GetInt("underage", -1) != 0) underage = true;
		else underage = false;

		//Android Tablets TEST
		underage = true;

		game_rated = PlayerPrefs.GetInt("game_rated", 0) == 1;
		game_liked_facebook = PlayerPrefs.GetInt("game_liked_facebook", 0) == 1;
		game_follow_twitter = PlayerPrefs.GetInt("game_follow_twitter", 0) == 1;

		default_selected_type = Store.selected_type;

		not_enough_visible = false;
		
		title = LocaleManager.getLiteral("Store");
		has_bg = true;
		hasFooter = true;
		title_anim = true;
		
		footerBar.setTexture(2);
		
		has_scrolling = true;
		
		scrollWidth = 240;
		
		scrollLimitLeft = 2; 
		
		scrollOffsetDiff = 120;

		float padding = competition_menu_margin * 2;
		float total_height = Screen.height - (headerBar1.rect.height+footerBar.rect.height) - (380*yp);

		scrollRect = new Rect (padding*xp, 0,
            Screen.width - (2*padding*xp),Screen.height);

		loadStore();

		
		botons = new DefaultGUI.GUIObject[ type_names.Length ];	
		
		float xpos = competition_menu_margin + 30;
		float ypos = (competition_menu_margin /2) + (headerBar1.rect.height/yp);
		
		// Five tab buttons, 170 units apart, one for each type_names entry.
		for( int i = 0 ; i < 5 ; i ++ ){
			botons[i] = new DefaultGUI.GUIObject(LocaleManager.getLiteral(type_names[ i ]), TextAnchor.MiddleLeft, xpos+i*170, ypos, default_skin.GetStyle("buttontactic"));
		}
		
		back_button = "main_menu";
		
		// A tutorial step highlights the first buy button only when the store is on the tab that
		// step teaches.
		if (TutorialBeginner.current_tutorial == TutorialBeginner.TUTORIAL_POWERUP_BOTAS && Store.selected_type == 1){
			buybuttons[0].setTutorial(true, tutorial_state, 23*xp, 90*yp);
			setTutorialText(TutorialBeginner.getStringTutorial(string.Empty, TutorialBeginner.TUTORIAL_POWERUP_BOTAS));
		}
		else if (TutorialBeginner.current_tutorial == TutorialBeginner.TUTORIAL_MEJORAR_INSTALACIONES && Store.selected_type == 3){
			buybuttons[0].setTutorial(true, tutorial_state, 23*xp, 90*yp);
			setTutorialText(TutorialBeginner.getStringTutorial(string.Empty, TutorialBeginner.TUTORIAL_MEJORAR_INSTALACIONES));
		}
		else if (TutorialBeginner.current_tutorial == TutorialBeginner.TUTORIAL_ESTRELLAS && Store.selected_type == 4){
			botPrev.setTutorial(true, tutorial_state);		
		}
		
		// Starting position: with scrollLimitLeft 2, scrollWidth 240 and scrollOffsetDiff 120 this
		// is -360 * xp, and scrollOffset is set to the same value so the view starts there without
		// animating.
		scrollDest = -scrollLimitLeft * (scrollWidth * xp) + scrollOffsetDiff * xp;
		scrollOffset = scrollDest; 
		
	}

	public override void startAnimUpdate (float size){
		
	}

	public override void CustomUpdate (){
	
	}

	public override void CustomGUI (){
		
		// Cards are disabled while a popup shows; GUI.enabled is restored after endScroll so the
		// popup buttons still respond.
		if (not_enough_visible || not_enough_money_visible) GUI.enabled = false;
		
		startScroll();

		int j=0;
		
		for( int offset=0; offset<box.Length; offset++ ){
			
			box[offset].draw();
				
			if(selected_type == 3)
				star[offset].draw();

			goldenball[offset].draw();

			GUI.Label(tit[offset] , grnames[offset], default_skin.GetStyle("leftlabelwhite"));
			
			// The first products.Length cards show the live product price; the rest use the text
			// set in loadStore.
			if (j < products.Length){
				GUI.Label(numgold[offset] , products[j].price, default_skin.GetStyle("leftlabelwhite"));
				j++;
			}else{
				GUI.Label(numgold[offset] , numgoldballs[offset], default_skin.GetStyle("leftlabelwhite"));				
			}
			
			GUI.Label(caracteristicas[offset], caracteristicasdesc[offset] , default_skin.GetStyle("centeredlabel"));
			
			icono[offset].draw();

			if (selected_type == 4)
				averagestar[offset].draw();

			bool show_button = true;

			// On the star players tab, the buy button is hidden for a player who is already in the
			// user's team.
			if (selected_type == 4 && players[offset] != null && players[offset].id_team_new == GlobalData.currentcompetition.user_team)
				show_button = false;

			if(show_button && buybuttons[offset].button()){

				// Any buy press reports success for the facilities tutorial step.
				TutorialBeginner.successTutorialState(TutorialBeginner.TUTORIAL_MEJORAR_INSTALACIONES);

				if( Store.selected_type == 0 ){

					// Extra cards sit after the products, so a card index at or past box.Length -
					// num_extra_slots maps to extra_slots[offset - empty_slots].
					int empty_slots = box.Length - num_extra_slots;
					if (offset >= empty_slots){

						int extra_slot = extra_slots[offset - empty_slots];

						if (extra_slot == EXTRA_SLOT_FREE_COINS){
							AdBurst.showOfferwall();
						}else if (extra_slot == EXTRA_SLOT_REMOVE_ADS){

							InAppPayments.requestPurchase(InAppPayments.remove_ads);

							// After requesting the remove-ads purchase, the store reopens the last
							// store scene.
							DefaultGUI.jumpScene(DefaultGUI.lastSceneStore, true); 
						}else{

						}

						// Rebuilt so that the extra slots reflect the current ad and underage
						// state.
						loadStore();

					}else{
						
						InAppPayments.requestPurchase(products[offset].name_id);

						// If the store was opened on the golden-balls tab, it closes after the
						// purchase request; otherwise it restores the original tab and rebuilds.
						if (default_selected_type == 0){

							goBack ();

						}else{				
							
							selected_type = default_selected_type;		
							
							loadStore ();
							
						}						
						
					}				
					
				}	
				
			}
			
		}

		endScroll();
		
		GUI.enabled = true;
		
		if (not_enough_visible){

			not_enough.draw();

			if (not_enough.buttonNO()){
				not_enough_visible = false;
				// Confirming the not-enough-golden-balls popup switches to the golden-balls tab
				// and rebuilds the store.
				selected_type = 0;
				loadStore ();
			}
			
		}else if (not_enough_money_visible){

			not_enough_money.draw();

			if (not_enough_money.buttonNO()){
				not_enough_money_visible = false;
				
				// Switches to type 5, which has no tab button; loadStore then adds no extra slots,
				// since only type 0 has them.
				selected_type = 5;

				loadStore ();
			}
			
		}
	
	}
	
	public void purchaseItem(int i){
		
	}
		
	public override void CustomPostGUI(){

		// The back button also completes the star-players tutorial step.
		if (botPrev.button()){
			TutorialBeginner.successTutorialState(TutorialBeginner.TUTORIAL_ESTRELLAS);	
			goBack();
		}				

	}	

	public override void goBack (){
		
		// Plays the button animation, then a coroutine jumps to the previous scene.
		fireButtonAnim("prev", botPrev.rect);
		
		StartCoroutine(jumpSceneCoLast());
	}	
	
}

/*
 * Catalog of in-app products and the logic that grants them. requestPurchase either starts a
 * native purchase through mobileIntegration or, for products priced "0" or in test mode, grants at
 * once. Update polls the native layer once per real-time second and routes the reported state and
 * SKU to the complete, cancel, error or restore callback, and successful results reach
 * inAppbillingCallback. That method applies the reward for each product, writes unlock flags to
 * PlayerPrefs and sets permanent products' price to "0" so later requests skip the store. Start
 * loads store prices before asking for earlier purchases to be restored, and ProductsList is
 * static state shared by all of these.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class InAppProduct
{
	public int id;
	public string name_id;
	public string name_literal;
	public string desc_literal;
	/// <summary>
	/// Display price. Every entry starts as "..." and retrieveInAppPrices replaces it with the
	/// store price, while a value of "0" makes requestPurchase grant without the store.
	/// </summary>
	public string price;
	public string icon;
	/// <summary>
	/// Permanent products are the ones sent to initInapps in the second JSON list.
	/// </summary>
	public bool permanent;
	/// <summary>
	/// Coins granted. It matches the amounts hard-coded in inAppbillingCallback.
	/// </summary>
	public int monedes;
	/// <summary>
	/// Player database id unlocked by the product, or 0 for products that unlock no player.
	/// </summary>
	public int player_id;


	public InAppProduct(int i, string nid,string n, string d, string p, string ic, bool per, int m, int pid)
	{
		id = i;
		name_id = nid;
		name_literal = n;
		desc_literal = d;
		price = p;
		icon = ic;
		permanent = per;
		monedes = m;
		player_id = pid;
	}
}

[System.Serializable]
public class InAppPayments : MonoBehaviour
{
	// Response states
	public const int STATE_COMPLETE_OK = 0;
	public const int STATE_PENDING = 1;
	public const int STATE_COMPLETE_CANCEL = 2;
	public const int STATE_COMPLETE_FAIL = 3;
	public const int STATE_COMPLETE_RESTORE = 4;
	public int previousTime = 0;
	public static int lastCompletePaymentAmount = 0;

	
	private static InAppPayments instance = null;
	/// <summary>
	/// Last state read from mobileIntegration in Update, one of the STATE_ constants.
	/// </summary>
	public static int responseCode = STATE_PENDING;
	/// <summary>
	/// SKU reported alongside responseCode. For the restore state it holds a JSON array of product
	/// ids.
	/// </summary>
	public static string skuCode = string.Empty;

	public static string increase_limit = "com.zalrizo.strikersoccer2.android.rowgplay.increase_limit";

	public static string buy_2000_coins = "com.zalrizo.strikersoccer2.android.rowgplay.1000_coins";
	public static string buy_5000_coins = "com.zalrizo.strikersoccer2.android.rowgplay.3000_coins";
	public static string buy_12000_coins = "com.zalrizo.strikersoccer2.android.rowgplay.10000_coins";
	public static string buy_28000_coins = "com.zalrizo.strikersoccer2.android.rowgplay.25000_coins";
	public static string buy_62000_coins = "com.zalrizo.strikersoccer2.android.rowgplay.60000_coins";

	public static string star_player_2018 = "com.zalrizo.strikersoccer2.android.rowgplay.star_player_2018";
	public static string star_player_10 = "com.zalrizo.strikersoccer2.android.rowgplay.star_player_10";
	public static string star_player_32 = "com.zalrizo.strikersoccer2.android.rowgplay.star_player_32";
	public static string star_player_5956 = "com.zalrizo.strikersoccer2.android.rowgplay.star_player_5956";

	public static string refill_games = "com.zalrizo.strikersoccer2.android.rowgplay.refill_games";

	public static string compra_editor = "com.zalrizo.strikersoccer2.android.rowgplay.team_edit";

    public static string remove_ads = "com.zalrizo.strikersoccer2.android.rowgplay.remove_ads";


	/// <summary>
	/// Products are sent to the store in this order by retrieveInAppPrices. Lookups return the
	/// first match, so name_id values must stay distinct.
	/// </summary>
	public static InAppProduct[] ProductsList = {			
		new InAppProduct(1,increase_limit,"inapp_increase_limit_title","inapp_increase_limit_desc","...","inapp/limit_increase",true,0,0),
		
		new InAppProduct(2,buy_2000_coins,"2000_coins","2000_coins_desc","...","store/golden_01",false,1000,0),
		new InAppProduct(3,buy_5000_coins,"5000_coins","5000_coins_desc","...","store/golden_02",false,3000,0),
		new InAppProduct(4,buy_12000_coins,"12000_coins","12000_coins_desc","...","store/golden_03",false,10000,0),
		new InAppProduct(5,buy_28000_coins,"28000_coins","28000_coins_desc","...","store/golden_04",false,25000,0),
		new InAppProduct(6,buy_62000_coins,"62000_coins","62000_coins_desc","...","store/golden_05",false,60000,0),
		new InAppProduct(13,star_player_2018,"Gareth Beil","inapp_buy_player_desc","...","store/icon_bale",true,0,1423),
		new InAppProduct(22,star_player_10,"Leo Nessi","inapp_buy_player_desc","...","store/icon_messi",true,0,1013),
		new InAppProduct(23,star_player_32,"Cristiano Romualdo","inapp_buy_player_desc","...","store/icon_cristianoronaldo",true,0,1419),
		new InAppProduct(26,star_player_5956,"Neynar","inapp_buy_player_desc","...","store/icon_neymar",true,0,1015),

		new InAppProduct(28,refill_games,"inapp_fill_games_title","inapp_fill_games_desc","...","inapp/no_game",false,0,0),
		new InAppProduct(29,compra_editor,"compra_editor_title","compra_editor_desc","...","inapp/editor",true,0,0),
        new InAppProduct(30,remove_ads,"REMOVE_ADS","remove_all_ads","...","inapp/remove_ads",true,0,0)
	};
	
	/// <summary>
	/// Name id of the last product handled with STATE_COMPLETE_OK, set even for ids that match no
	/// grant branch.
	/// </summary>
	public static string lastCompletePaymentCode = string.Empty;
	
	/// <summary>
	/// The store is used only when the price is not "0" and test mode is off. A product made free
	/// by a permanent unlock, or any product in test mode, goes straight to
	/// purchaseCompleteCallback.
	/// </summary>
	public static void requestPurchase(string name)
	{
		if(getInAppProduct(name).price != "0" && !GlobalData.TestMode)
		{
			responseCode = STATE_PENDING;
			mobileIntegration.startPurchaseInApp(name);
		}
		else
		{
			purchaseCompleteCallback(name);
		}
	}

	/// <summary>
	/// Tells the native layer the state was consumed, logs an analytics event, then grants the
	/// product.
	/// </summary>
	public static void purchaseCompleteCallback(string productId)
	{
		mobileIntegration.unityMessageRead();
		mobileIntegration.trackEvent("iap", "purchase complete",productId,1);
		inAppbillingCallback(productId, STATE_COMPLETE_OK);	
	}

	/// <summary>
	/// Cancel and error only log the event and reset responseCode locally; nothing is granted.
	/// </summary>
	public static void purchaseCancelledCallback(string productId)
	{
		mobileIntegration.unityMessageRead();
		mobileIntegration.trackEvent("iap", "purchase cancel",productId,1);
		responseCode = STATE_PENDING;
	}
	
	public static void purchaseErrorCallback(string productId)
	{
		mobileIntegration.unityMessageRead();
		mobileIntegration.trackEvent("iap", "purchase error",productId,1);
		responseCode = STATE_PENDING;
	}


	/// <summary>
	/// productList is a JSON array of product ids. Each id is granted with restore set, which stops
	/// the editor unlock from changing scene.
	/// </summary>
	public static void purchaseRestoreCallback(string productList)
	{
		mobileIntegration.unityMessageRead();
		UnityScript.Lang.Array list = (UnityScript.Lang.Array) JSONParse.JSONParse(productList);
		for(int i = 0; i< list.Count; i++)
		{
			mobileIntegration.trackEvent("iap", "purchase restore",(string) list[i],1);
			inAppbillingCallback((string) list[i], STATE_COMPLETE_OK, true);

		}
	}

	/// <summary>
	/// Returns the first product whose player_id matches, or null. A playerId of 0 matches
	/// increase_limit, the first product that unlocks no player.
	/// </summary>
	public static InAppProduct getInAppProductPlayer(int playerId)
	{
		foreach(InAppProduct p in ProductsList)
		{
			if(p.player_id == playerId) return p;
		}

		return null;
	}


	public static InAppProduct getInAppProduct(string productId)
	{
		foreach(InAppProduct p in ProductsList)
		{
			if(p.name_id == productId) return p;
		}
		
		return null;
	}
	
	/// <summary>
	/// Non-restore grant, the same as passing restore false.
	/// </summary>
	public static void inAppbillingCallback(string code, int result)
	{
		inAppbillingCallback(code, result, false);
	}

	/// <summary>
	/// Only STATE_COMPLETE_OK grants anything; other results return with no effect. prod is the
	/// catalog entry for code, and only the increase_limit and star player branches read it.
	/// </summary>
	public static void inAppbillingCallback(string code, int result, bool restore)
	{
		if(code == null) return;
		InAppProduct prod = getInAppProduct(code);
		if (result == STATE_COMPLETE_OK)
		{
			if(code == buy_2000_coins)
			{			
				// Coin amounts equal the monedes of the matching ProductsList entry, e.g. 1000 for
				// buy_2000_coins. The amount is kept in lastCompletePaymentAmount before the
				// rewards menu shows it.
				lastCompletePaymentAmount = 1000;
				DefaultGUI.gb_rewards_menu.showBalones(lastCompletePaymentAmount,"gf_purchased","_inapp");
			}
			else if(code == buy_5000_coins)
			{			
				lastCompletePaymentAmount = 3000;
				DefaultGUI.gb_rewards_menu.showBalones(lastCompletePaymentAmount,"gf_purchased","_inapp");
			}
			else if(code == buy_12000_coins)
			{			
				lastCompletePaymentAmount = 10000;
				DefaultGUI.gb_rewards_menu.showBalones(lastCompletePaymentAmount,"gf_purchased","_inapp");
			}
			else if(code == buy_28000_coins)
			{			
				lastCompletePaymentAmount = 25000;
				DefaultGUI.gb_rewards_menu.showBalones(lastCompletePaymentAmount,"gf_purchased","_inapp");
			}
			else if(code == buy_62000_coins)
			{			
				lastCompletePaymentAmount = 60000;
				DefaultGUI.gb_rewards_menu.showBalones(lastCompletePaymentAmount,"gf_purchased","_inapp");
			}
			else if(code == increase_limit)
			{
				// Permanent unlock. It raises the games limit to 10, sets price to "0" so
				// requestPurchase grants directly next time, and stores a PlayerPrefs flag under
				// the product id.
				GlobalData.setGamesLeftLimit(10);
				prod.price = "0";
				PlayerPrefs.SetInt(code,1);
			}
			else if(code.Contains("star_player_")){
				int pid = prod.player_id;

				Player star_player = Player.loadPlayer(GlobalData.database,pid);
				// The player is moved into the saved game only when a competition is active. Stats
				// are loaded, then the stats row is assigned to the user team with lineup set to
				// the number of rows that team already has (18 existing rows gives lineup 18), and
				// the cached texture is removed.
				if(GlobalData.currentcompetition != null)
				{
					star_player.loadStats(GlobalData.database, GlobalData.currentcompetition.id,0);
					DataTable results = GlobalData.database.ExecuteQuery("select count(*) as cn from players_stats where id_team="+GlobalData.currentcompetition.user_team+" and id_saved_game="+GlobalData.currentcompetition.id+";");

					GlobalData.database.ExecuteNonQuery("update players_stats set id_team="+GlobalData.currentcompetition.user_team+", lineup="+results.Rows[0]["cn"]+" where id="+star_player.id+" and id_saved_game="+GlobalData.currentcompetition.id+";");
					
					PlayerCustomization.removeTexturePlayer(star_player,GlobalData.currentcompetition.id);
				}

				PlayerPrefs.SetInt(code,1);
				prod.price = "0";

				Missions.addMission(Missions.buy_player,1);

			}
			else if(code == refill_games)
			{
				GlobalData.addGamesLeft();
				Application.LoadLevel(Application.loadedLevelName);
			}
			else if(code == compra_editor)
			{
				PlayerPrefs.SetInt("editor_unlocked",1);
				// A restored editor purchase only sets the flag. A fresh purchase also switches to
				// editor state and opens competition selection.
				if(!restore)
				{
					GlobalData.state = GameState.Editor;
					DefaultGUI.jumpScene("select_competition");
				}
			}
			else if(code == remove_ads)
			{
				AdBurst.disableAds();
			}


			lastCompletePaymentCode = code;
		}
	}
	
	// ------------------------------------------------------------------------
	// NAME : getInstance()
	// DESC : Singleton pattern implementation
	// ------------------------------------------------------------------------
	public static InAppPayments GetInstance()
	{
		return instance;
	}

	// Singleton pattern implementation
	public virtual void Awake()
	{
		// First we check if there are any other instances conflicting
		if( instance != null && instance != this )
		{
			// If that is the case, we destroy other instances
			GameObject.Destroy( gameObject );
		}
		else
		{
			// Here we save our singleton instance
			instance = this;
			
			// Furthermore we make sure that we don't destroy between scenes (this is optional)
			MonoBehaviour.DontDestroyOnLoad( gameObject );
		}
	}

	/// <summary>
	/// Prices and product lists are registered with initInapps before restorePurchases is
	/// requested.
	/// </summary>
	public virtual void Start()
	{
		retrieveInAppPrices();
		mobileIntegration.restorePurchases();
	}
	
	

	// Update is called once per frame
	public virtual void Update()
	{
		// Polls at most once per whole second of real time. At realtimeSinceStartup 3.7 with
		// previousTime 2, floor 3 is greater, so it polls and stores 3; later frames before 4.0
		// skip.
		if(Mathf.Floor(Time.realtimeSinceStartup) > previousTime)
		{
			previousTime = (int) Mathf.Floor(Time.realtimeSinceStartup);

			responseCode = mobileIntegration.getResponseState();
			skuCode = mobileIntegration.getSKU();
			
			// STATE_PENDING does nothing. Each other state calls its own callback with skuCode.
			switch(responseCode)
			{
				case STATE_PENDING:
				break;
				
				case STATE_COMPLETE_OK:
					purchaseCompleteCallback(skuCode);
				break;
				
				case STATE_COMPLETE_CANCEL:
					purchaseCancelledCallback(skuCode);
				break;
				
				case STATE_COMPLETE_FAIL:
					purchaseErrorCallback(skuCode);
				break;
				
				case STATE_COMPLETE_RESTORE:
				purchaseRestoreCallback(skuCode);	
				break;
			}
		}
	}

	

	/// <summary>
	/// Same first-match lookup by name_id as getInAppProduct, returning null when nothing matches.
	/// </summary>
	public static InAppProduct getProductByNameID(string name_id)
	{
		for(int i = 0; i < ProductsList.Length; i++)
		{
			if(ProductsList[i].name_id == name_id)
			{
				return ProductsList[i];
			}
		}

		return null;
	}


	/// <summary>
	/// Builds two JSON string arrays of name ids, one of all products and one of permanent products
	/// only, and passes both to initInapps with a plain array. A comma is added only once the text
	/// is longer than 2 characters: before the first id it is just "[", length 1, and after it at
	/// least 3. The reply maps ids to price strings. Ids missing from it keep their current price,
	/// and an empty reply changes nothing.
	/// </summary>
	public virtual void retrieveInAppPrices ()
	{

		string[] names;
		string all_names_json = "[";
		string no_pay_all_names_json = "[";

		names = new string[ProductsList.Length];

		for(int i = 0; i < ProductsList.Length; i++)
		{
			names[i] = ProductsList[i].name_id;
			
			if(all_names_json.Length > 2) all_names_json += ",";
			all_names_json += "\""+ProductsList[i].name_id+"\"";

			if(ProductsList[i].permanent)
			{
				if(no_pay_all_names_json.Length > 2) no_pay_all_names_json += ",";
				no_pay_all_names_json += "\""+ProductsList[i].name_id+"\"";
			}

		}

		all_names_json += "]";
		no_pay_all_names_json += "]";

		string json_prices = mobileIntegration.initInapps(all_names_json, no_pay_all_names_json, names);
		
		if(json_prices != string.Empty)
		{			
			Hashtable json = (Hashtable) JSONParse.JSONParse(json_prices);
			
			for(int i = 0; i < ProductsList.Length; i++)
			{
				if(json.Contains(ProductsList[i].name_id))
				{
					ProductsList[i].price = (string) json[ProductsList[i].name_id];
				}
			}
		}

		
	}


	public virtual void Main (){}
}

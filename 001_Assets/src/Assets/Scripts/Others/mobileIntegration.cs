/*
 * Static bridge between the game and the hosting Android activity, plus a Java analytics tracker.
 * inicializar runs once: it attaches the thread to JNI, caches the Unity player activity in
 * currentActivity, builds androidTracker, and then sends the store URL through initGame. The event
 * helpers funnel into trackEvent. Ads, in-app billing, games sign-in, leaderboards, achievements
 * and images work by forwarding calls to methods on the cached activity. Most of those forwards
 * use currentActivity without a null check, so inicializar, initBurstly or initInapps must run
 * first. Display metrics and the cross-promotion banner are fetched on demand into static fields
 * that other code reads.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Vectrosity;
using UnityEngine;
using fastJSON;
public class mobileIntegration
{
	// Analytics constants
	public const string PREFS_NAME = "StrikerSoccer2";
	/// <summary>
	/// This is the default store link; inicializar overwrites it with its url argument before
	/// initGame hands it to the tracker.
	/// </summary>
	public static string MARKET_URL = "market://details?id=com.melrotia.strikersoccer2";
	public const string ANALYTICS_KEY = "ANALYTICS_KEY_PLACEHOLDER";

	public static string PRODUCT_ID = "25";	//crosspromotion id

	public const string BANNERS_KEY = "BANNERS_KEY_PLACEHOLDER";	// banners service key

	/// <summary>
	/// This stays null until inicializar runs. The tracking methods test it and skip the Java call
	/// while it is null.
	/// </summary>
	public static AndroidJavaObject androidTracker;

	/// <summary>
	/// Set by inicializar, initBurstly or initInapps. The billing, games and image methods call it
	/// directly and throw NullReferenceException if none of those has run.
	/// </summary>
	public static AndroidJavaObject currentActivity;

	public static bool initialized = false;		// set if inicializar has been called

	public static bool banners_initialized = false;

	/// <summary>
	/// Reference time, in seconds since startup, that autoHideAd measures elapsed time against.
	/// </summary>
	public static float ad_time = 0;
	/// <summary>
	/// Once autoHideAd sets this to true, it will not hide the banner again.
	/// </summary>
	public static bool bannerHidden = false;
	
	//cross-promotion
	public static string id_banner = "";
	/// <summary>
	/// Filled together with id_banner from a successful cross-promotion response. An empty
	/// id_banner means there is no banner to promote.
	/// </summary>
	public static string titulo = "";
	public static string descripcion = "";
	
	public static bool isLite = false;
	
	// Initializes Analytics
	public static void inicializar(string url, bool lite)
	{
		// Repeated calls do nothing, so the url and lite values of the first successful call are
		// the ones kept.
		if (!initialized) {
			MARKET_URL = url;
			
			isLite = lite;

			// The calling thread must be attached to the JVM before any AndroidJavaClass or
			// AndroidJavaObject is created on it.
			AndroidJNI.AttachCurrentThread();

			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

			// The tracker is built from the activity, the preferences name and the analytics key.
			// initGame below calls it, so this must come first.
			androidTracker = new AndroidJavaObject("com.melrotia.androidtracker.Alerts", currentActivity, PREFS_NAME, ANALYTICS_KEY);

			initGame();
			
			// This is set only after initGame returns, so if a Java call throws, a later call
			// repeats the whole setup.
			initialized = true;
		}
	}

	/// <summary>
	/// Fetches the activity on its own, so it can run before inicializar, and it leaves
	/// currentActivity set for the other forwarding methods.
	/// </summary>
	public static void initBurstly(){
		AndroidJNI.AttachCurrentThread();
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

		currentActivity.Call("initBurstly");
	}

	public static void initGame()
	{
		// The store URL goes in the fifth argument with empty strings in the other slots, so
		// MARKET_URL must already hold the value given to inicializar.
		androidTracker.Call("initialize",string.Empty,string.Empty,string.Empty,string.Empty,MARKET_URL,"Changelog v.",string.Empty);
	}

	public static void createNotification(string tickerText,string contentTitle,string contentText,long offset_seconds)
	{

	}

	// Track a page view
	public static void trackPageView(string page)
	{
		// The tracker call is skipped before inicializar, but the logEvent call below runs every
		// time.
		if(androidTracker!= null){
			androidTracker.Call("trackPageView",page);
		}

		FlurryIOS.logEvent(page);
	}

	// These are specialized versions of trackEvent for specific game actions
	public static void trackUIEvent(string action, string label, long valor)
	{
		trackEvent("ui_action", action, label, valor);
	}

	/// <summary>
	/// Coin spend, coin reward and purchase events share the category coins and differ only by
	/// action.
	/// </summary>
	public static void trackCoinsSpendEvent(string label, long valor)
	{
		trackEvent("coins", "coin_spend", label, valor);
	}

	public static void trackCoinsRewardEvent(string label, long valor)
	{
		trackEvent("coins", "coin_reward", label, valor);
	}

	public static void trackInAppPurchaseEvent(string label, long valor)
	{
		trackEvent("coins", "inapp_purchase", label, valor);
	}

	public static void trackMatchPlayedEvent(string label, long valor)
	{
		trackEvent("game", "match", label, valor);
	}

	public static void trackGameResultEvent(string difficulty, int goals_1, int goals_2)
	{
		// Goals are compared from the first side's view: 3-1 gives win, 2-2 gives draw, and 0-1
		// gives lose. The outcome is sent as the label, with the difficulty as the action and a
		// value of 0.
		string result = "win";
		if (goals_1 > goals_2) {
			result = "win";
		} else if (goals_1 == goals_2) {
			result = "draw";
		} else {
			result = "lose";
		}
		trackEvent("game_result", difficulty, result, 0);
	}

	// Analytics wrappers
	public static void trackEvent(string category, string action, string label, long valor)
	{
	// The Java tracker is optional here, but logEventWithParams always runs and receives no valor.
	if(androidTracker!= null){
			androidTracker.Call("trackEvent",category,action,label,valor);
		}

		FlurryIOS.logEventWithParams(category,action,label);
	}

	public static void trackStop() 
	{
		if(androidTracker!= null){
			androidTracker.Call("trackStop");
		}
	}

	public static bool getAdsEnabled() {
		return true;
	}

	public static void showAd() {
	}

	public static void showInterstitial() {
			AdBurst.showInterstitialAndHideWhenFinish();
	}

	public static void showOfferWall() {
		AdBurst.showOfferwall();
	}

	/// <summary>
	/// Unlike the rest of the class, this is an instance method. int.Parse throws FormatException
	/// on a non-numeric string, and then no balls are added.
	/// </summary>
	public void addBurstlyCoins(string coins){
		GlobalData.addGoldenBalls(int.Parse(coins));
	}

	public static void autoHideAd(float time_hide) {
		if (currentActivity != null && AdBurst.adsEnabled()) {
			// Uses real time, so the count keeps going while Time.timeScale is zero. Example:
			// ad_time 10, now 25, time_hide 12 gives 15 > 12, so the banner is hidden once.
			float dif_time = Time.realtimeSinceStartup - ad_time;
			if (dif_time > time_hide && !bannerHidden) {
				bannerHidden = true;
				hideAd();
			}
		}
	}

	public static void hideAd() {
		// Both ad calls need a cached activity and ads enabled in AdBurst; otherwise they do
		// nothing.
		if (currentActivity != null && AdBurst.adsEnabled()) {
			currentActivity.Call("hideAd");
		}
	}
	
	public static void disableAds() {
		if (currentActivity != null && AdBurst.adsEnabled()) {
			currentActivity.Call("disableAds");
		}
	}

	/* INFO PHONE */
	public static float Density { get; protected set; }		// The logical density of the display
	    
	public static int DensityDPI { get; protected set; }		// The absolute density expressed as dots-per-inch. 
	public static int HeightPixels { get; protected set; }		// The absolute height of the display in pixels. 
	public static int WidthPixels { get; protected set; }		// The absolute width of the display in pixels. 
	public static float ScaledDensity { get; protected set; }	// A scaling factor for fonts displayed on the display. 
	public static float XDPI { get; protected set; }			// The exact physical pixels per inch of the screen in the X dimension. 
	public static float YDPI { get; protected set; }			// The exact physical pixels per inch of the screen in the Y dimension. 
	/// <summary>
	/// Gives the physical width in inches, and the setter discards any value. Example: 1080 px at
	/// 440 dpi gives about 2.45. Before DisplayMetricsAndroid fills the fields both are zero, and
	/// the float division yields NaN.
	/// </summary>
	public static float RealSizeX { get { return (float)WidthPixels/XDPI; } protected set {} }	// The real size of the display X = WidthPixels/XDPI
	public static float RealSizeY { get { return (float)HeightPixels/YDPI; } protected set {} }	// The real size of the display Y = HeightPixels/YDPI
	
	/// <summary>
	/// Android Only - Queries the display to determine the display dimensions via DisplayMetrics.
	/// </summary>
	public static void DisplayMetricsAndroid() {
		// On other platforms the properties keep their earlier values, which start at zero.
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}

		// The using chain disposes every Java reference, including the activity, once the metrics
		// have been copied into the static properties.
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaClass displayClass = new AndroidJavaClass("android.util.DisplayMetrics"))
		using (AndroidJavaObject displayObj = new AndroidJavaObject("android.util.DisplayMetrics"))
		using (AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
		using (AndroidJavaObject windowManager = activity.Call<AndroidJavaObject>("getWindowManager"))
		using (AndroidJavaObject defaultDisplay = windowManager.Call<AndroidJavaObject>("getDefaultDisplay")) {
			// getMetrics fills displayObj in place, so the fields can only be read after this
			// call.
			defaultDisplay.Call("getMetrics", displayObj);
			Density = displayObj.Get<float>("density");
			DensityDPI = displayObj.Get<int>("densityDpi");
			HeightPixels = displayObj.Get<int>("heightPixels");
			WidthPixels = displayObj.Get<int>("widthPixels");
			ScaledDensity = displayObj.Get<float>("scaledDensity");
			XDPI = displayObj.Get<float>("xdpi");
			YDPI = displayObj.Get<float>("ydpi");
		}
	}

	public static string GetCrossPromotionPlatform() {
		// Example: RuntimePlatform.Android becomes android, which is sent as the platform query
		// value.
		return Application.platform.ToString().ToLower();
	}

	// Cross-promotion
	public static void GetCrossPromotion() {
		try{
		// The query carries the product id, the action impresion and the platform, and the
		// response text is parsed as JSON.
		string result = HTTPRequest.getResponse (GlobalData.promo_url + "banner_server.php?id_producto=" + PRODUCT_ID + "&accion=impresion"+"&platform="+GetCrossPromotionPlatform());
		bool success = false;
		// The cast throws if the JSON root is not an object, and the catch below then clears
		// id_banner.
		Dictionary<string, object> decodedDict = (Dictionary<string, object>)fastJSON.JsonParser.JsonDecode (result, ref success);
		// success is tested first, so codigo is read only from a parsed result. A missing key
		// throws and lands in the catch.
		if (success && decodedDict ["codigo"].ToString () == "1") {
			id_banner = decodedDict["id_banner"].ToString();
			titulo = decodedDict["titulo"].ToString();
			descripcion = decodedDict["descripcion"].ToString();

			// A PlayerPrefs flag per banner id records whether that banner was already promoted on
			// this device. The first sighting sets the flag and keeps id_banner; later sightings
			// clear it.
			int shown = PlayerPrefs.GetInt("CrossPromoShown"+id_banner,0);
			if (shown == 0){
				PlayerPrefs.SetInt("CrossPromoShown"+id_banner,1);
				// Save writes the flag now rather than waiting for Unity's save on quit.
				PlayerPrefs.Save();
			}else{
				// banner already shown, so it is not promoted again
				id_banner = "";
			}
			}
		} 
		catch (Exception e) {
			// Any failure, whether network or parsing, leaves id_banner empty; titulo and
			// descripcion may still hold earlier text.
			id_banner = "";
		}
    }
	
	public static void setLogroMobile(string code) {
	}
	
	//in-app billing
	public static string initInapps(string ent, string permanent, string[] ids) {
		// Fetches the activity lazily, so billing can be set up before inicializar.
		if (currentActivity == null) {
			AndroidJNI.AttachCurrentThread();
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		}
		
		string result = "";
		
		// The activity's string result is returned unchanged.
		result = currentActivity.Call<string>("setProductsIAB", ent, permanent);
		
		return result;
	}
	
	public static void startPurchaseInApp(string name) {
		currentActivity.Call("purchaseIAB",name);
	}
	
	public static int getResponseState() {
		int result = -1;
		
		result = currentActivity.Call<int>("getResponseStateIAB");
		
		return result;
	}
	
	public static string getSKU() {
		string result = "";

		result = currentActivity.Call<string>("getSKU");
		
		return result;
	}
	
	public static void restorePurchases() {
		currentActivity.Call("restorePurchasesIAB","");
	}
	
	public static void unityMessageRead() {
		currentActivity.Call("unityMessageReadIAB");
	}
	
	//Google Games
	public static bool isLoggedGames() {
		return currentActivity.Call<bool>("isSignedIn");
	}
	
	public static void signInGames() {
		currentActivity.Call("signInGames");
	}
	
	public static void signOutGames() {
		currentActivity.Call("signOutGames");
	}
	
	public static void showLeaderboardsGames(string lid) {
		currentActivity.Call("showLeaderboardsGames", lid);
	}
	
	public static void showAchievementsGames() {
		currentActivity.Call("showAchievementsGames");
	}
	
	public static void sendScoreGame(int score, string lid) {
		// The Java side receives the leaderboard id first and the score second, the reverse of
		// this method's parameters.
		currentActivity.Call("sendScoreGame",lid,score);
	}
	
	public static void sendAchievementGame(string name) {
		currentActivity.Call("sendAchievementGame",name);
	}
		
	public static void sendIncrementalAchievementGame(string name, int val) {
		currentActivity.Call("sendIncrementalAchievementGame",name,val);
	}

	public static string getShowNameGame() {
		return currentActivity.Call<string>("getShowNameGame");
	}
	
	public static string getAvatarUrlGame(bool highres) {
		return currentActivity.Call<string>("getAvatarUrlGame",highres);
	}
	
	public static string getLeaderboardsDataTopGame() {
		return currentActivity.Call<string>("getLeaderboardsDataTopGame");
	}
	
	public static string getLeaderboardsDataCenteredGame() {
		return currentActivity.Call<string>("getLeaderboardsDataCenteredGame");
	}
	
	public static string getLeaderboardMetaDataFriendsGame() {
		return currentActivity.Call<string>("getLeaderboardMetaDataFriendsGame");
	}
	
	//fetch new image
	public static void fetchNewImageGame(string location) {
		currentActivity.Call("fetchNewImageGame",location);
	}
	
	public static bool isLoadedImageGame(string location) {
		return currentActivity.Call<bool>("isLoadedImageGame",location);
	}
	
	public static Texture2D getLoadedImageGame(string location) {
		
		// The 128 by 128 size is only a starting size, because LoadImage resizes the texture to
		// the decoded image's dimensions.
		Texture2D result = new Texture2D(128, 128);
		byte[] bb = currentActivity.Call<byte[]>("getLoadedImageGame",location);
		result.LoadImage(bb);
		
		return result;
	}	
}

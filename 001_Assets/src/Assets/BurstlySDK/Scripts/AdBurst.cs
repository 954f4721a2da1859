/*
 * Gates the Burstly ad and currency calls behind the shared ads_enabled flag. initAds sets the
 * flag from a value kept in PlayerPrefs, registers the interstitial and offerwall placements, and
 * sends the SDK callbacks to the object named BurstlyManager. Every method after adsEnabled
 * returns early while the flag is false, so getBalance then gives 0. disableAds stores 1 under
 * that key, so later initAds calls keep ads off.
 */
using UnityEngine;
public class AdBurst : MonoBehaviour {
	public static bool ads_enabled = true;
	public static void initAds(string publisherID, string bannerID, string interstitialID, string offerwallID)
	{
		// Any stored value above zero, such as the 1 written by disableAds, turns ads off; a
		// missing key reads as 0 and leaves them on.
		if(PlayerPrefs.GetInt("VersionUpdateNumber", 0) > 0)
		{
			ads_enabled = false;
		}
		else
		{
			ads_enabled = true;
		}

		BurstlyCurrency.initialize("YOUR_BURSTLY_PUBLISHER_ID", string.Empty);
		BurstlyAds.createInterstitialPlacement("interstitial", "YOUR_BURSTLY_PUBLISHER_ID", "YOUR_INTERSTITIAL_ZONE_ID");
		BurstlyAds.createInterstitialPlacement("offerwall", "YOUR_BURSTLY_PUBLISHER_ID", "YOUR_OFFERWALL_ZONE_ID");

		BurstlyAds.setCallbackGameObjectName("BurstlyManager");
		BurstlyCurrency.setCallbackGameObjectName("BurstlyManager");
	}
	public static void disableAds()
	{
		PlayerPrefs.SetInt("VersionUpdateNumber", 1);
		PlayerPrefs.Save();
		ads_enabled = false;
	}
	public static bool adsEnabled()
	{
		return ads_enabled;
	}
	public static void showBanner()
	{
		if(!ads_enabled)
			return;
	}
	public static void hideBanner()
	{
		if(!ads_enabled)
			return;
	}
	public static void showInterstitialAndHideWhenFinish()
	{
		if(!ads_enabled)
			return;
		
		BurstlyAds.showAd("interstitial");
	}
	public static void hideInterstitial()
	{
		if(!ads_enabled)
			return;
	}
	public static void showOfferwall()
	{
		if(!ads_enabled)
			return;

		BurstlyAds.showAd("offerwall");
	}
	public static void updateBalance(string type)
	{
		if(!ads_enabled)
			return;

		BurstlyCurrency.updateBalancesFromServer();
	}
	public static void increaseBalance(int amount, string type)
	{
		if(!ads_enabled)
			return;

		BurstlyCurrency.increaseBalance(type, amount);
	}
	public static void decreaseBalance(int amount, string type)
	{
		if(!ads_enabled)
			return;

		BurstlyCurrency.decreaseBalance(type, amount);
	}
	public static int getBalance(string type)
	{
		if(!ads_enabled)
			return 0;

		return BurstlyCurrency.getBalance(type);
	}
}

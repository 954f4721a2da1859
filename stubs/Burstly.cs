// The Burstly SDK (interstitials, offerwall and its currency): placements accepted, ads never show, the offerwall pays nothing, balances change only by the game's own calls
using System.Collections.Generic;

public class BurstlyAds
{
	public static void createInterstitialPlacement(string placementName, string appId, string zoneId)
	{
	}

	public static void showAd(string placementName)
	{
	}

	public static void setCallbackGameObjectName(string name)
	{
	}
}

public class BurstlyCurrency
{
	private static Dictionary<string, int> balances = new Dictionary<string, int>();

	public static void initialize(string publisherId, string userId)
	{
	}

	public static int getBalance(string currency)
	{
		int balance;
		balances.TryGetValue(currency, out balance);
		return balance;
	}

	public static void increaseBalance(string currency, int amount)
	{
		balances[currency] = getBalance(currency) + amount;
	}

	public static void decreaseBalance(string currency, int amount)
	{
		balances[currency] = getBalance(currency) - amount;
	}

	public static void updateBalancesFromServer()
	{
	}

	public static void setCallbackGameObjectName(string name)
	{
	}
}

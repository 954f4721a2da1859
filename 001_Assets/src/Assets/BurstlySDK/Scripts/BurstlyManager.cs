using System;
using UnityEngine;

/*
	Class that received the Burstly events and forwards them to 
	the Unity Delegate.
	
	Derived from the MonoBehavior class.
*/
public class BurstlyManager : MonoBehaviour
{
	// Event types
	public const int BurstlyEventSucceeded = 1;
	/// <summary>
	/// The codes are single bits, but callbacks are matched by their decimal text, e.g.
	/// "offerwall|8" means dismiss.
	/// </summary>
	public const int BurstlyEventFailed = 2;
	public const int BurstlyEventTakeoverFullscreen = 4;
	public const int BurstlyEventDismissFullscreen = 8;
	public const int BurstlyEventHidden = 16;
	public const int BurstlyEventShown = 32;
	public const int BurstlyEventCached = 64;
	public const int BurstlyEventClicked = 128;
	
	void Start() 
	{
		gameObject.name = this.name;
		// Kept across scene loads so callbacks sent by name always find a receiver.
		DontDestroyOnLoad(this.gameObject);
	}
	
	//default method to handle balance updated event
	void BurstlyCallback(string data)
	{
		// While ads are disabled, every callback is dropped, including balance updates.
		if(!AdBurst.adsEnabled())
			return;
		
		if (data == "UPDATED")
		{
			// Only the "golden_footballs" balance is reported. It goes out as text and is parsed
			// back into an int, which throws on non-numeric text.
			onBalanceUpdatedHandler("" + BurstlyCurrency.getBalance("golden_footballs"));
		}
		else if (data.StartsWith("offerwall|"))
		{
			string[] parts = data.Split('|');
			
			if (parts.Length < 2)
			{
				return;
			}
			
			// Retrieve the event type
			string eventType = parts[1];
			
			// Switch on the event type
			if (eventType == ""+BurstlyEventDismissFullscreen)
			{
				// Only parts[1] is read, so "offerwall|8|extra" also counts as a dismiss.
				onOfferWallDidDismiss(data);
			}
		}
	}
	
	//handle balance updated event
	void onBalanceUpdatedHandler(string coins)
	{
		if(!AdBurst.adsEnabled())
			return;
		
		if (balanceUpdatedSuccess != null) 
		{
			balanceUpdatedSuccess(int.Parse(coins));
		}
	}
	
	//handle balance update failed event
	void onBalanceUpdatedFailed(string data)
	{
		if(!AdBurst.adsEnabled())
			return;
		
		if (balanceUpdatedFailed != null) 
		{
			balanceUpdatedFailed(data);
		}
	}
	
	//handle offerwall dismiss event
	void onOfferWallDidDismiss(string data)
	{
		if(!AdBurst.adsEnabled())
			return;
		
		if (offerwallDismissed != null) 
		{
			offerwallDismissed();
		}
	}
	
	/// <summary>
	/// These events are static, so subscriptions outlive scenes and stay attached until removed.
	/// </summary>
	public static event Action<int> balanceUpdatedSuccess;
	public static event Action<string> balanceUpdatedFailed;
	public static event Action offerwallDismissed;
}

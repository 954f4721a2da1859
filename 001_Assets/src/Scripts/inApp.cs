/*
 * In-app purchase calls as shown return false or null, and purchase, recover, requestProducts and
 * getProducts have empty bodies, so products stays null. inAppProduct holds one product's id,
 * display text and price.
 */
using UnityEngine;
using System.Collections.Generic;

public class inApp
{
	public static List<inAppProduct> products =  null;
	
	private static bool goodInit = false;
		
	public static bool initInApp(string[] in_app_ids, bool showLoadingView, float[] loadingViewBackgroundRGBA, float[] loadingViewBorderRGBA, float[] loadingViewTextRGBA, float[] loadingViewSpinnerRGBA)
	{
		return false;
	}
	
	public static bool purchased(string idProduct)
	{
		return false;
    }
    
   	public static void purchase(string idProduct)
	{
		
	}
	
	public static void recover()
	{
		
	}
	
	public static void requestProducts()
	{	
		
	}
	
    public static bool productsLoaded()
    {
        return false;

    }
	
	public static void getProducts()
	{
		
	}
	
	public static inAppProduct getProductForId(string _id)
	{
		return null;
	}
}

public class inAppProduct
{
	public string id, title, description, price_formatted;
	public float price;
	
	/// <summary>
	/// Copies the five arguments into the fields in order, with _des going to description.
	/// </summary>
	public void initProduct(string _id, string _title, string _des, string _price_formatted, float _price)
	{
		id = _id;
		title = _title;
		description = _des;
		price_formatted = _price_formatted;
		price = _price;
	}
}

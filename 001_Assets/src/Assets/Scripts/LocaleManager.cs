/*
 * Loads a JSON dictionary of UI strings from Resources/locales/<name>, chosen from the system
 * language. It falls back to "en" if the asset is missing or fails to parse. getLiteral returns
 * the translated text with [label] placeholders replaced, or returns the key itself when no locale
 * is loaded or the key is absent.
 */
using System;
using System.Collections.Generic;
using fastJSON;
using UnityEngine;

public class LocaleManager{

	private static Dictionary<String, System.Object> locale=null;
	public static String current_locale_name=null;

	/// <summary>
	/// Catalan and Spanish both map to "es". Any language other than English, Catalan, French or
	/// Spanish gets "en".
	/// </summary>
	public static void loadCurrentLocale(){
		if(Application.systemLanguage==SystemLanguage.English){
			loadLocale("en");
		}else if(Application.systemLanguage==SystemLanguage.Catalan){
			loadLocale("es");
		}else if(Application.systemLanguage==SystemLanguage.French){
			loadLocale("fr");
		}else if(Application.systemLanguage==SystemLanguage.Spanish){
			loadLocale("es");
		}else{
			loadLocale("en");
		}
	}

	public static void loadLocale(String locale_name){
		Boolean success=false;
		TextAsset locale_asset = (TextAsset)Resources.Load("locales/"+locale_name);
		// A missing asset for any other language retries with "en". The return stops the null
		// asset from being parsed below.
		if(locale_asset==null && locale_name!="en"){
			loadLocale("en");
			return;
		}
		Dictionary<String, System.Object> data=(Dictionary<String,System.Object>)JsonParser.JsonDecode(locale_asset.text, ref success);
		// On a failed parse, locale and current_locale_name keep their previous values. A
		// non-English locale then retries with "en".
		if(success){
			locale=data;
			current_locale_name=locale_name;
		}else if(locale_name!="en"){
			loadLocale("en");
			return;
		}
	}

	/// <summary>
	/// These convenience overloads pack label/value pairs into a dictionary. Passing the same label
	/// twice makes Dictionary.Add throw ArgumentException.
	/// </summary>
	public static String getLiteral(String key, String lab1, String val1){
		Dictionary<String, String> labels=new Dictionary<string, string>();
		labels.Add(lab1, val1);
		return getLiteral(key, labels);

	}

	public static String getLiteral(String key, String lab1, String val1, String lab2, String val2){
		Dictionary<String, String> labels=new Dictionary<string, string>();
		labels.Add(lab1, val1);
		labels.Add(lab2, val2);
		return getLiteral(key, labels);
		
	}

	public static String getLiteral(String key, String lab1, String val1, String lab2, String val2, String lab3, String val3){
		Dictionary<String, String> labels=new Dictionary<string, string>();
		labels.Add(lab1, val1);
		labels.Add(lab2, val2);
		labels.Add(lab3, val3);
		return getLiteral(key, labels);
		
	}
	
	public static String getLiteral(String key){
		return getLiteral(key, null);
	}
	
	/// <summary>
	/// Each [label] in the stored text is replaced with its value. For example, "[team] wins" with
	/// team→"Lions" becomes "Lions wins". Returning the key when there is no translation lets
	/// missing entries show up on screen instead of failing.
	/// </summary>
	public static String getLiteral(String key, Dictionary<String,String> labels){
		if(locale==null || !locale.ContainsKey(key)){
			return key;
		}

		String s = locale[key].ToString();
		if(s==null){
			s=key;
		}
		if(labels!=null){
			foreach(String lab in labels.Keys){
				s=s.Replace("["+lab+"]",labels[lab]);
			}
		}
		return s;
	}

}

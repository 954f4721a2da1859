/*
 * Defines the ten power card type codes and helpers for the player's deck, which is a Hashtable
 * from type code to Powercard. loadPowercards reads counts from the powercards table and adds any
 * of the ten types that are missing with a count of zero. contarBaraja totals the cards, and the
 * two imagenesBaraja methods list icons in the Hashtable's key order. getIndexType and
 * getPurchaseIconType turn a type code into a slot from 0 to 9 and a store icon name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Data;

public class Powercards {
	/// <summary>
	/// Codes run from 61 to 70 in pairs, small then big for each skill.
	/// </summary>
	public const int type_shoot_small = 61;
	public const int type_shoot_big = 62;
	public const int type_speed_small = 63;
	public const int type_speed_big = 64;
	public const int type_defense_small = 65; 
	public const int type_defense_big = 66;
	public const int type_resistance_small = 67;
	public const int type_resistance_big = 68;
	public const int type_technique_small = 69; 
	public const int type_technique_big = 70;
	
	/// <summary>
	/// Listed in the same order as the indexes from getIndexType, so types_list[getIndexType(t)] ==
	/// t for each of the ten codes.
	/// </summary>
	public static int[] types_list ={type_shoot_small,type_shoot_big,type_speed_small,type_speed_big,type_defense_small,type_defense_big,type_resistance_small,type_resistance_big,type_technique_small,type_technique_big};
		
	/// <summary>
	/// An unknown code also returns 0, the same as type_shoot_small, so callers can't tell the two
	/// apart.
	/// </summary>
	public static int getIndexType(int t){
		switch (t){
		case type_shoot_small: 
			return 0;
		case type_shoot_big: 
			return 1;
		case type_speed_small:
			return 2;
		case type_speed_big:
			return 3;
		case type_defense_small:
			return 4;
		case type_defense_big:
			return 5;
		case type_resistance_small:
			return 6;
		case type_resistance_big:
			return 7;
		case type_technique_small:
			return 8;
		case type_technique_big:
			return 9;
		}
		return 0;
	}
	
	/// <summary>
	/// An unknown code gives an empty string.
	/// </summary>
	public static string getPurchaseIconType(int t){
		switch (t){
		case type_shoot_small: 
			return "powerup_store_tiro25";
		case type_shoot_big: 
			return "powerup_store_tiro50";
		case type_speed_small:
			return "powerup_store_velocidad25";
		case type_speed_big:
			return "powerup_store_velocidad50";
		case type_defense_small:
			return "powerup_store_defensa25";
		case type_defense_big:
			return "powerup_store_defensa50";
		case type_resistance_small:
			return "powerup_store_resistencia25";
		case type_resistance_big:
			return "powerup_store_resistencia50";
		case type_technique_small:
			return "powerup_store_tecnica25";
		case type_technique_big:
			return "powerup_store_tecnica50";
		}
		return "";
	}
	
	
	//Loads the power TYPES from the database
	public static Hashtable loadPowercards(){
		
		DataTable data = GlobalData.database.ExecuteQuery("select * from powercards;");

		Hashtable result = new Hashtable();
		for (int i=0;i<data.Rows.Count;i++){
			DataRow r = data.Rows[i];
			// int.Parse throws on a non-numeric type or num; a repeated type keeps the last row
			// read.
			int t = int.Parse(r["type"]);
			int n = int.Parse(r["num"]);
			result[t] = new Powercard(t,n);
		}
		//also, load the default cards, just in case they are not set
		if (!result.Contains(type_shoot_small)){
			result[type_shoot_small] = new Powercard(type_shoot_small,0);
		}		
		if (!result.Contains(type_shoot_big)){
			result[type_shoot_big] = new Powercard(type_shoot_big,0);
		}
		if (!result.Contains(type_speed_small)){
			result[type_speed_small] = new Powercard(type_speed_small,0);
		}
		if (!result.Contains(type_speed_big)){
			result[type_speed_big] = new Powercard(type_speed_big,0);
		}
		if (!result.Contains(type_defense_small)){
			result[type_defense_small] = new Powercard(type_defense_small,0);
		}
		if (!result.Contains(type_defense_big)){
			result[type_defense_big] = new Powercard(type_defense_big,0);
		}
		if (!result.Contains(type_resistance_small)){
			result[type_resistance_small] = new Powercard(type_resistance_small,0);
		}
		if (!result.Contains(type_resistance_big)){
			result[type_resistance_big] = new Powercard(type_resistance_big,0);
		}
		if (!result.Contains(type_technique_small)){
			result[type_technique_small] = new Powercard(type_technique_small,0);
		}
		if (!result.Contains(type_technique_big)){
			result[type_technique_big] = new Powercard(type_technique_big,0);
		}
		
		return result;
	}
	
	/// <summary>
	/// Total cards held across all types; counts of 2, 0 and 3 give 5.
	/// </summary>
	public static int contarBaraja(Hashtable baraja){
		int result=0;
		foreach (int t in baraja.Keys){
			result +=((Powercard)baraja[t]).num;
		}
		return result;
	}
	
	/// <summary>
	/// One entry per key, with an empty string for types that have no cards, so positions still
	/// line up with the key order. Hashtable enumeration order isn't defined, so this order need
	/// not follow types_list.
	/// </summary>
	public static string[] imagenesBaraja(Hashtable baraja){
		ArrayList icons = new ArrayList();
		foreach (int t in baraja.Keys){
			Powercard pc = (Powercard)baraja[t];
			if (pc.num>0){
				icons.Add(pc.icon);	
			}else{
				icons.Add("");
			}
		}
		string[] result = new string[icons.Count];
		icons.CopyTo(result);
		return result;
	}
	
	//same as imagenesBaraja but it shows the cards even if there is none on stocl
	public static string[] imagenesBarajaFull(Hashtable baraja){
		// Every type's icon regardless of count, in the same key order imagenesBaraja gives for
		// the same unchanged deck.
		ArrayList icons = new ArrayList();
		foreach (int t in baraja.Keys){
			Powercard pc = (Powercard)baraja[t];
			icons.Add(pc.icon);	
			
		}
		string[] result = new string[icons.Count];
		icons.CopyTo(result);
		return result;
	}
	
	
  /// <summary>
  /// Shuffles arr in place and returns the same array. Random.Range(0, i) excludes i, so each
  /// position swaps with a strictly earlier one, and no item ends where it started when there are
  /// two or more. For 3 items, i = 2 swaps with index 0 or 1, then i = 1 swaps with 0.
  /// </summary>
  private static string[] RandomizeBuiltinArray(string[] arr)
  {
    for (var i = arr.Length - 1; i > 0; i-- )
    {
      var r = UnityEngine.Random.Range(0, i);
      var tmp = arr[i];
      arr[i] = arr[r];
      arr[r] = tmp;
    }   
    return arr; 
  }
}

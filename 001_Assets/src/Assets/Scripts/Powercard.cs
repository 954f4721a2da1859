/*
 * Represents one kind of power card and how many of it the player holds. The constructor maps a
 * Powercards type code to a text key, a bonus value, an icon resource path and a coin price. inc
 * and use change the count and store it straight away through the shared database.
 */
using UnityEngine;

public class Powercard {
	/// <summary>
	/// One of the Powercards codes 61–70; save writes it to the type column of the powercards
	/// table.
	/// </summary>
	public int type;
	public string name;
	public int val;
	public string icon;
	public int num;
	public int coins;
	
	public Powercard(int t, int n){
		this.type = t;
		this.num = n;
		//use a switch to find the name & image of this card (we could also use arrays, but switch is better to work with 
		//multilanguage text
		switch (this.type){
		case Powercards.type_shoot_small: 
			this.name="powercard_shoot_small";
			this.val = 25;
			this.icon = "powercards/card_xutar";
			this.coins = 150;
			break;
		case Powercards.type_shoot_big:
			this.name="powercard_shoot_big";	
			this.val = 50;
			this.icon = "powercards/card_xutar50";
			this.coins = 300;
			break;
		case Powercards.type_speed_small:
			this.name="powercard_speed_small";
			this.val = 25;
			this.icon = "powercards/card_velocitat";
			this.coins = 150;
			break;
		case Powercards.type_speed_big:
			this.name="powercard_speed_big";
			this.val = 50;
			this.icon = "powercards/card_velocitat50";
			this.coins = 300;
			break;
		case Powercards.type_defense_small:
			this.name="powercard_defense_small";	
			this.val = 25;
			this.icon = "powercards/card_defensa";
			this.coins = 150;
			break;
		case Powercards.type_defense_big:
			this.name="powercard_defense_big";	
			this.val = 50;
			this.icon = "powercards/card_defensa50";
			this.coins = 300;
			break;
		case Powercards.type_resistance_small:
			this.name="powercard_resistance_small";
			this.val = 25;
			this.icon = "powercards/card_resistencia";
			this.coins = 150;
			break;
		case Powercards.type_resistance_big:
			this.name="powercard_resistance_big";
			this.val = 50;
			this.icon = "powercards/card_resistencia50";
			this.coins = 300;
			break;
		case Powercards.type_technique_small:
			this.name="powercard_technique_small";
			this.val = 25;
			this.icon = "powercards/card_tecnica";
			this.coins = 150;
			break;
		case Powercards.type_technique_big:
			this.name="powercard_technique_big";
			this.val = 50;
			this.icon = "powercards/card_tecnica50";
			this.coins = 300;
			break;			
		}
	}
	
	//incs the amount of cards by 1
	public void inc(){
        this.num++;
        this.save();
    }

    public void use(){
        // Each change is saved immediately, so the table matches the object after every inc or
        // use.
        this.num--;
        this.save();
    }
	
	/// <summary>
	/// Uses the shared GlobalData.database; INSERT OR REPLACE replaces a conflicting row instead of
	/// failing.
	/// </summary>
	public void save(){
		GlobalData.database.ExecuteNonQuery("INSERT or REPLACE INTO powercards (type,num) VALUES("
		+this.type+","
		+this.num+");");
	}
}

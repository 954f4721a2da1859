/*
 * Describes formations as ten x,y positions. One constructor reads them from a binary TextAsset,
 * taking the high and low nibbles of selected bytes, while the static constructor fills lookup
 * tables keyed by formation name. loadTactics builds one Tactic per asset under newTactics and
 * caches the array in GlobalData.tactics, so later calls return the same array.
 */
using System;
using UnityEngine;
using System.Collections;

public class Tactic
{
	public int[] positionsx;
	public int[] positionsy;
	public string name;
	public static Hashtable tactic_positions;
	public static Hashtable tactic_coordinates;

	public Tactic(string n)
	{
		this.name=n;
		this.positionsx=new int[10];
		this.positionsy=new int[10];
	}

	public Tactic(TextAsset ta)
	{
		this.name=ta.name;
		this.positionsx=new int[10];
		this.positionsy=new int[10];
		byte[] bb = ta.bytes;
		int i=9;//byte donde empiezan las posiciones;
		// Each player spans 35 bytes, arranged as 7 groups of 5, and only group 4 value 3 (offset
		// 17) is kept. Player 0 therefore reads byte 26 and player 1 byte 61, each nibble giving 0
		// to 15; the loop stops 11 bytes before the end.
		for (int cnt = i; cnt < bb.Length-11; cnt++) {
			int one = (bb[cnt] & 240) >> 4;
			int two = bb[cnt] & 15;
			int tipo=cnt-i;
			int n_jugador = (int)Mathf.Floor(tipo/35);
			int valor=tipo%5 + 1;
			int grupo=(int)Mathf.Floor((tipo%35)/5)+1;
			if(grupo==4 && valor==3 && n_jugador<10)
			{
				positionsx[n_jugador]=one;
				positionsy[n_jugador]=two;
			}
		}
	}
	
	static Tactic()
	{
		// tactic_positions maps each formation key to ten comma-separated letters, and
		// tactic_coordinates maps it to a matching 10 × 2 array.
		Hashtable ht1= new Hashtable();
		ht1.Add("343","D,D,D,D,M,M,F,M,F,F");
		ht1.Add("352", "D,D,D,M,M,F,M,M,M,F");
		ht1.Add("361", "D,D,D,M,M,M,M,M,M,F");
		ht1.Add("433", "D,D,D,D,M,F,M,F,M,F");
		ht1.Add("442", "D,D,D,D,M,M,M,F,M,F");
		ht1.Add("451", "D,D,D,D,M,M,M,F,M,M");
		ht1.Add("catenaccio", "D,D,D,D,M,M,D,M,M,F");
		tactic_positions=ht1;
		ht1=new Hashtable();
		ht1.Add("343",new int[,]{{12,10},{09,12},{05,12},{02,10},{07,10},{06,07},{03,04},{09,06},{11,04},{07,03}});
		ht1.Add("352",new int[,]{{10,12},{07,12},{04,12},{08,09},{12,07},{05,03},{06,07},{02,07},{07,04},{09,03}});
		ht1.Add("361",new int[,]{{10,12},{07,12},{04,12},{09,07},{12,07},{02,07},{07,09},{07,05},{05,07},{07,02}});
		ht1.Add("433",new int[,]{{11,11},{08,11},{06,11},{03,11},{04,07},{02,04},{10,07},{07,03},{07,08},{12,04}});
		ht1.Add("442",new int[,]{{11,11},{09,12},{05,12},{03,11},{10,07},{04,07},{07,09},{04,02},{07,05},{10,02}});
		ht1.Add("451",new int[,]{{11,11},{08,11},{06,11},{03,11},{05,06},{02,07},{09,06},{07,03},{07,08},{12,07}});
		ht1.Add("catenaccio",new int[,]{{11,12},{09,10},{05,10},{03,12},{12,07},{06,07},{07,11},{02,07},{08,07},{07,03}});
		tactic_coordinates=ht1;
	}
	
	public static Tactic[] loadTactics()
	{
		if(GlobalData.tactics!=null)
		{
			return GlobalData.tactics;
		}
		Tactic[] ret;
		UnityEngine.Object[] files=Resources.LoadAll("newTactics");
		ret=new Tactic[files.Length];
		int n_tactics=0;
		foreach(UnityEngine.Object to in files)
		{
			// Every loaded asset is cast to TextAsset, so any other type throws
			// InvalidCastException.
			ret[n_tactics]=new Tactic((TextAsset)to);
			n_tactics++;
		}
		GlobalData.tactics=ret;
		return ret;
	}
}

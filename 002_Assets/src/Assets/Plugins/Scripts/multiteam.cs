/*
 * Spawns one player per frame from the players id list. Each is placed at angle i radians on a
 * radius-100 circle in the XZ plane (i = 0 lands at (100, 0, 0)) and dressed in its team's first
 * shirt. Generation stops after the last id.
 */
using UnityEngine;

[System.Serializable]
public class multiteam : DefaultGUI
{
	public PlayerCustomization custome;
	public Player captain;
	public DataTable teams;
	public GameObject textgen;
	public GameObject player_prefab;
	public GameObject cam;
	public int[] players = {637,4,616,647,16,626,619,34,35,43,504,594,7,482,44,644,588,607,2419,497,1,2,46,1163,589,5976,590,627,14,28,1778,103,612,973,2337,4182,1004,36,18,586,959,642,1033,604 };

	private bool generated = false;
	private int i = 0;

	public override void CustomStart()
	{
		has_bg = false;
		title_anim = false;
		has_home_button = false;
		hasFooter = false;

		cam = GameObject.Find("Main Camera");

	}
	
	public override void CustomUpdate ()
	{

		if(generated) return;

		GameObject o = (GameObject) Instantiate(player_prefab, new Vector3(Mathf.Cos(i) * 100, 0, Mathf.Sin(i) * 100), Quaternion.Euler(0,90,0));
		custome = new PlayerCustomization(textgen,o);
		captain = Player.loadPlayer(database, players[i]);
		Team t = Team.loadTeam(database,captain.id_team);
		t.selected_shirt = 0;
		// The final argument is true only when the loaded player's id is 0.
		custome.setPlayerCostume(captain,t, 0, (captain.id!=0)?false:true);

		i++;
		if(i >= players.Length) generated = true;
	}

	public override void CustomGUI()
	{
	
	}

	public override void CustomPostGUI()
	{

	}

    public override void goBack()
    {
        
    }
}

/*
 * Lets the user step through the players of GlobalData.team1 and edit each one's name and look,
 * with a preview on the scene object "player 1". CustomStart reads the team's rows once into
 * players and builds seven selectors. loadPlayer copies the current row's look into the selectors.
 * CustomGUI pushes the selector values into playerobj and rebuilds the preview whenever redraw is
 * set. savePlayer writes the values back into the row and the database, and it runs before every
 * move to another player and on leaving the screen.
 */
using UnityEngine;

[System.Serializable]
public class PlayersEdit : DefaultGUI {
	private GUIObject player;
	private Rect input_rect;
	
	/// <summary>
	/// Look selectors; each one's selectval is what loadPlayer sets and what savePlayer stores.
	/// </summary>
	private GUISelect pell;
	private GUISelect cabell;
	private GUISelect colcabell;
	private GUISelect barba;
	private GUISelect ulls;
	private GUISelect cejas;
	private GUISelect boca;
	
	private GUIObject bprev;
	private GUIObject bnext;
	
	/// <summary>
	/// Set when the preview must be rebuilt from the selectors; it starts true so the first
	/// CustomGUI pass draws the loaded player.
	/// </summary>
	private bool redraw = true;
 
	/// <summary>
	/// The team's player rows as read in CustomStart; all edits go into these rows first.
	/// current_player indexes into them and wraps at both ends.
	/// </summary>
	private DataTable players;
	private int current_player;
	
	public GameObject textgen;
	public PlayerCustomization custome;
	public Player playerobj;
	
	public override void CustomStart() {
		players=database.ExecuteQuery("select * from players where id_team = "+GlobalData.team1.id+";");
		custome=new PlayerCustomization(textgen,GameObject.Find("player 1"));
		player = new GUIObject(TextAnchor.MiddleLeft,80f,0,300f,600f,false);
		// input_rect is in scaled screen units (times xp, yp), while GUIObject positions take
		// unscaled units, hence the division when placing the arrows 60 units left and 10 units
		// right of the name field.
		input_rect=new Rect(80*xp,80*yp,300*xp,50*yp);
		bprev=new GUIObject("newGUI/boton_previous_petit",TextAnchor.UpperLeft,input_rect.xMin/xp-60,input_rect.yMin/yp,null);
		bnext=new GUIObject("newGUI/boton_next_petit",TextAnchor.UpperLeft,input_rect.xMax/xp+10,input_rect.yMin/yp,null);
		
		// The selectors stack in a column right of the name field, each 60 scaled units below the
		// one before it. In Hair and Beard the first option is "-", so index 0 is that entry.
		pell = new GUISelect (new Rect(input_rect.xMax+0*xp, input_rect.yMin, 500*xp, 220*yp), new string[] { "1", "2", "3", "4", "5"}, 0, "Skin");
		cabell = new GUISelect (new Rect(pell.rlabel.xMin, pell.rlabel.yMin+1*60*yp, 500*xp, 220*yp), new string[] { "-", "1", "2", "3", "4","5","6","7","8","9"}, 0, "Hair");
		colcabell= new GUISelect (new Rect(pell.rlabel.xMin, pell.rlabel.yMin+2*60*yp, 500*xp, 220*yp), new string[] { "1", "2", "3", "4","5"}, 0, "Hair color");
		barba = new GUISelect (new Rect(pell.rlabel.xMin, pell.rlabel.yMin+3*60*yp, 500*xp, 220*yp), new string[] { "-", "1", "2", "3","4"}, 0, "Beard");
		ulls= new GUISelect (new Rect(pell.rlabel.xMin, pell.rlabel.yMin+4*60*yp, 500*xp, 220*yp), new string[] { "1", "2", "3","4"}, 0, "Eyes");
		cejas= new GUISelect (new Rect(pell.rlabel.xMin, pell.rlabel.yMin+5*60*yp, 500*xp, 220*yp), new string[] { "1", "2", "3","4"}, 0, "Eyebrows");
		boca= new GUISelect (new Rect(pell.rlabel.xMin, pell.rlabel.yMin+6*60*yp, 500*xp, 220*yp), new string[] { "1", "2", "3", "4","5"}, 0, "Mouth");
		
		title=GlobalData.team1.name;
		
		has_bg = true;
		title_anim = true;
		has_home_button=true;
		hasFooter=true;
		// Must run after players, the selectors and custome exist; it reads row current_player (0
		// at start), so the team needs at least one row.
		loadPlayer();
	}
	
	public void loadPlayer() {
		
		// skin is stored from 1 while its selector starts at 0: a stored skin of 3 selects index
		// 2, and savePlayer writes 2+1 = 3 back. The other fields pass through unchanged.
		playerobj=Player.loadPlayer(players.Rows[current_player]);
		
		cabell.setValue(playerobj.hair_style);
		colcabell.setValue(playerobj.hair_color);
		pell.setValue(playerobj.skin-1);
		ulls.setValue(playerobj.eyes);
		cejas.setValue(playerobj.eyebrows);
		boca.setValue(playerobj.mouth);
		barba.setValue(playerobj.bear);
	}
	
	public void savePlayer() {
		// The row is updated first because the UPDATE below reads every value from the row. The
		// name is already there from the text field in CustomGUI.
		players.Rows[current_player]["hair_style"]=""+cabell.selectval;
		players.Rows[current_player]["hair_color"]=""+colcabell.selectval;
		players.Rows[current_player]["skin"]=""+(pell.selectval+1);
		players.Rows[current_player]["eyes"]=""+ulls.selectval;
		players.Rows[current_player]["eyebrows"]=""+cejas.selectval;
		players.Rows[current_player]["mouth"]=""+boca.selectval;
		players.Rows[current_player]["bear"]=""+barba.selectval;
		
		// Single quotes in the name are doubled for the SQL literal, so x'y is sent as 'x''y'. The
		// numeric fields go in without quotes.
		string tmp = "update players set name='" + (""+players.Rows [current_player] ["name"]).Replace("'", "''") + "',hair_style=" + players.Rows [current_player] ["hair_style"] 
			+ ", hair_color=" + players.Rows [current_player] ["hair_color"] 
			+ ", skin=" + players.Rows [current_player] ["skin"] 
			+ ", eyes=" + players.Rows [current_player] ["eyes"] 
			+ ", eyebrows=" + players.Rows [current_player] ["eyebrows"] 
			+ ", mouth=" + players.Rows [current_player] ["mouth"] 
			+ ", bear=" + players.Rows [current_player] ["bear"] 
			+ " where id=" + players.Rows [current_player] ["id"] + ";";
		database.ExecuteNonQuery (tmp);
	}
	
	public override void CustomUpdate() {
	}
	
	public override void CustomPostGUI() {
		if (botPrev.button ())
			goBack ();
   	}
   
	public override void CustomGUI() {
		// The preview is rebuilt only after a selection or player change, not on every GUI pass.
		// selected_shirt is reset to 0 so the preview uses the first shirt.
		if (redraw) {
			playerobj.hair_style=cabell.selectval;
			playerobj.hair_color=colcabell.selectval;
			playerobj.skin=pell.selectval+1;
			playerobj.eyes=ulls.selectval;
			playerobj.eyebrows=cejas.selectval;
			playerobj.mouth=boca.selectval;
			playerobj.bear=barba.selectval;
			GlobalData.team1.selected_shirt=0;
			custome.setPlayerCostume(playerobj,GlobalData.team1,0,true);
			redraw=false;
		}
		player.draw();
		
		// The name field is bound to the row on every pass, so typing changes the row directly and
		// savePlayer sends it with the rest.
		players.Rows[current_player]["name"] = InputText(""+players.Rows[current_player]["name"],false,input_rect,1,"Player name");
		
		// Saves before moving so the shown player's edits are written. Stepping back from 0 wraps
		// to the last row, e.g. index 11 with 12 rows.
		if (bprev.button ()){
			savePlayer();
			current_player--;
			if (current_player<0)
				current_player=players.Rows.Count-1;
			loadPlayer ();
			redraw=true;
		}
		
		// Stepping past the last row wraps back to index 0.
		if (bnext.button ()){
			savePlayer();
			current_player++;
			if (current_player>=players.Rows.Count)
				current_player=0;
			loadPlayer ();
			redraw=true;
		}
		
		// A selector whose draw returns true marks the preview for rebuilding on the next pass.
		if (pell.draw())
			redraw=true;
		if (cabell.draw ())
			redraw=true;
		if (colcabell.draw ())
			redraw=true;
		if (barba.draw ())
			redraw=true;
		if (ulls.draw ())
			redraw=true;
		if (cejas.draw ())
			redraw=true;
		if (boca.draw ())
			redraw=true;
	}
	
	/// <summary>
	/// Saves the shown player before jumping to the team_edit scene; until then the edits exist
	/// only in the row.
	/// </summary>
	public override void goBack() {
		savePlayer();
		fireButtonAnim ("prev", botPrev.rect);
      	jumpScene("team_edit");
   }

}

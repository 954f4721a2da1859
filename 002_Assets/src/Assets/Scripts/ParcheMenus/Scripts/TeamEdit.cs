/*
 * Edits the name and the two kits (first and second) of GlobalData.team1, previewing each change
 * on the captain model. The selectors write into the team object in memory, and the redraw flag
 * makes the costume reapply only in frames after a selector changed. Only the OK button, the
 * Players button and kit switching call saveTeamChanges, which writes the team to the database and
 * clears the cached player textures.
 */
using System;
using UnityEngine;

[Serializable]
public class TeamEdit : DefaultGUI
{
	private GUIObject player;
	private GUIObject escudo;
	private GUIObject botplayers;

	private Rect input_rect;
	
	public GUISelect equipacio;
	public GUISelect shirt_type;
	public GUISelect col_base;
	public GUISelect col_overlay;
	public GUISelect col_pants;
	public GUISelect col_dorsal;
	
	public Player captain;
	public PlayerCustomization custome;

	public GameObject textgen;
	private bool redraw = true;
	
	/// <summary>
	/// color_types and color_codes are parallel arrays: selector index i shows name i and stores
	/// code i, so both must keep the same length and order.
	/// </summary>
	private string[] color_types = new string[]{"White","Black","Red","Dark Red","Maroon","Dark Green","Light Green","Spring bud","Dark Blue","Blue","Light Blue","Yellow","Dark yellow","Orange","Pink","Magenta","Purple","Cyan","Brown","Grey"};
	private string[] color_codes = new string[]{"FFFFFF","000000","FF0000","7D001B","A00035","007F00","1E9D00","00FF12","002973","005BA1","5FB9FF","FFFC00","FFD200","FF9000","F99799","8C00CD","49008F","66FFFF","993300","777777"};
	
	public override void CustomStart()
	{
		this.captain = Player.loadCaptain(DefaultGUI.database, GlobalData.team1.id);
		GlobalData.team1.loadAllPlayers(DefaultGUI.database);
		this.custome = new PlayerCustomization(this.textgen, GameObject.Find("player 1"));

		this.player = new GUIObject(TextAnchor.MiddleRight, 90, 0, 300, 600, false);
		// A panel of 1024 by 840 design units, centred vertically and shifted 32 units left; the
		// input and selector rows are placed relative to its top.
		Rect panel = new Rect(-(64*xp)/2, Screen.height/2 - 420 * yp, 1024 * xp , 840 * yp);
		this.input_rect = new Rect(50 * DefaultGUI.xp, panel.yMin + 230 * DefaultGUI.yp, 500 * DefaultGUI.xp, 50 * DefaultGUI.yp);
		this.equipacio = new DefaultGUI.GUISelect(new Rect(50 * xp, panel.yMin + 290 * yp, 500 * xp, 220 * yp), new string[]{"First","Second"}, 0, "Equipment");
		this.shirt_type = new DefaultGUI.GUISelect(new Rect(50 * xp, panel.yMin + 350 * yp, 500 * xp, 220 * yp), new string[]{"Plain", "Vert.Lines", "Horiz.Lines", "Wide Vert.", "Diag.Line", "Wide Horiz.", "Sleeves", "Half", "Diagonal", "Top Lines"}, GlobalData.team1.shirt_type, "Shirt style");
		this.col_base = new DefaultGUI.GUISelect(new Rect(50 * xp, panel.yMin + 410 * yp, 500 * xp, 220 * yp), this.color_types, this.findColorIndex(GlobalData.team1.col_base), "Base color");
		this.col_overlay = new DefaultGUI.GUISelect(new Rect(50 * xp, panel.yMin + 470 * yp, 500 * xp, 220 * yp), this.color_types, this.findColorIndex(GlobalData.team1.col_overlay), "Overlay color");
		this.col_pants = new DefaultGUI.GUISelect(new Rect(50 * xp, panel.yMin + 530 * yp, 500 * xp, 220 * yp), this.color_types, this.findColorIndex(GlobalData.team1.col_pants), "Pants color");
		this.col_dorsal = new DefaultGUI.GUISelect(new Rect(50 * xp, panel.yMin + 590 * yp, 500 * xp, 220 * yp), this.color_types, this.findColorIndex(GlobalData.team1.col_dorsal), "Number color");

		this.escudo = new GUIObject(GlobalData.team1.getEscudoURL(), TextAnchor.MiddleRight, 90, 0, null);
		this.botplayers = new GUIObject(LocaleManager.getLiteral("Players"), TextAnchor.UpperRight, 20, 80, DefaultGUI.default_skin.GetStyle("buttontactic"));
		
		this.title = GlobalData.team1.name;
		this.has_bg = true;
		this.title_anim = true;
		this.has_home_button = true;
		this.hasFooter = true;
	}

	public override void CustomUpdate()
	{
	}
	

	/// <summary>
	/// Left-pads the code with zeros to six characters, then finds it case-insensitively in
	/// color_codes, returning 0 (the first entry) when it is absent. For example, "FF00" becomes
	/// "00FF00", which is not listed, so the result is 0.
	/// </summary>
	public int findColorIndex(string col)
	{
		int i = 0;
		int max = 6 - col.Length;
		for (i = 0; i < max; i++)
		{
			col = "0" + col;
		}
		for (i = 0; i < color_codes.Length && color_codes[i].ToUpper() != col.ToUpper(); i++)
		{
		}
		if (i >= color_codes.Length)
		{
			i = 0;
		}
		return i;
	}
	
	public override void CustomPostGUI()
	{
		if (DefaultGUI.botNextOK.button())
		{
			this.saveTeamChanges();
			this.goBack();
		}
		// Cancel skips the database write, but the edits already made remain in GlobalData.team1
		// in memory.
		if (DefaultGUI.botPrevCancel.button())
		{
			this.goBack();
		}
	}
	public override void CustomGUI()
	{
		if (this.redraw)
		{
			// Kit 0 writes the first set of kit fields and any other value writes the "2" fields;
			// the selector offers only "First" and "Second".
			if (equipacio.selectval == 0)
			{
				GlobalData.team1.shirt_type = shirt_type.selectval;
				GlobalData.team1.col_base = this.color_codes[col_base.selectval];
				GlobalData.team1.col_overlay = this.color_codes[col_overlay.selectval];
				GlobalData.team1.col_pants = this.color_codes[col_pants.selectval];
				GlobalData.team1.col_dorsal = this.color_codes[col_dorsal.selectval];
				
			}
			else
			{
				GlobalData.team1.shirt_type2 = shirt_type.selectval;
				GlobalData.team1.col_base2 = this.color_codes[col_base.selectval];
				GlobalData.team1.col_overlay2 = this.color_codes[col_overlay.selectval];
				GlobalData.team1.col_pants2 = this.color_codes[col_pants.selectval];
				GlobalData.team1.col_dorsal2 = this.color_codes[col_dorsal.selectval];				
			}
			// Makes the preview show the kit being edited, then reapplies the costume with
			// competition id 0 and the final flag set.
			GlobalData.team1.selected_shirt = equipacio.selectval;
			this.custome.setPlayerCostume(this.captain, GlobalData.team1, 0, true);
			this.redraw = false;
		}
		this.escudo.drawShrink(-40);
		this.player.draw();
		if (this.botplayers.button())
		{
			this.saveTeamChanges();
			DefaultGUI.jumpScene("players_edit");			
		}
		// The name is written into the team every frame, but it reaches the database only through
		// saveTeamChanges.
		GlobalData.team1.name = DefaultGUI.InputText(GlobalData.team1.name, false, this.input_rect, 1, "Team name");
		// Switching kits saves first, then reloads every selector from the newly chosen kit's
		// stored values, so the next redraw writes them back unchanged.
		if (this.equipacio.draw())
		{
			this.saveTeamChanges();
			if (equipacio.selectval == 0)
			{
				this.shirt_type.selectval = GlobalData.team1.shirt_type;
				this.col_base.selectval = this.findColorIndex(GlobalData.team1.col_base);
				this.col_overlay.selectval = this.findColorIndex(GlobalData.team1.col_overlay);
				this.col_pants.selectval = this.findColorIndex(GlobalData.team1.col_pants);
				this.col_dorsal.selectval = this.findColorIndex(GlobalData.team1.col_dorsal);
			}
			else
			{
				this.shirt_type.selectval = GlobalData.team1.shirt_type2;
				this.col_base.selectval = this.findColorIndex(GlobalData.team1.col_base2);
				this.col_overlay.selectval = this.findColorIndex(GlobalData.team1.col_overlay2);
				this.col_pants.selectval = this.findColorIndex(GlobalData.team1.col_pants2);
				this.col_dorsal.selectval = this.findColorIndex(GlobalData.team1.col_dorsal2);
			}
			this.redraw = true;
		}
		if (this.shirt_type.draw())
		{
			this.redraw = true;
		}
		if (this.col_base.draw())
		{
			this.redraw = true;
		}
		if (this.col_overlay.draw())
		{
			this.redraw = true;
		}
		if (this.col_pants.draw())
		{
			this.redraw = true;
		}
		if (this.col_dorsal.draw())
		{
			this.redraw = true;
		}
	}
	
	/// <summary>
	/// Persists the team with its own update statement, then removes the players' textures for id 0
	/// and for the id of every row in saved_games.
	/// </summary>
	public void saveTeamChanges()
	{
		DefaultGUI.database.ExecuteNonQuery(GlobalData.team1.getUpdate());
		PlayerCustomization.removeTexturePlayers(GlobalData.team1.players, 0);
		
		DataTable saved_games = DefaultGUI.database.ExecuteQuery("select * from saved_games;");
		for (int i = 0; i < saved_games.Rows.Count; i++)
		{
			SavedCompetition c = SavedCompetition.loadCompetition(saved_games.Rows[i]);
			PlayerCustomization.removeTexturePlayers(GlobalData.team1.players, c.id);
		}
	}
	
	public override void goBack()
	{
		// Plays the back button's animation before leaving for team selection.
		this.fireButtonAnim("prev", botPrev.rect);
		DefaultGUI.jumpScene("select_team");
	}
	
	public override void buttonUpdate(Rect r)
	{
		base.buttonUpdate(r);
	}
}

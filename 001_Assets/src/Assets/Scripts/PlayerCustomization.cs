/*
 * Dresses a player model: hair goes through the personalizer component on the player object, and
 * the body texture through the TextureGen component on the camera object. setPlayerCostume treats
 * an existing file at persistentDataPath/player_<shirt>_<id> as a cached texture and reuses it
 * unless a rewrite is forced. The static remove methods delete those files so the next call builds
 * the texture again. The shorter overloads supply the color strings "000000" and "ffffff" and pass
 * on to the full overload.
 */
using UnityEngine;

public class PlayerCustomization {

	personalizer pers;
	TextureGen textgen;
	GameObject playerobject;
	GameObject camobject;
	/// <summary>
	/// Solid kit colors for goalkeepers; one is picked at random each time a goalkeeper texture is
	/// built.
	/// </summary>
	string[] goalkeeper_colors={"ffff00","00ff00","01fffc","feabff"};
	
	/// <summary>
	/// c must carry a TextureGen and p a personalizer, since both components are fetched here and
	/// used by every costume call.
	/// </summary>
	public PlayerCustomization (GameObject c, GameObject p) {
		this.camobject = c; 
		this.textgen = this.camobject.GetComponent<TextureGen>();
		this.playerobject = p;
		pers = this.playerobject.GetComponent<personalizer>();
	}
	
	public void setPlayerCostume(Player player, Team team, int id_competition, bool force_rewrite){
		this.setPlayerCostume(player, team, "000000", id_competition,force_rewrite);
	}
	
	public static void removeTexturePlayers(Player[] players, int id_competition){
		foreach (Player player in players){
        	removeTexturePlayer(player,id_competition);
        }
	}
	
	public static void removeTexturePlayer(Player player, int id_competition){
        removeTexturePlayer(player,0,id_competition);
        removeTexturePlayer(player,1,id_competition);
	}
	
	public static void removeTexturePlayer(Player player, int equipment,int id_competition){
		// This is the same path that setPlayerCostume checks before reusing a texture, so deleting
		// it forces a rebuild.
		string path = Application.persistentDataPath+"/player_"+equipment+"_"+player.id;
		if (System.IO.File.Exists(path)){
			System.IO.File.Delete(path);	
		}
	}
	
	
	public void setPlayerCostume(Player player, Team team, string bambas, int id_competition, bool force_rewrite){
		this.setPlayerCostume(player,team,bambas,"ffffff", id_competition,force_rewrite);
	}
		
	
	/// <summary>
	/// bambas and guants are color strings passed through to setFace; force_rewrite skips the cache
	/// check.
	/// </summary>
	public void setPlayerCostume(Player player, Team team, string bambas, string guants,int id_competition, bool force_rewrite){
		Transform body_normal = playerobject.transform.Find("player_normal_mesh");
		// The fallback name is tried only for rol "G"; if neither child exists, the method returns
		// before touching hair or texture.
		if (body_normal==null && player.rol=="G"){
			//goalkeepers have a different avatar name
			body_normal = playerobject.transform.Find("striker3d_avatar_GK_01");
		}
		
		if (body_normal==null){
			return;	
		}

		//load the hair, first the type
		int t_shirt = team.selected_shirt;
		// Styles 0 and 1 both mean bald; higher styles map to ShowHair index style − 2, so style 2
		// becomes 0.
		if (player.hair_style==0||player.hair_style==1){
			pers.SetBald();
		}else{
			pers.ShowHair(player.hair_style-2,player.hair_color);	
		}
		//If the texture is still cached, we wont need to repaint it
		if (!force_rewrite && System.IO.File.Exists(Application.persistentDataPath+"/player_"+t_shirt+"_"+player.id)
            ){
			body_normal.renderer.material.mainTexture= textgen.getCachedTexture("player_"+t_shirt+"_"+player.id,false);
		}else{
			//We'll need to create the texture, so we get the team colors and shirt model
			if (player.rol != "G"){
				if (t_shirt==0){
					textgen.setColors(team.shirt_type,team.col_base,team.col_overlay,team.col_pants,team.col_dorsal);
				}else{
					textgen.setColors(team.shirt_type2,team.col_base2,team.col_overlay2,team.col_pants2,team.col_dorsal2);
				}
				textgen.is_goalkeeper = false;
			}else{
				//for goalkeepers, we're going to use a random FULL color
				int color = Random.Range(0,goalkeeper_colors.Length);
				textgen.setColors(0,goalkeeper_colors[color],goalkeeper_colors[color],goalkeeper_colors[color],"ffffff");
				textgen.is_goalkeeper = true;
			}
			textgen.setEscut("teams/"+team.flag);
			
			// eyes, eyebrows and mouth are shifted up by one, while skin, bear and hair_style are
			// passed as stored.
			textgen.setFace(player.skin,player.bear,player.eyes+1,player.hair_style,player.eyebrows+1,player.mouth+1,bambas,player.dorsal,guants);
			// The old texture is destroyed before the new one is assigned, so rebuilds don't keep
			// the previous texture alive.
			if (body_normal.renderer.material.mainTexture != null){
				Object.DestroyImmediate(body_normal.renderer.material.mainTexture,false);	
			}
			body_normal.renderer.material.mainTexture = textgen.getCachedTexture("player_"+t_shirt+"_"+player.id,force_rewrite); 
		}
	}
}

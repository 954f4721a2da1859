/*
 * Picks and shows hair meshes and materials on a character rig, and swaps keeper textures by team.
 * Start loads two keeper textures and draws two random hair and material pairs. It shows the first
 * pair and, unless the object is tagged referee, applies team 0 through keeperChangeTexture. Hair
 * is shown by walking the transform tree: the child named for the chosen mesh is enabled with a
 * material, and every other child whose name contains hair is hidden.
 */
using UnityEngine;

public class personalizer : MonoBehaviour { // Each player has the same script and will get a different hair by script

	public Material[] hairMaterial;
	public bool doautotexture = true;
	public bool nigger = false;
	public int teamTexture;
	private Texture2D gk0Text,gk1Text;
	
	/// <summary>
	/// Indexes run from 0 to 8, and the public ShowHair overloads clamp into that range; for
	/// example, id 12 becomes 8.
	/// </summary>
	private static string[] hairNames = {"hair0", "hair1","hair2","hair3","hair4","hair5","hair6","hair7","asdasd"};
	
	private int hair0 = 0;
	private int hair1 = 0;
	private int hairMaterial0 = 0;
	private int hairMaterial1 = 0;
	
	public void ShowHair(int id, int mat) {
		// range check for id
		if (id < 0) id = 0;
		if (id > hairNames.Length - 1) id = hairNames.Length - 1;
		// range check for mat
		if (mat < 0) mat = 0;
		if (mat > hairMaterial.Length - 1) mat = hairMaterial.Length - 1;
		ShowHair(this.transform, hairNames[id], mat);
	}
	
	public void ShowHair(int id) {
		// range check for id
		if (id < 0) {
			id = 0;
		} else if (id > hairNames.Length - 1) {
			id = hairNames.Length - 1;
		}
		ShowHair(this.transform, hairNames[id], -1);
	}
	
	private int calculateRandomHair() {
		// Gives 0 to 8. Example: a Random.value of 0.47 gives 47 % 9 = 2. When the flag is set, 3
		// and 5 are bumped to 4 and 6.
		int hair = (int) (Random.value * 100) % 9;
		
		if (nigger) {
			if (hair == 3 || hair == 5 || hair == 9) hair++;
		}
		
		return hair;
	}
	
	private int calculateRandomHairMaterial() {
		
		// Gives 0 to 4, so hairMaterial needs at least five entries. With the flag set, 1 and 3
		// become 2 and 4.
		int hairMaterial = (int) (Random.value * 100) % 5; 
		
		if (nigger) {
			if (hairMaterial == 1 || hairMaterial == 3) hairMaterial++;
		}
		return hairMaterial;
	}
	public void ShowHair(Transform obj, string mesh ,int materialNum) {

		foreach (Transform child in obj) {

			if (child.name == mesh ) {
				child.renderer.enabled = true; 
				// A materialNum of -1 means a random material is drawn for this mesh.
				child.renderer.material = hairMaterial[ materialNum==-1? calculateRandomHairMaterial() : materialNum]; 
			}else{
				// Hair children are hidden but not descended into; all other children are searched
				// recursively.
				if (child.name.Contains("hair")) {
					child.renderer.enabled = false;	
				}else{
					ShowHair(child, mesh, materialNum);
				}
			}
		}
		
	}
	
	public void SetBald() {
		SetBald(this.transform);
	}
	
	public void SetBald(Transform obj) {
		foreach (Transform child in obj) {
			
			if (child.name.Contains("hair")) {
				child.renderer.enabled = false;
			}else{
				SetBald(child);
			}
		}
		
	}
	
	public void keeperChangeTexture(int team){
		foreach (Transform child in this.transform)
		{
			// Keeper
			if (child.name == "striker3d_avatar_GK_01"){
				// Any team other than 0 uses the second texture and hair pair. These fields are
				// filled in Start, so a call before Start assigns a null texture.
				if (team == 0){
					child.renderer.material.mainTexture = gk0Text;
					ShowHair(this.transform, hairNames[hair0], hairMaterial0);
				}else{
					child.renderer.material.mainTexture = gk1Text;
					ShowHair(this.transform, hairNames[hair1], hairMaterial1);
				}
			}
		}
	}
	// Use this for initialization
	void Start () {
		
	
		gk0Text = (Texture2D)Resources.Load("player_textures/avatar_full_Czechrepublic_gk_df", typeof(Texture2D));
		gk1Text = (Texture2D)Resources.Load("player_textures/avatar_full_denmark_gk_df", typeof(Texture2D));
		 
		hair0 = calculateRandomHair();
		hair1 = calculateRandomHair();
		
		hairMaterial0 = calculateRandomHairMaterial();
		hairMaterial1 = calculateRandomHairMaterial();
		
		ShowHair(this.transform, hairNames[hair0], hairMaterial0);
		
		if (!(this.gameObject.tag.Equals("referee")))
		{
			keeperChangeTexture(0);
		}
	}
}

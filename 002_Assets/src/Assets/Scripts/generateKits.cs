/// <summary>
/// Saves one screenshot per listed player: each update loads the player and his team, dresses the
/// scene model in the team's first shirt, captures the screen, and moves on until the list ends.
/// </summary>
public class generateKits : DefaultGUI {
  public PlayerCustomization  custome;
  public Player               captain;
  public DataTable            teams;
  public UnityEngine.GameObject   textgen;
  public UnityEngine.Transform    mesh;
  /// <summary>
  /// Processed in order, one id per frame; each id also names its output file.
  /// </summary>
  public int[]                players = new int[] {637, 4, 616, 647, 16, 626, 619, 34, 35, 43, 504, 594, 7, 482, 44, 644, 588, 607, 2419, 497, 1, 2, 46, 1163, 589, 5976, 590, 627, 14, 28, 1778, 103, 612, 973, 2337, 4182, 1004, 36, 18, 586, 959, 642, 1033, 604};

  private bool          generated;
  private int           i;

  public override void CustomStart(){
    teams = database.ExecuteQuery("select * from teams where id=2");
    custome = new PlayerCustomization(textgen, UnityEngine.GameObject.Find("player 1"));

    has_bg = false;
    title_anim = false;
    has_home_button = false;
    hasFooter = false;
  }

  public override void CustomUpdate (){

    if(generated)
      return;
    
    captain   =  Player.loadPlayer(database, players[i]);
    Team team =  Team.loadTeam(database, captain.id_team);
    // Forces the first shirt whatever the team's saved choice.
    team.selected_shirt = 0;
    custome.setPlayerCostume(captain, team, 0, captain.id == 0);
    // For id 637 this writes C:/tmp/player_637.png.
    saveTexture("" + players[i]);
    
    i++;
    if(i >= players.Length)
      generated = true;
  }

  public void saveTexture(string filename) {
    UnityEngine.Application.CaptureScreenshot("C:/tmp/player_" + filename + ".png");
  }

  public override void CustomGUI () {}

  public override void CustomPostGUI () {}

  public override void goBack () {}
}

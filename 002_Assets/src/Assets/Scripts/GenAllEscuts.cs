/// <summary>
/// Feeds every team with a positive id to GenEscuts, one per frame: each update loads the next row,
/// passes its colours, shirt type and a flag-named PNG path, and stops after the last row.
/// </summary>
public class GenAllEscuts : DefaultGUI {
	public UnityEngine.GameObject generador;
	DataTable teams;
	int current;
	bool generated = false;
	GenEscuts gen;

	public override void CustomStart(){
		has_competition_button = false;
		has_home_button = false;
		gen = generador.GetComponent<GenEscuts>();
		teams = database.ExecuteQuery("select * from teams where id>0;");
	}

	public override void CustomUpdate(){
		if(!generated) {
			Team t = Team.loadTeam(teams.Rows[current]);
			gen.setColors(t.col_base, t.col_overlay, t.col_dorsal, t.shirt_type, "c:\\escuts\\" + t.flag + ".png");
			current++;
			if(current >= teams.Rows.Count)
				generated = true;
		}
	}
}

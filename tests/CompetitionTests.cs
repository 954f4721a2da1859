using System.Linq;
using UnityEngine;
using Xunit;

public class CompetitionTests
{
	[Fact]
	public void Debug()
	{
		GameRun.Start();
		Host.Click("COMPETITIONS");
		Host.Click("North League");
		Host.Click("27");
		Host.Click("newGUI/boton_cargar");
		Host.Wait(2);
		CompetitionMenu m = GameObject.Find("CompetitionMenuManager/competition_menu").GetComponent<CompetitionMenu>();
		var f = typeof(CompetitionMenu).GetField("scrollRectY", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance);
		System.Console.WriteLine("DBG " + f.GetValue(m) + " players " + m.team.all_players.Length + " scroll " + m.scrollPositionY + " rank " + m.menu_rank.rect + " errors " + string.Join("|", Host.Errors));
	}
}

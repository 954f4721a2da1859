using System.Linq;
using UnityEngine;
using Xunit;

public class FriendlyMatchTests
{
	[Fact]
	public void Debug()
	{
		GameRun.Start();
		Host.Click("FRIENDLY MATCH");
		Host.Click("Lineup");
		System.IO.File.WriteAllText("/tmp/dbg9.txt", "subs " + GlobalData.team1.substitutes.Length + "\n" + string.Join("\n", Host.Errors) + "\n" + string.Join("\n", Host.Controls.Select(c => c.index + " " + c.kind + " " + c.text + " " + c.texture + " " + c.rect)));
	}
}

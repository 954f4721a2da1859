using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
	static void Dump(string tag)
	{
		Console.WriteLine("== " + tag + " " + Host.Scene + " state=" + GlobalData.state);
		foreach (GuiControl c in Host.Controls)
			Console.WriteLine(c.index + " " + c.kind + " \"" + c.text + "\" <" + c.texture + "> [" + c.style + "]" + (c.enabled ? "" : " (disabled)") + " " + c.rect);
		foreach (string e in Host.Errors)
			Console.WriteLine("error: " + e);
	}

	[Fact]
	public void Explore()
	{
		GameRun.Start();
		AndroidBilling.CompleteNextPurchase(InAppPayments.compra_editor);
		Host.Click("TEAM EDIT");
		Host.Click("Purchase");
		Host.Wait(3);
		Dump("after buy");
		Host.Click("North League");
		Host.Click("teams/team_14");
		Dump("team_edit");
	}
}

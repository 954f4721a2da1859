/*
 * Each test starts a scene with GameRun.Start, drives it through the Host harness (taps, back
 * presses, clicks, scene loads, waits) and then checks the resulting scene, the visible controls,
 * the files written under persistentDataPath or the confetti emitter. Every test ends by requiring
 * Host.Errors to be empty.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ToolsTests
{
	[Fact]
	public void TutorialTapReturnsToMainMenu()
	{
		GameRun.Start("Tutorial");
		Assert.Contains(Host.Controls, c => c.text == "DIRECTION CONTROL");
		Host.Tap();
		Assert.Equal("main_menu", Host.Scene);
		Assert.Empty(Host.Errors);
	}

	[Theory]
	[InlineData("multiteam")]
	[InlineData("generateKits")]
	public void KitToolsGenerateTheKitsOfTheirPlayers(string scene)
	{
		GameRun.Start(scene);
		Host.Wait(3);
		// Both tool components expose a players array, so the scene name picks which component to
		// read the ids from.
		int[] ids = scene == "multiteam" ? GameObject.Find(scene).GetComponent<multiteam>().players : GameObject.Find(scene).GetComponent<generateKits>().players;
		foreach (int id in ids)
			Assert.True(File.Exists(Application.persistentDataPath + "/player_0_" + id), "player_0_" + id);
		Player p = Player.loadPlayer(GlobalData.database, 637);
		Team t = Team.loadTeam(GlobalData.database, p.id_team);
		// The 1x1 size is only a starting point, because LoadImage resizes the texture to the
		// stored image.
		Texture2D tex = new Texture2D(1, 1);
		tex.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/player_0_637"));
		// GetPixels is row-major from the bottom-left, so index 16*width+16 is the pixel at x=16,
		// y=16; its red channel must match the team base colour to two decimal places.
		Assert.Equal(TextureGen.hexColor(t.col_base).r, tex.GetPixels()[16 * tex.width + 16].r, 2);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GenAllEscutsWritesACrestPerTeamUnderTheSaveFolder()
	{
		GameRun.Start("GenAllEscuts");
		Host.Wait(15);
		// Only teams with id above zero are expected to have a crest, named after their flag.
		DataTable teams = GlobalData.database.ExecuteQuery("select flag from teams where id>0;");
		foreach (DataRow r in teams.Rows)
			Assert.True(File.Exists(Application.persistentDataPath + "/escuts/" + r["flag"] + ".png"), r["flag"]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PenaltiesPauseResumesAndLeaves()
	{
		GameRun.Start("penalties");
		// Back opens the pause overlay, and nextbutton must both hide it and clear
		// GlobalData.pauseState.
		Host.Back();
		Assert.Contains(Host.Controls, c => c.text == "Paused");
		Host.Click("nextbutton");
		Assert.False(GlobalData.pauseState);
		Assert.DoesNotContain(Host.Controls, c => c.text == "Paused");
		Host.Back();
		Assert.Contains(Host.Controls, c => c.text == "Paused");
		Host.Click("newGUI/boton_borrar");
		Host.Click("SKIP");
		Assert.Equal("main_menu", Host.Scene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ConfetiBurstsOnTheDailyRewardAndTheLottery()
	{
		GameRun.Start("main_menu");
		// A last connection 25 hours ago is what the test relies on to make the daily reward
		// appear when main_menu reloads.
		PlayerPrefs.SetString("LastConnection", DateTime.Now.AddHours(-25).ToString("yyyy-MM-dd HH:mm:ss"));
		Host.LoadScene("main_menu");
		Assert.True(DailyRewards.visible);
		Assert.Equal(1, GameObject.Find("Confeti").GetComponent<Confeti>().particle_emiter.particleEmitter.emitted);
		Host.LoadScene("lottery");
		Host.Click("powercards/card_0");
		Assert.True(GameObject.Find("Confeti").GetComponent<Confeti>().particle_emiter.particleEmitter.emitted > 0);
		Assert.Empty(Host.Errors);
	}
}

/*
 * Loads each registered standalone scene in turn after one game start, waits a second and checks
 * that it draws at least one control. Each scene's name is the message of its assertion, so a
 * failure names the scene; errors are checked once, after the last scene.
 */
using UnityEngine;
using Xunit;

public class EngineScenesTests
{
	[Fact]
	public void EveryRegisteredSceneThatStandsAloneStartsAndShowsItsControls()
	{
		GameRun.Start();
		foreach (string scene in new string[] { "match_options", "credits", "select_tactic", "create_competition", "select_competition", "store", "lottery", "career_options", "career_levels", "career_level_1", "career_level_2", "career_level_3", "career_level_4", "career_level_5", "career_level_6", "career_level_7", "career_level_8", "career_level_9", "career_level_10", "interstitial", "penalties", "Tutorial", "ViewMissions", "testclick" }) {
			Application.LoadLevel(scene);
			Host.Wait(1);
			Assert.True(Host.Controls.Count > 0, scene);
		}
		Assert.Empty(Host.Errors);
	}
}

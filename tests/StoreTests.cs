/*
 * Tests the store and the purchases it completes: the coin packs, the team editor, the games
 * limit, a star player and removing ads. AndroidBilling.CompleteNextPurchase queues a successful
 * result for the next buy; without it the purchase ends unpaid. After each purchase the tests
 * wait, then check coins, PlayerPrefs flags or rows of the game database.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
	static bool Shown(string text)
	{
		return Host.Controls.Any(c => c.text == text);
	}

	static void Next(string label)
	{
		// Finds the label, then the first small next arrow after it in control order, so each
		// option row's own arrow is clicked.
		int at = Host.Controls.First(c => c.text == label).index;
		Host.Click(Host.Controls.First(c => c.index > at && c.texture == "newGUI/boton_next_petit").index.ToString());
	}

	[Fact]
	public void StoreOffersCoinPacksBuyingEndsUnpaidAndBackReturns()
	{
		GameRun.Start();
		Host.Click("COMPETITIONS");
		Assert.Equal("select_competition", Host.Scene);
		int coins = GlobalData.golden_balls;
		Host.Click("newGUI/fondo_balones");
		Assert.Equal("store", Host.Scene);
		Assert.True(Shown("1,000 coins") && Shown("3,000 coins") && Shown("10,000 coins") && Shown("25,000 coins"));
		Assert.True(Shown(InAppPayments.getProductByNameID(InAppPayments.buy_2000_coins).price));
		// Drags 600 to the left to bring the later offers into view.
		Host.Drag(-600);
		Assert.True(Shown("60,000 coins") && Shown("REMOVE ADS") && Shown("REMOVE"));
		Host.Back();
		Assert.Equal("select_competition", Host.Scene);
		Host.Click("newGUI/fondo_balones");
		// No completion is queued, so this buy ends unpaid; the store closes to the previous scene
		// and the coins stay the same.
		Host.Click("BUY");
		Host.Wait(3);
		Assert.Equal("select_competition", Host.Scene);
		Assert.Equal(coins, GlobalData.golden_balls);
		AndroidBilling.CompleteNextPurchase(InAppPayments.buy_2000_coins);
		Host.Click("newGUI/fondo_balones");
		Host.Click("BUY");
		Host.Wait(3);
		// The pack queued here adds 1000 coins.
		Assert.Equal(coins + 1000, GlobalData.golden_balls);
		// Opening the store with type 4 already selected must not log errors.
		Store.selected_type = 4;
		Host.LoadScene("store");
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BoughtTeamEditorSavesTeamKitsAndPlayerLooks()
	{
		GameRun.Start();
		AndroidBilling.CompleteNextPurchase(InAppPayments.compra_editor);
		Host.Click("TEAM EDIT");
		Host.Click("Purchase");
		Host.Wait(3);
		Assert.Equal("select_competition", Host.Scene);
		Host.Click("North League");
		Host.Click("teams/team_14");
		Assert.Equal("team_edit", Host.Scene);
		// Clicks the name field by index so the typed text goes into it.
		Host.Click(Host.Controls.First(c => c.style == "textfield").index.ToString());
		Host.Type("Ace Rovers");
		Next("Shirt style");
		Next("Base color");
		Host.Click("newGUI/boton_cargar");
		Assert.Equal("select_team", Host.Scene);
		Assert.True(Shown("Ace Rovers"));
		DataTable t = GlobalData.database.ExecuteQuery("select * from teams where id=14;");
		Assert.Equal("Ace Rovers", t.Rows[0]["name"].ToString());
		// One step each on shirt style and base color gives style 4 and color 002973, saved in the
		// teams row.
		Assert.Equal("4", t.Rows[0]["shirt_type"].ToString());
		Assert.Equal("002973", t.Rows[0]["col_base"].ToString());
		Host.Click("teams/team_14");
		Assert.True(Shown("Diag.Line") && Shown("Dark Blue"));
		Host.Click("Players");
		Assert.Equal("players_edit", Host.Scene);
		Next("Skin");
		Host.Back();
		Assert.Equal("team_edit", Host.Scene);
		// One step on Skin saves 2 for this player once the player screen is left with Back.
		DataTable p = GlobalData.database.ExecuteQuery("select skin from players where id_team=14 and name='Tomas Eckert';");
		Assert.Equal("2", p.Rows[0]["skin"].ToString());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CompletedGamesLimitPurchaseRaisesTheLimit()
	{
		GameRun.Start();
		Host.Click("newGUI/games_left");
		AndroidBilling.CompleteNextPurchase(InAppPayments.increase_limit);
		Host.Click("Purchase");
		Host.Wait(3);
		// The completed purchase sets the limit to 10 and stores a 1 under the product id.
		Assert.Equal(10, PlayerPrefs.GetInt("GamesLeftLimit", 0));
		Assert.Equal(1, PlayerPrefs.GetInt(InAppPayments.increase_limit, 0));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CompletedStarPlayerPurchaseJoinsTheTeam()
	{
		GameRun.Start();
		Host.Click("COMPETITIONS");
		Host.Click("North League");
		Host.Click("teams/team_14");
		Host.Click("newGUI/boton_cargar");
		// Takes the fourth of the matching menu buttons in control order, which opens the list
		// showing the star player.
		Host.Click(Host.Controls.Where(c => c.kind == "Button" && c.texture == "newGUI/boton_menu_bn").Skip(3).First().index.ToString());
		Assert.True(Shown("Cristiano Romualdo"));
		// Looks up the player's team in the current saved game, once before the purchase and once
		// after.
		string team = "select id_team from players_stats where id=1419 and id_saved_game=" + GlobalData.currentcompetition.id + ";";
		string before = GlobalData.database.ExecuteQuery(team).Rows[0]["id_team"].ToString();
		Assert.NotEqual("" + GlobalData.currentcompetition.user_team, before);
		AndroidBilling.CompleteNextPurchase(InAppPayments.star_player_32);
		Host.Click("newGUI/pijama_row");
		Host.Click("Purchase");
		Host.Wait(3);
		// After the purchase the player's team is the user's team.
		Assert.Equal("" + GlobalData.currentcompetition.user_team, GlobalData.database.ExecuteQuery(team).Rows[0]["id_team"].ToString());
		Assert.Equal(1, PlayerPrefs.GetInt(InAppPayments.star_player_32, 0));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void InterstitialCompletedRemoveAdsEndsTheAds()
	{
		GameRun.Start("penalties");
		// Back then delete ends the penalties, which leads to the screen with REMOVE ADS.
		Host.Back();
		Host.Click("newGUI/boton_borrar");
		Assert.True(AdBurst.adsEnabled());
		AndroidBilling.CompleteNextPurchase(InAppPayments.remove_ads);
		Host.Click("REMOVE ADS");
		Host.Wait(3);
		Assert.False(AdBurst.adsEnabled());
		// Removing ads also writes 1 to VersionUpdateNumber.
		Assert.Equal(1, PlayerPrefs.GetInt("VersionUpdateNumber", 0));
		// With ads off, asking for an interstitial goes straight to main_menu once Host settles.
		GlobalData.goToInterstital("main_menu", string.Empty);
		Host.Settle();
		Assert.Equal("main_menu", Host.Scene);
		Assert.Empty(Host.Errors);
	}
}

/*
 * Drives a friendly match from the main menu through the team preview, kit, team, tactic and
 * lineup choices, the power-card screen, the match itself and the summary and lottery screens.
 * Each test first calls GameRun.Start, which gives it a fresh save directory. The tests then read
 * the results back from GlobalData, PlayerPrefs and the card table of main.bytes. The default
 * balance of 250 coins, checked in MainMenuTests, is the base for the coin figures below.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FriendlyMatchTests
{
	/// <summary>
	/// Matches a control by its label or by its texture name, so one helper can find both buttons
	/// and team crests.
	/// </summary>
	static bool Shown(string text)
	{
		return Host.Controls.Any(c => c.text == text || c.texture == text);
	}

	/// <summary>
	/// Opens main.bytes on its own connection and returns the num column of the first row for the
	/// given type. A type with no row counts as 0, so a card that was never bought reads the same
	/// as one used up.
	/// </summary>
	static int PowerCards(int type)
	{
		SqliteDatabase db = new SqliteDatabase();
		db.Open("main.bytes");
		DataTable t = db.ExecuteQuery("select num from powercards where type=" + type + ";");
		return t.Rows.Count == 0 ? 0 : int.Parse(t.Rows[0]["num"]);
	}

	/// <summary>
	/// Goes from the main menu to the match: opens the preview, goes to the card screen, picks the
	/// velocitat card and starts. That card is the one the other tests find free on a new save.
	/// </summary>
	static void KickOff()
	{
		Host.Click("FRIENDLY MATCH");
		Host.Click("ball_button");
		Host.Click("powercards/card_velocitat");
		Host.Click("nextbutton");
	}

	[Fact]
	public void PreviewShowsTeamsSwitchesKitsAndGoesBack()
	{
		GameRun.Start();
		Host.Click("FRIENDLY MATCH");
		Assert.Equal("match_preview", Host.Scene);
		Assert.True(Shown("Norbridge") && Shown("Ironvale") && Shown("teams/team_2") && Shown("teams/team_11"));
		Host.Click("newGUI/boton_shirt_petit");
		Assert.Equal(1, GlobalData.team1.selected_shirt);
		// Host.Click also takes a control index as a string; the last shirt button on the preview
		// is taken as the second team's, the first as the first team's.
		Host.Click(Host.Controls.Last(c => c.texture == "newGUI/boton_shirt_petit").index.ToString());
		Assert.Equal(1, GlobalData.team2.selected_shirt);
		Host.Click("Options");
		Assert.Equal("match_options", Host.Scene);
		Host.Back();
		Assert.Equal("match_preview", Host.Scene);
		Host.Back();
		Assert.Equal("main_menu", Host.Scene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ChangeButtonsPickAnotherTeamForEitherSide()
	{
		GameRun.Start();
		Host.Click("FRIENDLY MATCH");
		// The last Change button is taken as the second side's. The plain text click further down
		// hits the first match, which is shown to change team1.
		Host.Click(Host.Controls.Last(c => c.text == "Change").index.ToString());
		Assert.Equal("select_competition", Host.Scene);
		Host.Click("North League");
		Host.Click("teams/team_14");
		Assert.Equal("match_preview", Host.Scene);
		Assert.Equal(14, GlobalData.team2.id);
		Assert.True(Shown("Ashford"));
		Host.Click("Change");
		Host.Click("South League");
		Host.Click("teams/team_214");
		Assert.Equal("match_preview", Host.Scene);
		Assert.Equal(214, GlobalData.team1.id);
		Assert.True(Shown("Copper") && Shown("Ashford"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ChosenTacticIsSavedAndUsed()
	{
		GameRun.Start();
		Host.Click("FRIENDLY MATCH");
		Host.Click("Tactic");
		Assert.Equal("select_tactic", Host.Scene);
		Host.Click("442");
		Host.Click("newGUI/boton_cargar");
		Assert.Equal("match_preview", Host.Scene);
		Assert.Equal("442", PlayerPrefs.GetString("last_tactic", ""));
		Assert.Equal(4, PlayerPrefs.GetInt("TacticSelected", 0));
		Assert.Equal("newTactics/442", GlobalData.TacticTeam0);
		Host.Click("Lineup");
		Assert.Equal(4, GameObject.Find("SelectLineup").GetComponent<SelectLineup>().sel_tactic);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SwappedSubstituteStaysInTheLineupOfThePreview()
	{
		GameRun.Start();
		Host.Click("FRIENDLY MATCH");
		Host.Click("Lineup");
		Player keeper = GlobalData.team1.goalkeeper, sub = GlobalData.team1.substitutes[0];
		// Clicks the control just before the goalkeeper's pill, going by index order, which is
		// taken here as the keeper's row.
		Host.Click((Host.Controls.First(c => c.texture == "newGUI/pastilla_alineacion_portero").index - 1).ToString());
		Host.Click("newGUI/pijama_row");
		Host.Click("Change");
		Host.Click("newGUI/boton_cargar");
		// Waits one second before reading the scene, so the confirm has had time to return to the
		// preview.
		Host.Wait(1);
		Assert.Equal("match_preview", Host.Scene);
		Assert.Equal(sub.id, GlobalData.team1.goalkeeper.id);
		Host.Click("Lineup");
		Assert.Equal(keeper.id, GlobalData.team1.substitutes[0].id);
		Assert.True(Shown(keeper.ShortenName()));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CardsFreeFirstThenBoughtWithCoinsElseStore()
	{
		GameRun.Start();
		Host.Click("FRIENDLY MATCH");
		Host.Click("ball_button");
		Assert.Equal("select_cards", Host.Scene);
		Host.Click("powercards/card_velocitat");
		// The first selection is free: the count for type 63 is 1 right after the click, with no
		// purchase step.
		Assert.Equal(1, PowerCards(63));
		Host.Click("powercards/powerup_defensaOFF");
		// Prices appear once a second card is picked; 200 is what the next purchase costs.
		Assert.True(Shown("200") && Shown("375"));
		Host.Click("Purchase");
		Assert.Equal(1, PowerCards(65));
		// 250 - 200 = 50 coins left after buying the defence card.
		Assert.Equal(50, GlobalData.golden_balls);
		Host.Click("powercards/powerup_xutarOFF");
		// The shooting card costs 375, more than the 50 left, so Purchase opens the store instead
		// and nothing is added for type 61.
		Host.Click("Purchase");
		Assert.Equal("store", Host.Scene);
		Assert.Equal(0, PowerCards(61));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void UnselectedCardIsKeptAndBuyingItAgainAddsOne()
	{
		GameRun.Start();
		Host.Click("FRIENDLY MATCH");
		Host.Click("ball_button");
		Host.Click("powercards/card_velocitat");
		Host.Click("powercards/powerup_velocitatOFF");
		// No keeps the card selected and closes the prompt; OK on the second try unselects it.
		Host.Click("No");
		Assert.False(Shown("Sure to unselect powercard"));
		Host.Click("powercards/powerup_velocitatOFF");
		Host.Click("OK");
		Host.Click("powercards/powerup_velocitatOFF");
		Host.Click("Purchase");
		// The unselected card went back into stock as 1; buying it again adds one to make 2, paid
		// from 250 and leaving 50.
		Assert.Equal(2, PowerCards(63));
		Assert.Equal(50, GlobalData.golden_balls);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void NextUsesTheCardsAndKickOffSpendsAGame()
	{
		GameRun.Start();
		KickOff();
		Assert.EndsWith("StadiumLevel", Host.Scene);
		// Starting the match uses the selected card, so its stock drops to 0 and the flag for it
		// is set in GlobalData. The games counter goes from the full 5 to 4.
		Assert.Equal(0, PowerCards(63));
		Assert.Equal(1, GlobalData.velocitat_activat);
		Assert.Equal(4, PlayerPrefs.GetInt("GamesLeftNum", 0));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WithNoGamesLeftThePreviewOffersMoreGames()
	{
		GameRun.Start();
		PlayerPrefs.SetInt("GamesLeftNum", 0);
		// Writes the time in the same format the other tests use, set to now, so no refill time
		// has passed when the preview reads it.
		PlayerPrefs.SetString("GamesLeftLastTime", System.DateTime.Now.ToString("yyyy-MM-dd H:mm:ss"));
		Host.Click("FRIENDLY MATCH");
		Host.Click("ball_button");
		Assert.Equal("match_preview", Host.Scene);
		Assert.True(Shown("Refill games") && Shown("0 Games left"));
		// The last Purchase control belongs to the refill popup. No purchase was queued with
		// AndroidBilling, so it ends unpaid: the scene and the zero count stay.
		Host.Click(Host.Controls.Last(c => c.text == "Purchase").index.ToString());
		Assert.Equal("match_preview", Host.Scene);
		Assert.Equal(0, GlobalData.getCurrentGamesLeft());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BackPausesWithStatsAndGoalsThenCancelEndsEarly()
	{
		GameRun.Start();
		KickOff();
		// Ten seconds of play first, so the pause shows a running match with stats.
		Host.Wait(10);
		Host.Back();
		Assert.True(GlobalData.pauseState);
		Assert.True(Shown("Shots") && Shown("Possession"));
		// The GOALS tab replaces the stats view, so Shots is no longer shown.
		Host.Click("GOALS");
		Assert.False(Shown("Shots"));
		Host.Click("nextbutton");
		Assert.False(GlobalData.pauseState);
		Host.Wait(20);
		Host.Back();
		// The delete button asks to end the match; Yes ends it early and goes to the summary.
		Host.Click("newGUI/boton_borrar");
		Host.Click("Yes");
		Assert.Equal("summary", Host.Scene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FullTimeThenSummaryAndLotteryPrizeIsCredited()
	{
		GameRun.Start();
		KickOff();
		// Full time plus one second: with the default 5 minutes that is 5 * 60 + 1 = 301 seconds.
		Host.Wait(GlobalData.DurationMinutes * 60 + 1);
		Assert.True(GlobalData.endGameState);
		Assert.Equal(1, GlobalData.last_winner);
		Host.Click("nextbutton");
		Assert.Equal("summary", Host.Scene);
		Assert.True(Shown(GlobalData.goals_1.ToString()) && Shown(GlobalData.goals_2.ToString()));
		Host.Click("nextbutton");
		Assert.Equal("lottery", Host.Scene);
		// Takes the coins, the games left and the summed stock of card types 61 to 70 before the
		// lottery. Any of them going up counts as the prize being credited.
		int balls = GlobalData.golden_balls, games = GlobalData.getCurrentGamesLeft(), cards = Enumerable.Range(61, 10).Sum(PowerCards);
		Host.Click("powercards/card_0");
		Host.Wait(3);
		// Coins are read from PlayerPrefs here, so the prize has to be saved as well as held in
		// memory.
		Assert.True(PlayerPrefs.GetInt("golden_balls", 0) > balls || GlobalData.getCurrentGamesLeft() > games || Enumerable.Range(61, 10).Sum(PowerCards) > cards);
		Host.Click("nextbutton");
		Assert.Equal("main_menu", Host.Scene);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Plays a full match with team 214 on side one. It uses the first Change button, clicks the
	/// given card controls on the card screen, starts the match and waits past full time.
	/// </summary>
	static void PlayToFullTimeWithTeam214(params string[] cards)
	{
		GameRun.Start();
		Host.Click("FRIENDLY MATCH");
		Host.Click("Change");
		Host.Click("South League");
		Host.Click("teams/team_214");
		Host.Click("ball_button");
		foreach (string card in cards)
			Host.Click(card);
		Host.Click("nextbutton");
		Host.Wait(GlobalData.DurationMinutes * 60 + 1);
	}

	[Fact]
	public void ExtraTimeCostsCoinsAndWithoutThemTheStoreEndsTheMatch()
	{
		PlayToFullTimeWithTeam214("powercards/card_velocitat");
		// These tests need side one not to be ahead at full time.
		Assert.True(GlobalData.goals_1 <= GlobalData.goals_2);
		Host.Click("Extra time");
		Host.Click("Purchase");
		// The velocitat card is free, so the balance is 250 and extra time costs 200, leaving 50.
		Assert.Equal(50, GlobalData.golden_balls);
		Assert.False(GlobalData.endGameState);
		// Extra time runs a third of the match: 5 * 60 / 3 + 1 = 101 seconds by default.
		Host.Wait(GlobalData.DurationMinutes * 60 / 3 + 1);
		Assert.True(GlobalData.endGameState);
		// The second extra-time offer shows the 50-coin balance; 50 is less than 200, so Purchase
		// opens the store.
		Assert.True(Shown("50"));
		Host.Click("Extra time");
		Host.Click("Purchase");
		Assert.Equal("store", Host.Scene);
		// Back from that store leads to the summary, not to the match.
		Host.Back();
		Assert.Equal("summary", Host.Scene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ExtraTimeWithCoinsBoughtInTheStoreGoesBackToTheMatch()
	{
		// Buying the defence card takes 200 of 250, so there are 50 coins when extra time is
		// offered.
		PlayToFullTimeWithTeam214("powercards/card_velocitat", "powercards/powerup_defensaOFF", "Purchase");
		string match = Host.Scene;
		Host.Click("Extra time");
		Host.Click("Purchase");
		Assert.Equal("store", Host.Scene);
		// Queues a completed purchase so the next BUY click in the store succeeds.
		AndroidBilling.CompleteNextPurchase(InAppPayments.buy_2000_coins);
		Host.Click("BUY");
		Host.Wait(3);
		Assert.Equal(match, Host.Scene);
		// 50 left, plus 1000 from the pack, minus 200 for extra time, is 850. After the purchase,
		// play goes back to the same match scene.
		Assert.Equal(50 + 1000 - 200, GlobalData.golden_balls);
		Assert.False(GlobalData.endGameState);
		Host.Wait(GlobalData.DurationMinutes * 60 / 3 + 1);
		Assert.True(GlobalData.endGameState);
		Assert.Empty(Host.Errors);
	}
}

/*
 * Runs the power card screen shown before a match, where the player can switch on one boost per
 * stat (speed, defense, resistance, technique and shot). Each boost is level 1 from a small card
 * or level 2 from a big card. CustomStart loads the cards and selects any stat whose card is
 * already owned. CustomGUI draws the five stat buttons and the cancel popup, and CustomPostGUI
 * handles the Next button, the purchase menu, the buy popup and a one-time tutorial. The methods
 * share the five *_activat levels, offsetnum and the show_* flags, and any open overlay disables
 * the main buttons. Pressing Next spends one card per active stat, copies the levels into
 * GlobalData and jumps to the match scene.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class SelectCards : DefaultGUI
{
	public DefaultGUI.GUIObject player1;
	public Player captain1;
	public PlayerCustomization custome1;
	public GameObject textgen;
	public Hashtable powercards;
	public Powercard power;
	/// <summary>
	/// Ten slots indexed by Powercards.getIndexType(card type). activatePowercard sets a card's
	/// slot to 1, and confirming the cancel popup sets both slots of that stat back to 0.
	/// </summary>
	public int[] offsetnum;
	public DefaultGUI.GUIObject[] baraja;
	/// <summary>
	/// Each stat keeps three images at one spot: [0] is the clickable base button drawn every
	/// frame, [1] is drawn over it at level 1 and [2] at level 2.
	/// </summary>
	private DefaultGUI.GUIObject[] powerup_velocitat;
	private DefaultGUI.GUIObject[] powerup_defensa;
	private DefaultGUI.GUIObject[] powerup_resistencia;
	private DefaultGUI.GUIObject[] powerup_tecnica;
	private DefaultGUI.GUIObject[] powerup_xutar;
	/// <summary>
	/// Selected level per stat: 0 off, 1 from the small card, 2 from the big card. CustomPostGUI
	/// copies these into GlobalData and reports them as level × 25, so 25 or 50.
	/// </summary>
	public int velocitat_activat;
	public int defensa_activat;
	public int resistencia_activat;
	public int tecnica_activat;
	public int xutar_activat;
	/// <summary>
	/// Close button of the purchase menu; showPosibilities resets its alpha to 1 each time the menu
	/// opens.
	/// </summary>
	private DefaultGUI.GUIObject close_card_view;
	private DefaultGUI.GUIPopUp cancel_popup;
	/// <summary>
	/// Small and big card of the stat last opened by showPosibilities; setUpPayments builds the two
	/// panels from them and showPayments spends or activates them.
	/// </summary>
	private Powercard small_card;
	private Powercard big_card;
	/// <summary>
	/// While any of these flags or popupBuyCard.visible is set, the stat buttons and the Next
	/// button are drawn with GUI.enabled off, so only the open overlay reacts.
	/// </summary>
	private bool show_power_menu;
	private bool show_cancel_menu;
	private bool show_tutorial_menu;
	/// <summary>
	/// Stat key stored by showCancel and matched by the cancel popup's OK branch. Only velocitat,
	/// defensa, resistencia, tecnica and xutar reset anything.
	/// </summary>
	private string popup_close_type;
	private DefaultGUI.GUIPopupIAP popupBuyCard;
	private Powercard cardBuyPopup;
	private float cardsXDesp;
	private float cardsXBase;
	private float cardsYup;
	private float cardsYdown;
	private DefaultGUI.GUIObject buy_bg1;
	private DefaultGUI.GUILabel buy_title1;
	private DefaultGUI.GUIGoldCost buy_cost1;
	private DefaultGUI.GUILabel buy_desctiption1;
	private DefaultGUI.GUIObject buy_icon1;
	private DefaultGUI.GUIObject buy_button_ok1;
	private DefaultGUI.GUIObject buy_bg2;
	private DefaultGUI.GUILabel buy_title2;
	private DefaultGUI.GUIGoldCost buy_cost2;
	private DefaultGUI.GUILabel buy_desctiption2;
	private DefaultGUI.GUIObject buy_icon2;
	private DefaultGUI.GUIObject buy_button_ok2;
	private DefaultGUI.GUIObject[] tutorial_cards;
	private DefaultGUI.GUILabel[] tutorial_cards_text;
	private DefaultGUI.GUILabel tutorial_text;
	private DefaultGUI.GUILabel tutorial_title;
	/// <summary>
	/// Guards the costume setup in CustomUpdate so it runs on the first update only.
	/// </summary>
	public bool started;
	public SelectCards()
	{
		popup_close_type = string.Empty;
		cardsXDesp = 75f;
		cardsXBase = -50f;
		cardsYup = -40f;
		cardsYdown = 100f;
	}
	/// <summary>
	/// Builds all widgets once, then selects the stats whose cards are already owned and decides
	/// whether the tutorial opens. powercards and offsetnum must be set here before any other
	/// method reads them.
	/// </summary>
	public override void CustomStart()
	{
		captain1 = Player.loadCaptain(DefaultGUI.database, GlobalData.team1.id);
		custome1 = new PlayerCustomization(textgen, GameObject.Find("player 1"));
		player1 = new DefaultGUI.GUIObject(TextAnchor.MiddleLeft, -360f, 0f, 1200f, 600f, true);
		powercards = Powercards.loadPowercards();
		offsetnum = new int[10];
		has_bg = true;
		hasFooter = true;
		hasTitle = true;
		has_corners = true;
		title = LocaleManager.getLiteral("power_cards");
		powerup_velocitat = new DefaultGUI.GUIObject[3];
		powerup_velocitat[0] = new DefaultGUI.GUIObject("powercards/powerup_velocitatOFF", TextAnchor.MiddleRight, 230f, -110f, null);
		powerup_velocitat[1] = new DefaultGUI.GUIObject("powercards/powerup_velocitat25", TextAnchor.MiddleRight, 230f, -110f, null);
		powerup_velocitat[2] = new DefaultGUI.GUIObject("powercards/powerup_velocitat50", TextAnchor.MiddleRight, 230f, -110f, null);
		powerup_defensa = new DefaultGUI.GUIObject[3];
		powerup_defensa[0] = new DefaultGUI.GUIObject("powercards/powerup_defensaOFF", TextAnchor.MiddleRight, 235f, 120f, null);
		powerup_defensa[1] = new DefaultGUI.GUIObject("powercards/powerup_defensa25", TextAnchor.MiddleRight, 235f, 120f, null);
		powerup_defensa[2] = new DefaultGUI.GUIObject("powercards/powerup_defensa50", TextAnchor.MiddleRight, 235f, 120f, null);
		powerup_resistencia = new DefaultGUI.GUIObject[3];
		powerup_resistencia[0] = new DefaultGUI.GUIObject("powercards/powerup_resistenciaOFF", TextAnchor.MiddleRight, 510f, 10f, null);
		powerup_resistencia[1] = new DefaultGUI.GUIObject("powercards/powerup_resistencia25", TextAnchor.MiddleRight, 510f, 10f, null);
		powerup_resistencia[2] = new DefaultGUI.GUIObject("powercards/powerup_resistencia50", TextAnchor.MiddleRight, 510f, 10f, null);
		powerup_tecnica = new DefaultGUI.GUIObject[3];
		powerup_tecnica[0] = new DefaultGUI.GUIObject("powercards/powerup_tecnicaOFF", TextAnchor.MiddleRight, 505f, -135f, null);
		powerup_tecnica[1] = new DefaultGUI.GUIObject("powercards/powerup_tecnica25", TextAnchor.MiddleRight, 505f, -135f, null);
		powerup_tecnica[2] = new DefaultGUI.GUIObject("powercards/powerup_tecnica50", TextAnchor.MiddleRight, 505f, -135f, null);
		powerup_xutar = new DefaultGUI.GUIObject[3];
		powerup_xutar[0] = new DefaultGUI.GUIObject("powercards/powerup_xutarOFF", TextAnchor.MiddleRight, 530f, 150f, null);
		powerup_xutar[1] = new DefaultGUI.GUIObject("powercards/powerup_xutar25", TextAnchor.MiddleRight, 530f, 150f, null);
		powerup_xutar[2] = new DefaultGUI.GUIObject("powercards/powerup_xutar50", TextAnchor.MiddleRight, 530f, 150f, null);
		tutorial_cards = new DefaultGUI.GUIObject[5];
		tutorial_cards[0] = new DefaultGUI.GUIObject("powercards/card_velocitat", TextAnchor.MiddleCenter, -360f, 0f, null);
		tutorial_cards[1] = new DefaultGUI.GUIObject("powercards/card_defensa", TextAnchor.MiddleCenter, -180f, 0f, null);
		tutorial_cards[2] = new DefaultGUI.GUIObject("powercards/card_resistencia", TextAnchor.MiddleCenter, 0f, 0f, null);
		tutorial_cards[3] = new DefaultGUI.GUIObject("powercards/card_tecnica", TextAnchor.MiddleCenter, 180f, 0f, null);
		tutorial_cards[4] = new DefaultGUI.GUIObject("powercards/card_xutar", TextAnchor.MiddleCenter, 360f, 0f, null);
		Powercard powercard3 = default(Powercard);
		Powercard powercard4 = default(Powercard);
		Powercard powercard5 = default(Powercard);
		Powercard powercard7 = default(Powercard);
		tutorial_cards_text = new DefaultGUI.GUILabel[5];
		// The tutorial labels read the localized name of each small card directly, so powercards
		// must hold all five small card types.
		Powercard powercard = (Powercard)this.powercards[Powercards.type_speed_small];
		tutorial_cards_text[0] = new DefaultGUI.GUILabel(TextAnchor.MiddleCenter, LocaleManager.getLiteral(powercard.name), "centeredlabelwhite", -360f, 120f, 190f, 250f);
		Powercard powercard2 = (Powercard)this.powercards[Powercards.type_defense_small];
		tutorial_cards_text[1] = new DefaultGUI.GUILabel(TextAnchor.MiddleCenter, LocaleManager.getLiteral(powercard2.name), "centeredlabelwhite", -180f, 120f, 190f, 250f);
		powercard3 = (Powercard)this.powercards[Powercards.type_resistance_small];
		tutorial_cards_text[2] = new DefaultGUI.GUILabel(TextAnchor.MiddleCenter, LocaleManager.getLiteral(powercard3.name), "centeredlabelwhite", 0f, 120f, 190f, 250f);
		powercard4 = (Powercard)this.powercards[Powercards.type_technique_small];
		tutorial_cards_text[3] = new DefaultGUI.GUILabel(TextAnchor.MiddleCenter, LocaleManager.getLiteral(powercard4.name), "centeredlabelwhite", 180f, 120f, 190f, 250f);
		powercard5 = (Powercard)this.powercards[Powercards.type_shoot_small];
		tutorial_cards_text[4] = new DefaultGUI.GUILabel(TextAnchor.MiddleCenter, LocaleManager.getLiteral(powercard5.name), "centeredlabelwhite", 360f, 120f, 190f, 250f);
		tutorial_title = new DefaultGUI.GUILabel(TextAnchor.MiddleCenter, LocaleManager.getLiteral("tutorial_cards_title"), "centeredlabelwhite", 0f, -200f, 500f, 250f);
		tutorial_text = new DefaultGUI.GUILabel(TextAnchor.MiddleCenter, LocaleManager.getLiteral("tutorial_cards_text"), "centeredlabelwhite", 0f, 200f, 700f, 250f);
		close_card_view = new DefaultGUI.GUIObject("newGUI/boton_borrar", TextAnchor.UpperRight, 10f, 10f, null);
		cancel_popup = new DefaultGUI.GUIPopUp(LocaleManager.getLiteral("powercards"), LocaleManager.getLiteral("sure_to_unselect_powercard"), LocaleManager.getLiteral("OK"), LocaleManager.getLiteral("NO"), false);
		string[] array = Powercards.imagenesBaraja(powercards);
		// Every card with num > 0 goes through activatePowercard, so the screen opens with owned
		// boosts already on. If a stat has both its small and big card in stock, the level kept is
		// that of whichever card is enumerated later, and Hashtable enumeration has no fixed
		// order.
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(powercards.Values);
		while (enumerator.MoveNext())
		{
			Powercard celements2 = (Powercard)enumerator.Current;
			powercard7 = celements2;
			UnityRuntimeServices.Update(enumerator, celements2);
			if (powercard7.num > 0)
				activatePowercard(powercard7);
		}
		// The buy popup starts hidden and is drawn every frame by CustomPostGUI.
		popupBuyCard = popupBalonesRich(0f, string.Empty, 0, "coins", string.Empty);
		popupBuyCard.visible = false;
		// The tutorial opens only once: the pref reads 0 when unset and is set to 1 the moment the
		// tutorial is shown.
		if (PlayerPrefs.GetInt("show_tutorial_menu_powercards", 0) == 0)
		{
			show_tutorial_menu = true;
			PlayerPrefs.SetInt("show_tutorial_menu_powercards", 1);
		}
	}
	/// <summary>
	/// Places card i of baraja on a two-row grid. baraja must already have at least i + 1 slots,
	/// and an empty image name falls back to the default card picture.
	/// </summary>
	public void createCard(int i, string img)
	{
		if (img == string.Empty) img = "powercards/card_0";
		// Even i gives y = -65 + 15 = -50 and odd i gives y = 65 + 15 = 80, so cards alternate
		// between the top and bottom rows.
		int cardy = (((i % 2) * 2) - 1) * 65 + 15;
		// Each pair shares a column 93 units apart: i = 0 or 1 gives x = -93 + 20 = -73, and i = 2
		// or 3 gives x = 20. The (i % 2) * 0 term adds nothing.
		int cardx = ((((i / 2) - 1) * 93) + ((i % 2) * 0)) + 20;
		this.baraja[i] = new DefaultGUI.GUIObject(img, TextAnchor.MiddleLeft, (float)cardx, (float)cardy, null);
	}
	public override void CustomUpdate()
	{
		if (!this.started)
		{
			// Dresses the captain model on the first update only. A competition match passes the
			// current competition id, and any other game state passes 0.
			this.custome1.setPlayerCostume(this.captain1, GlobalData.team1, GlobalData.state != GameState.Competition ? 0 : GlobalData.currentcompetition.id, false);
			this.started = true;
		}
	}
	public override void CustomGUI()
	{
		// Any open overlay turns input off for everything drawn below, until one of the overlays
		// turns it back on.
		if ((this.popupBuyCard.visible || this.show_cancel_menu) || (this.show_tutorial_menu || this.show_power_menu))
		{
			GUI.enabled = false;
		}
		this.player1.draw();
		// The base button either asks to cancel a boost that is on or opens the purchase menu to
		// pick one. The same pattern repeats for the other four stats.
		if (this.powerup_velocitat[0].button())
		{
			if (this.velocitat_activat > 0)
			{
				this.showCancel("velocitat");
			}
			else
			{
				this.showPosibilities("velocitat");
			}
		}
		// The level image is drawn after the button, on top of it. Level 0 draws nothing extra.
		if (this.velocitat_activat == 1)
		{
			this.powerup_velocitat[1].draw();
		}
		else if (this.velocitat_activat == 2)
		{
			this.powerup_velocitat[2].draw();
		}
		if (this.powerup_defensa[0].button())
		{
			if (this.defensa_activat > 0)
			{
				this.showCancel("defensa");
			}
			else
			{
				this.showPosibilities("defensa");
			}
		}
		if (this.defensa_activat == 1)
		{
			this.powerup_defensa[1].draw();
		}
		else if (this.defensa_activat == 2)
		{
			this.powerup_defensa[2].draw();
		}
		if (this.powerup_resistencia[0].button())
		{
			if (this.resistencia_activat > 0)
			{
				this.showCancel("resistencia");
			}
			else
			{
				this.showPosibilities("resistencia");
			}
		}
		if (this.resistencia_activat == 1)
		{
			this.powerup_resistencia[1].draw();
		}
		else if (this.resistencia_activat == 2)
		{
			this.powerup_resistencia[2].draw();
		}
		if (this.powerup_tecnica[0].button())
		{
			if (this.tecnica_activat > 0)
			{
				this.showCancel("tecnica");
			}
			else
			{
				this.showPosibilities("tecnica");
			}
		}
		if (this.tecnica_activat == 1)
		{
			this.powerup_tecnica[1].draw();
		}
		else if (this.tecnica_activat == 2)
		{
			this.powerup_tecnica[2].draw();
		}
		if (this.powerup_xutar[0].button())
		{
			if (this.xutar_activat > 0)
			{
				this.showCancel("xutar");
			}
			else
			{
				this.showPosibilities("xutar");
			}
		}
		if (this.xutar_activat == 1)
		{
			this.powerup_xutar[1].draw();
		}
		else if (this.xutar_activat == 2)
		{
			this.powerup_xutar[2].draw();
		}
		// GUI.enabled is turned back on just for the popup, because the check at the top turned it
		// off while show_cancel_menu is set.
		if (this.show_cancel_menu)
		{
			GUI.enabled = true;
			this.cancel_popup.draw();
			if (this.cancel_popup.buttonOK())
			{
				// OK turns the stat off and clears the offsetnum slots of both card sizes. Card
				// counts are not touched here, and the popup closes whichever branch matched.
				if (this.popup_close_type == "velocitat")
				{
					this.velocitat_activat = 0;
					this.offsetnum[Powercards.getIndexType(Powercards.type_speed_small)] = 0;
					this.offsetnum[Powercards.getIndexType(Powercards.type_speed_big)] = 0;
				}
				else if (this.popup_close_type == "defensa")
				{
					this.defensa_activat = 0;
					this.offsetnum[Powercards.getIndexType(Powercards.type_defense_small)] = 0;
					this.offsetnum[Powercards.getIndexType(Powercards.type_defense_big)] = 0;
				}
				else if (this.popup_close_type == "resistencia")
				{
					this.resistencia_activat = 0;
					this.offsetnum[Powercards.getIndexType(Powercards.type_resistance_small)] = 0;
					this.offsetnum[Powercards.getIndexType(Powercards.type_resistance_big)] = 0;
				}
				else if (this.popup_close_type == "tecnica")
				{
					this.tecnica_activat = 0;
					this.offsetnum[Powercards.getIndexType(Powercards.type_technique_small)] = 0;
					this.offsetnum[Powercards.getIndexType(Powercards.type_technique_big)] = 0;
				}
				else if (this.popup_close_type == "xutar")
				{
					this.xutar_activat = 0;
					this.offsetnum[Powercards.getIndexType(Powercards.type_shoot_small)] = 0;
					this.offsetnum[Powercards.getIndexType(Powercards.type_shoot_big)] = 0;
				}
				this.show_cancel_menu = false;
			}
			// NO keeps the boost and closes the popup. It also clears show_power_menu.
			if (this.cancel_popup.buttonNO())
			{
				this.show_cancel_menu = false;
				this.closePowerMenu();
			}
		}
	}
	/// <summary>
	/// Draws the purchase menu when open. Input is turned back on for it unless the buy popup is
	/// showing, which keeps the popup on top as the only active element.
	/// </summary>
	public void showPowerMenu()
	{
		if (this.show_power_menu)
		{
			GUI.enabled = true;
			if (this.popupBuyCard.visible)
			{
				GUI.enabled = false;
			}
			DefaultGUI.fillFondoNegro();
			this.showPayments();
		}
	}
	/// <summary>
	/// Selects a stat from a card type: small types give level 1 and big types give level 2,
	/// replacing any level the stat had. A type matching none of the ten leaves all levels
	/// unchanged.
	/// </summary>
	public void activatePowercard(Powercard card)
	{
		if (card.type == Powercards.type_speed_small)
		{
			this.velocitat_activat = 1;
		}
		else if (card.type == Powercards.type_defense_small)
		{
			this.defensa_activat = 1;
		}
		else if (card.type == Powercards.type_resistance_small)
		{
			this.resistencia_activat = 1;
		}
		else if (card.type == Powercards.type_technique_small)
		{
			this.tecnica_activat = 1;
		}
		else if (card.type == Powercards.type_shoot_small)
		{
			this.xutar_activat = 1;
		}
		else if (card.type == Powercards.type_speed_big)
		{
			this.velocitat_activat = 2;
		}
		else if (card.type == Powercards.type_defense_big)
		{
			this.defensa_activat = 2;
		}
		else if (card.type == Powercards.type_resistance_big)
		{
			this.resistencia_activat = 2;
		}
		else if (card.type == Powercards.type_technique_big)
		{
			this.tecnica_activat = 2;
		}
		else if (card.type == Powercards.type_shoot_big)
		{
			this.xutar_activat = 2;
		}
		// A card with none in stock gets one through inc. This happens, for example, when the
		// tutorial picks a small card the player does not own, so that the check below can mark it
		// in offsetnum.
		if (card.num == 0)
		{
			card.inc();
		}
		if (card.num > 0)
		{
			this.offsetnum[Powercards.getIndexType(card.type)] = 1;
		}
		// Choosing a card, whether bought or picked, also closes the purchase menu.
		if (this.show_power_menu)
		{
			this.closePowerMenu();
		}
	}
	/// <summary>
	/// Draws the Next button and the overlays that must sit above the main widgets: the purchase
	/// menu, the buy popup and the tutorial.
	/// </summary>
	public override void CustomPostGUI()
	{
		if ((this.popupBuyCard.visible || this.show_cancel_menu) || (this.show_tutorial_menu || this.show_power_menu))
		{
			GUI.enabled = false;
		}
		// Next commits the selection. It stores the five levels, spends the cards, reports the
		// choices and leaves the screen.
		if (DefaultGUI.botNext.button())
		{
			GlobalData.velocitat_activat = this.velocitat_activat;
			GlobalData.defensa_activat = this.defensa_activat;
			GlobalData.resistencia_activat = this.resistencia_activat;
			GlobalData.tecnica_activat = this.tecnica_activat;
			GlobalData.xutar_activat = this.xutar_activat;
			// Only the card matching each level is spent. For example, velocitat_activat = 2 calls
			// use() on the big speed card and leaves the small one untouched.
			if (this.velocitat_activat == 1)
			{
				(this.powercards[Powercards.type_speed_small] as Powercard).use();
			}
			if (this.defensa_activat == 1)
			{
				(this.powercards[Powercards.type_defense_small] as Powercard).use();
			}
			if (this.resistencia_activat == 1)
			{
				(this.powercards[Powercards.type_resistance_small] as Powercard).use();
			}
			if (this.tecnica_activat == 1)
			{
				(this.powercards[Powercards.type_technique_small] as Powercard).use();
			}
			if (this.xutar_activat == 1)
			{
				(this.powercards[Powercards.type_shoot_small] as Powercard).use();
			}
			if (this.velocitat_activat == 2)
			{
				(this.powercards[Powercards.type_speed_big] as Powercard).use();
			}
			if (this.defensa_activat == 2)
			{
				(this.powercards[Powercards.type_defense_big] as Powercard).use();
			}
			if (this.resistencia_activat == 2)
			{
				(this.powercards[Powercards.type_resistance_big] as Powercard).use();
			}
			if (this.tecnica_activat == 2)
			{
				(this.powercards[Powercards.type_technique_big] as Powercard).use();
			}
			if (this.xutar_activat == 2)
			{
				(this.powercards[Powercards.type_shoot_big] as Powercard).use();
			}
			// Analytics label is stat name plus level × 25: level 1 sends speed_25 and level 2
			// sends speed_50.
			if (this.velocitat_activat > 0)
			{
				mobileIntegration.trackEvent("powercards", "use", "speed_" + (this.velocitat_activat * 25), 1L);
			}
			if (this.defensa_activat > 0)
			{
				mobileIntegration.trackEvent("powercards", "use", "defense_" + (this.defensa_activat * 25), 1L);
			}
			if (this.resistencia_activat > 0)
			{
				mobileIntegration.trackEvent("powercards", "use", "stamina_" + (this.resistencia_activat * 25), 1L);
			}
			if (this.tecnica_activat > 0)
			{
				mobileIntegration.trackEvent("powercards", "use", "ballcontrol_" + (this.tecnica_activat * 25), 1L);
			}
			if (this.xutar_activat > 0)
			{
				mobileIntegration.trackEvent("powercards", "use", "shoot_" + (this.xutar_activat * 25), 1L);
			}
			string scene = GlobalData.goToPlayMatch();
			// A one-minute duration overrides the scene chosen by goToPlayMatch with
			// CareerDefault.scene_name.
			if (GlobalData.DurationMinutes == 1)
			{
				scene = CareerDefault.scene_name;
			}
			DefaultGUI.jumpScene(scene);
		}
		// The purchase menu is drawn after the Next button, so it sits on top of it. Input is then
		// forced on for the buy popup and the tutorial below.
		this.showPowerMenu();
		GUI.enabled = true;
		// When the buy popup's draw reports a confirmation, the card held in cardBuyPopup is
		// selected.
		if (this.popupBuyCard.draw())
		{
			this.activatePowercard(this.cardBuyPopup);
		}
		if (this.show_tutorial_menu)
		{
			GUI.enabled = true;
			// Covers the window with the overlay texture tinted black at 80% opacity, then
			// restores the previous GUI colour so the cards draw normally.
			Color color = GUI.color;
			GUI.color = Color.black;
			Color color2 = GUI.color;
			color2.a = 0.8f;
			GUI.color = color2;
			GUI.DrawTexture(DefaultGUI.fullWindowRect, DefaultGUI.textoverlay);
			GUI.color = color;
			// The else-if chain handles at most one tutorial card per frame. Picking one gives the
			// small card of that stat, free if none is owned, and closes the tutorial.
			if (this.tutorial_cards[0].buttonShrink(45f))
			{
				this.activatePowercard(this.powercards[Powercards.type_speed_small] as Powercard);
				this.show_tutorial_menu = false;
			}
			else if (this.tutorial_cards[1].buttonShrink(45f))
			{
				this.activatePowercard(this.powercards[Powercards.type_defense_small] as Powercard);
				this.show_tutorial_menu = false;
			}
			else if (this.tutorial_cards[2].buttonShrink(45f))
			{
				this.activatePowercard(this.powercards[Powercards.type_resistance_small] as Powercard);
				this.show_tutorial_menu = false;
			}
			else if (this.tutorial_cards[3].buttonShrink(45f))
			{
				this.activatePowercard(this.powercards[Powercards.type_technique_small] as Powercard);
				this.show_tutorial_menu = false;
			}
			else if (this.tutorial_cards[4].buttonShrink(45f))
			{
				this.activatePowercard(this.powercards[Powercards.type_shoot_small] as Powercard);
				this.show_tutorial_menu = false;
			}
			this.tutorial_cards_text[0].draw();
			this.tutorial_cards_text[1].draw();
			this.tutorial_cards_text[2].draw();
			this.tutorial_cards_text[3].draw();
			this.tutorial_cards_text[4].draw();
			// The title is drawn in red and the colour is reset to white for the body text. The
			// white stays as the shared default afterwards.
			GuiStaticFunctions.default_color = Color.red;
			GuiStaticFunctions.showLabel(this.tutorial_title.rect.x, this.tutorial_title.rect.y, this.tutorial_title.rect.width, this.tutorial_title.rect.height, 40f, this.tutorial_title.text, false, GuiStaticFunctions.style_40);
			GuiStaticFunctions.default_color = Color.white;
			GuiStaticFunctions.showLabel(this.tutorial_text.rect.x, this.tutorial_text.rect.y, this.tutorial_text.rect.width, this.tutorial_text.rect.height, 30f, this.tutorial_text.text, false, GuiStaticFunctions.style_30);
		}
	}
	/// <summary>
	/// Opens the cancel popup for a stat key. CustomGUI keeps drawing the popup until OK or NO
	/// clears the flag.
	/// </summary>
	public void showCancel(string type)
	{
		this.popup_close_type = type;
		this.show_cancel_menu = true;
	}
	public void closePowerMenu()
	{
		this.show_power_menu = false;
	}
	/// <summary>
	/// Opens the purchase menu for one stat and loads its small and big cards. type must be one of
	/// the five keys CustomGUI passes, because any other leaves both cards null and setUpPayments
	/// reads their names.
	/// </summary>
	public void showPosibilities(string type)
	{
		this.show_power_menu = true;

		this.small_card = null;
		this.big_card = null;
		if (type == "velocitat")
		{
			this.small_card = (Powercard)this.powercards[Powercards.type_speed_small];
			this.big_card = (Powercard)this.powercards[Powercards.type_speed_big];
		}
		else if (type == "defensa")
		{
			this.small_card = (Powercard)this.powercards[Powercards.type_defense_small];
			this.big_card = (Powercard)this.powercards[Powercards.type_defense_big];
		}
		else if (type == "resistencia")
		{
			this.small_card = (Powercard)this.powercards[Powercards.type_resistance_small];
			this.big_card = (Powercard)this.powercards[Powercards.type_resistance_big];
		}
		else if (type == "tecnica")
		{
			this.small_card = (Powercard)this.powercards[Powercards.type_technique_small];
			this.big_card = (Powercard)this.powercards[Powercards.type_technique_big];
		}
		else if (type == "xutar")
		{
			this.small_card = (Powercard)this.powercards[Powercards.type_shoot_small];
			this.big_card = (Powercard)this.powercards[Powercards.type_shoot_big];
		}
		// Makes the close button fully visible again each time the menu opens.
		this.close_card_view.alpha = 1;

		this.setUpPayments();
	}
	/// <summary>
	/// Rebuilds both purchase panels on every opening: the small card on the left panel at x = -220
	/// and the big card on the right at x = 220. Each widget is placed by dividing its panel's rect
	/// edges by DefaultGUI.xp or DefaultGUI.yp and adding a fixed offset.
	/// </summary>
	public void setUpPayments()
	{
		this.buy_bg1 = new DefaultGUI.GUIObject("newGUI/menu_jugador_seleccio", TextAnchor.MiddleCenter, -220f, 0f, null);
		this.buy_title1 = new DefaultGUI.GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral(this.small_card.name), "leftlabelwhite", this.buy_bg1.rect.xMin / DefaultGUI.xp + 14f, this.buy_bg1.rect.yMin / DefaultGUI.xp + 12f, 333f, 34f);
		this.buy_cost1 = new DefaultGUI.GUIGoldCost(Coins.compra_powercard_small + string.Empty, TextAnchor.UpperLeft, this.buy_bg1.rect.xMin / DefaultGUI.xp + 145f, this.buy_bg1.rect.yMin / DefaultGUI.xp + 240f, false);
		// The description text comes from the card name plus the _desc suffix.
		this.buy_desctiption1 = new DefaultGUI.GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral(this.small_card.name + "_desc"), "leftlabelblack", this.buy_bg1.rect.xMin / DefaultGUI.xp + 150f, this.buy_bg1.rect.yMin / DefaultGUI.xp + 10f, 190f, 250f);
		this.buy_icon1 = new DefaultGUI.GUIObject("store/" + Powercards.getPurchaseIconType(this.small_card.type), TextAnchor.UpperLeft, this.buy_bg1.rect.xMin / DefaultGUI.xp + 15f, this.buy_bg1.rect.yMin / DefaultGUI.yp + 85f, null);
		this.buy_button_ok1 = new DefaultGUI.GUIObject(LocaleManager.getLiteral("purchase"), TextAnchor.UpperLeft, this.buy_bg1.rect.xMin / DefaultGUI.xp + 100f, this.buy_bg1.rect.yMax / DefaultGUI.yp - 77f, DefaultGUI.default_skin.GetStyle("buttontactic"));
		this.buy_bg2 = new DefaultGUI.GUIObject("newGUI/menu_jugador_seleccio", TextAnchor.MiddleCenter, 220f, 0f, null);
		this.buy_title2 = new DefaultGUI.GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral(this.big_card.name), "leftlabelwhite", this.buy_bg2.rect.xMin / DefaultGUI.xp + 14f, this.buy_bg2.rect.yMin / DefaultGUI.xp + 12f, 333f, 34f);
        this.buy_cost2 = new DefaultGUI.GUIGoldCost(Coins.compra_powercard_big + string.Empty, TextAnchor.UpperLeft, this.buy_bg2.rect.xMin / DefaultGUI.xp + 145f, this.buy_bg2.rect.yMin / DefaultGUI.xp + 240f, false);
		this.buy_desctiption2 = new DefaultGUI.GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral(this.big_card.name + "_desc"), "leftlabelblack", this.buy_bg2.rect.xMin / DefaultGUI.xp + 150f, this.buy_bg2.rect.yMin / DefaultGUI.xp + 10f, 190f, 250f);
		this.buy_icon2 = new DefaultGUI.GUIObject("store/" + Powercards.getPurchaseIconType(this.big_card.type), TextAnchor.UpperLeft, this.buy_bg2.rect.xMin / DefaultGUI.xp + 15f, this.buy_bg2.rect.yMin / DefaultGUI.yp + 85f, null);
		this.buy_button_ok2 = new DefaultGUI.GUIObject(LocaleManager.getLiteral("purchase"), TextAnchor.UpperLeft, this.buy_bg2.rect.xMin / DefaultGUI.xp + 100f, this.buy_bg2.rect.yMax / DefaultGUI.yp - 77f, DefaultGUI.default_skin.GetStyle("buttontactic"));
	}
	/// <summary>
	/// Draws both panels and handles their purchase buttons and the close button. It runs only
	/// while show_power_menu is set.
	/// </summary>
	public void showPayments()
	{
		this.buy_bg1.draw();
		this.buy_title1.draw();
		this.buy_cost1.draw();
		this.buy_desctiption1.draw();
		this.buy_icon1.draw();
		this.buy_bg2.draw();
		this.buy_title2.draw();
		this.buy_cost2.draw();
		this.buy_desctiption2.draw();
		this.buy_icon2.draw();
		if (this.buy_button_ok1.button())
		{
			// With enough golden balls, the small card's price is deducted, the card count goes up
			// and the card is selected. activatePowercard then skips its own inc, because num is
			// already above zero, and closes the menu.
			if (GlobalData.golden_balls >= Coins.compra_powercard_small)
			{
				DefaultGUI.substractGoldenBalls(Coins.compra_powercard_small, this.buy_title1.text);
				this.small_card.inc();
				this.activatePowercard(this.small_card);
			}
			else
			{
				// Without enough golden balls the player is sent to the store. The current scene
				// name is recorded in Store.prev_scene, and GlobalData.closeGame is set before the
				// jump.
				Store.selected_type = 0;
				Store.prev_scene = Application.loadedLevelName;
				GlobalData.closeGame = true;
				DefaultGUI.jumpScene("store", true);
			}
		}
		// Same flow as the small card, using the big card's price and level 2.
		if (this.buy_button_ok2.button())
		{
			if (GlobalData.golden_balls >= Coins.compra_powercard_big)
			{
				DefaultGUI.substractGoldenBalls(Coins.compra_powercard_big, this.buy_title2.text);
				this.big_card.inc();
				this.activatePowercard(this.big_card);
			}
			else
			{
				Store.selected_type = 0;
				Store.prev_scene = Application.loadedLevelName;
				GlobalData.closeGame = true;
				DefaultGUI.jumpScene("store", true);
			}
		}
		// Closes the menu without selecting anything. The stat stays at level 0.
		if (this.close_card_view.buttonShrink(10f))
		{
			this.closePowerMenu();
		}
	}
}

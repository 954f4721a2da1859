/*
 * Runs a Unity reward-lottery screen where the player picks one of three face-down cards and
 * receives a random reward. CustomStart builds the deck and cards, and a click in CustomGUI calls
 * lottery() to roll the reward through setLotteryValues. Chained iTween callbacks then take
 * control through animUpdate, startAnimUpdate2, PayLottery, startGoAway and finishGoAway. Shared
 * fields such as lottery_type, lottery_val, power and player carry the rolled reward across those
 * steps. can_replay gates the exit button.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable()]
public class Lottery : DefaultGUI{

	public string lottery_name=string.Empty;
	public int lottery_type;
	public int lottery_val;
	public string lottery_icon=string.Empty;

	public GUIObject gui_icon;
	public GUIObject translate_icon;
	public GUILabel gui_name;
	public GUIObject relottery;
	public GUIObject relottery_label;
	public GUIObject playerback;
	public GUIObject gamesup;
	public GUIPlayer playerup;
	public GUILabel playername;
	public GUILabel winText;
	public bool has_free_shot=false;
	public GUIObject confetti;
	public GUIObject increase_expl;
	public bool lottery_done=false;
	public bool can_replay=false;

	public float shrinkVal=100;
	public float shrinkValTranslate;

	public Hashtable powercards;

	public Powercard power;

	public GUIObject[] baraja;
	public int num_cartas=0;

	public GUIObject[] trilero;

	public GUILabel choose_label;

	public GUIPopupIAP popupRetry;

	public Player player;

	public int animation_index;

	public float relottery_srink=0;

	public override void CustomStart()
	{
		powercards=Powercards.loadPowercards();
		has_bg=true;
		hasFooter=true;
		hasTitle=true;
		has_corners=true;
		title=LocaleManager.getLiteral("power_cards");
		confetti=new GUIObject(TextAnchor.UpperLeft,0,0,1024,512,true);
		increase_expl=new GUIObject(TextAnchor.MiddleCenter,353,0,512,512,true,"newGUI/renderTextMedium");
		winText=new GUILabel(TextAnchor.UpperCenter,"0","centeredlabel",344,-300,50,50);
		lottery_done=false;
		can_replay=false;

		// When arriving from the store, the screen starts already finished and the exit is
		// unlocked; the flag is cleared so it only applies to this one start.
		if (commingFromStore==true)
		{
			lottery_done=true;
			can_replay=true;
			commingFromStore=false;
		}

		String[] imgs=Powercards.imagenesBaraja(powercards);
		num_cartas=imgs.Length;
		// The deck always holds ten slots, and the loop reads imgs[0] to imgs[9], whatever
		// num_cartas is.
		baraja=new GUIObject[10];

		int i=0;
		while (i<10)
		{
			String img=imgs[i];

			createCard(i, img);

			i=i+1;
		}

		// The retry popup is built hidden; while it is visible, CustomGUI disables input for
		// everything drawn before it.
		popupRetry=popupBalonesRich(Coins.loteria,"loteria",0,"coins","lottery/button_retry2");
		popupRetry.visible=false;

		trilero=new GUIObject[3];
		// The three choice cards sit 210 apart, at x = -200, 10 and 220.
		float nx=-200;
		for (i=0;i<trilero.Length;i++)
		{
			trilero[i]=new GUIObject("powercards/card_0",TextAnchor.MiddleCenter,nx,0);
			nx=nx+210;
		}

		choose_label=new GUILabel(TextAnchor.MiddleCenter, LocaleManager.getLiteral("choose_your_reward"),"centeredlabel",0, 150, 600,50);

		playerup=null;
		gamesup=null;
	}

	//i index of Card 0-9, img resource name
	public void createCard(int i, string img)
	{
		// Lays cards out in two staggered rows. Even indices go at y=-35 and odd ones at y=65;
		// each pair moves right by 55. For example, i=0 gives (-65,-35), i=1 gives (-55,65) and
		// i=9 gives (165,65). An empty img falls back to the card back.
		if (img==string.Empty)
			img="powercards/card_0";
		int y=(i%2*2-1)*50+15;
		int x=(i/2-1)*55+i%2*10-10;
		baraja[i]=new GUIObject(img, TextAnchor.MiddleLeft, x, y);
	}

	//Animate buttons
	public void animUpdate(float size)
	{
		// Driven from -0.2 to 1 by the bounce tween, so shrinkVal goes from 60 down to 0 and the
		// reward icon grows to full size.
		shrinkVal=(1.0f-size)*50;
		playerback.animAppearRight(size);
	}

	public void animUpdateTrilero(float size)
	{
		for (int i=0;i<trilero.Length;i++)
			trilero[i].alpha=size;

		// size runs from 1 to 0, fading the choice cards. dx is measured again on each call, so
		// the icon moves toward translate_icon a little more each frame and lands on its x exactly
		// when size reaches 0.
		float dx=translate_icon.rect.x-gui_icon.rect.x;
		gui_icon.rect.x=gui_icon.rect.x+dx*(1-size);
	}

	/// <summary>
	/// Runs after the reveal bounce. Average (type 1) and games (type 3) rewards first slide
	/// winText down before PayLottery. The other types pay at once. For type 1 in a competition, a
	/// random non-powered-up player of the user's team is loaded and shown.
	/// </summary>
	public void startAnimUpdate2()
	{
		bool animate=false;
		if (lottery_type==1)
		{
			animate=true;
			winText.text="+"+lottery_val;
			if (GlobalData.currentcompetition!=null)
			{
				DataTable dt=DefaultGUI.database.ExecuteQuery("select * from players_stats ps,players p where ps.id_team="+GlobalData.currentcompetition.user_team+" and ps.powerup=0 and ps.id=p.id order by random() limit 1;");
				if (dt.Rows.Count>0)
				{
					player=Player.loadPlayer(dt.Rows[0]);
					player.loadStats(DefaultGUI.database,GlobalData.currentcompetition.id,0);
					playerup=new GUIPlayer(player,playername.rect.x/xp+38,playername.rect.y/yp-138,TextureFaceGen.getCached(player.id,GlobalData.currentcompetition.id));
					playername.text=player.name;
				}
			}
		}
		else if (lottery_type==3)
		{
			animate=true;
			winText.text="+"+lottery_val;
			gamesup=new GUIObject("newGUI/boton_ball",TextAnchor.UpperLeft,playername.rect.x/xp+62,playername.rect.y/yp-105);
			playername.text=LocaleManager.getLiteral("games")+": "+GlobalData.getCurrentGamesLeft();
		}

		if (animate)
		{
			iTween.ValueTo(this.gameObject,iTween.Hash(
			                                      "from",-0.01f,
			                                      "to",1f,
			                                      "onupdate","animUpdate2",
			                                      "onComplete","PayLottery",
			                                      "time",1.2f,
			                                      "easetype",iTween.EaseType.easeInCubic
			                                      ));
		}
		else
			PayLottery();
		lottery_done=true;
	}

	public void animUpdate2(float size)
	{
		// Moves winText from just above 0 to 272*yp over 1.2 seconds.
		winText.rect.y=272*yp*size;
	}

	//Animate lose card
	public void startGoAway()
	{
		// Swaps the moving icon for a fixed copy that keeps the current shrink value.
		gui_icon.alpha=0;
		shrinkValTranslate=shrinkVal;
		translate_icon.alpha=1;
		
		if (lottery_type==4)
		{
			// For a power card reward, the deck slot for that power type is redrawn with the won
			// card's icon, and that slot is remembered for the flashing.
			createCard(Powercards.getIndexType(power.type),power.icon);
			animation_index=Powercards.getIndexType(power.type);
		}

		iTween.ValueTo(gameObject,iTween.Hash(
		                                      "from",0f,
		                                      "to",4f,
		                                      "onupdate","animUpdateGoAway",
		                                      "onComplete","finishGoAway",
		                                      "time",1.6f,
		                                      "easetype",iTween.EaseType.easeOutCubic
		                                      ));
	}

	public void animUpdateGoAway(float newval)
	{
		if (lottery_type==4)
		{
			// newval runs from 0 to 4, giving four cosine cycles. Alpha swings between 1.0 (cos=1)
			// and 0.6 (cos=-1, e.g. newval=0.5).
			float val=(Mathf.Cos(newval*2*Mathf.PI)+1)/2f*0.4f+0.6f;
			baraja[animation_index].alpha=val;
		}
	}

	public void finishGoAway()
	{
		if (lottery_type==4)
			baraja[animation_index].alpha=1;
		// Only now can the player leave through botNext, and the retry button becomes visible.
		can_replay=true;
		relottery.alpha=1;
		relottery_label.alpha=1;
	}

	public void highlightRelottery()
	{
		// With a free shot, the value pulses between -16 and 0 at 15 radians per second; otherwise
		// it stays at 0.
		if (has_free_shot)
			relottery_srink=-8*(Mathf.Cos(Time.time*15)+1);
		else
			relottery_srink=0;
	}

//GUI
	public override void CustomUpdate()
	{
	}

	public override void CustomGUI()
	{
		// Everything until GUI.enabled is set back to true is drawn inert while the retry popup is
		// open.
		if (popupRetry.visible)
			GUI.enabled=false;

		if (playerup!=null)
		{
			playerback.draw();
			playername.draw();
			playerup.draw();
		}
		if (gamesup!=null)
		{
			playerback.draw();
			playername.draw();
			gamesup.draw();
		}
		// Clicking any choice card starts two tweens at once: the reward icon bounces in, then
		// startAnimUpdate2 follows, while the cards fade. The reward is rolled right away and the
		// icon starts from the clicked card's x.
		for (int i=0;i<trilero.Length;i++)
		if (trilero[i].buttonShrink(50))
		{
			iTween.ValueTo(this.gameObject,iTween.Hash(
			                                      "from",-0.2f,
			                                      "to",1f,
			                                      "onupdate","animUpdate",
			                                      "onComplete","startAnimUpdate2",
			                                      "time",1.8f,
			                                      "easetype",iTween.EaseType.easeOutBounce
			                                      ));

			iTween.ValueTo(this.gameObject,iTween.Hash(
			                                      "from",1f,
			                                      "to",0.0f,
			                                      "onupdate","animUpdateTrilero",
			                                      "time",1f,
			                                      "easetype",iTween.EaseType.linear
			                                      ));


			lottery ();
			gui_icon.rect.x=trilero[i].rect.x;
			choose_label.alpha=0;
		}
		// The prompt disappears once a card is picked, because its alpha is set to 0 above.
		if (choose_label.alpha>0.1f)
		{
			GuiStaticFunctions.default_color=Color.red;
			GuiStaticFunctions.showLabel(choose_label.rect.x,choose_label.rect.y,choose_label.rect.width,choose_label.rect.height,40,choose_label.text, false, GuiStaticFunctions.style_40);
		}

		confetti.draw();
		increase_expl.draw();
		gui_icon.drawShrink(shrinkVal);
		translate_icon.drawShrink(shrinkValTranslate);

		if (lottery_done==true)
		{
			GuiStaticFunctions.default_color=Color.red;
			GuiStaticFunctions.showLabel(gui_name.rect.x,gui_name.rect.y,gui_name.rect.width,gui_name.rect.height,40,gui_name.text, false, GuiStaticFunctions.style_40);
		}
		GuiStaticFunctions.default_color=Color.black;
		GuiStaticFunctions.showLabel(winText.rect.x,winText.rect.y,winText.rect.width,winText.rect.height,40,winText.text, true, GuiStaticFunctions.style_40);
		// Re-enabled before drawing the popup so the popup itself stays clickable.
		GUI.enabled=true;
		if (popupRetry.draw ())
		{
		}
	}

	public override void CustomPostGUI()
	{
		// The exit button is drawn each frame but does nothing until can_replay is set.
		if (botNext.button())
			if (can_replay)
				jumpScene(GlobalData.exit_scene);
	}

//Complex Lottery Function
	public void lottery()
	{
		if (commingFromStore==true)
		{
			setLotteryValues("nothing",5,0,"lottery/antismile01");
		}
		else
		{
			// Both rolls use integer Range, so f and p are whole numbers from 0 to 99. With
			// f=81–99 in competition mode, the reward is an average boost. Outside competition,
			// the same f values fall through to coins. f=51–80 (or 51–99 outside competition)
			// gives coins, f=41–50 gives games, and f=0–40 gives a power card.
			float f=UnityEngine.Random.Range(0,100);
			float p=UnityEngine.Random.Range(0,100);
			if (f>80 && GlobalData.state==GameState.Competition)
			{
				// p=26–99 gives +1, p=5–25 gives +2 and p=0–4 gives +5.
				if (p>25)
					setLotteryValues("average +1",1,1,"lottery/average01");
				else if (p>4)
					setLotteryValues("average +2",1,2,"lottery/average02");
				else
					setLotteryValues("average +5",1,5,"lottery/average03");
				Missions.addMission(Missions.lottery_upgrade,1);
			}
			else if (f>50)
			{	if (p>25)
					setLotteryValues("+10 coins",2,10,"lottery/coins01");
				else if (p>5)
					setLotteryValues("+20 coins",2,20,"lottery/coins02");
				else
					setLotteryValues("+100 coins",2,100,"lottery/coins03");
			}
			else if (f>40)
			{	if (p>25)
					setLotteryValues("+1 game",3,1,"lottery/juegos01");
				else
					setLotteryValues("+2 games",3,2,"lottery/juegos02");
			}
			else
			{
				// Default pick; the chain below always reassigns it, since its last test p>=0
				// holds for every roll. Each pair of bands gives the small card 15 values and the
				// big card 5.
				power=(Powercard)powercards[Powercards.type_shoot_small];
				if (p>85)
					power=(Powercard)powercards[Powercards.type_shoot_small];
				else if (p>80)
					power=(Powercard)powercards[Powercards.type_shoot_big];
				else if (p>65)
					power=(Powercard)powercards[Powercards.type_speed_small];
				else if (p>60)
					power=(Powercard)powercards[Powercards.type_speed_big];
				else if (p>45)
					power=(Powercard)powercards[Powercards.type_defense_small];
				else if (p>40)
					power=(Powercard)powercards[Powercards.type_defense_big];
				else if (p>25)
					power=(Powercard)powercards[Powercards.type_resistance_small];
				else if (p>20)
					power=(Powercard)powercards[Powercards.type_resistance_big];
				else if (p>5)
					power=(Powercard)powercards[Powercards.type_technique_small];
				else if (p>=0)
					power=(Powercard)powercards[Powercards.type_technique_big];
				setLotteryValues(LocaleManager.getLiteral(power.name),4,power.val,power.icon);
				Missions.addMission(Missions.lottery_caracteristica,1);
			}
		}
	}

//Pay Lottery
	public void PayLottery()
	{
		// Applies the rolled reward. Type 1 writes the new average_plus to players_stats and
		// rebuilds the player widget. Type 2 goes through the rewards menu. Type 3 adds games.
		// Type 4 calls inc() on the power card. Any other type, such as the store's type 5, only
		// hides winText and starts the go-away animation.
		if (lottery_type==1)
		{
			if (playerup!=null)
			{
				player.average_plus=player.average_plus+lottery_val;
				playerup=new GUIPlayer(player,playername.rect.x/xp+38,playername.rect.y/yp-138,TextureFaceGen.getCached(player.id,GlobalData.currentcompetition.id));
				DefaultGUI.database.ExecuteNonQuery("update players_stats set average_plus="+player.average_plus+" where id="+player.id+";");
			}
			GameObject.Find("explosion").GetComponent<Confeti>().CumShot();
		}
		else if (lottery_type==2)
		{
			DefaultGUI.gb_rewards_menu.showBalones(lottery_val,"lotery_reward","_"+lottery_val);
		}
		else if (lottery_type==3)
		{
			GlobalData.addGamesLeft(lottery_val);
			GameObject.Find("explosion").GetComponent<Confeti>().CumShot();
			playername.text=LocaleManager.getLiteral("games")+": "+GlobalData.getCurrentGamesLeft();
		}
		else if (lottery_type==4)
		{
			power.inc();
		}
		winText.rect.y=-500;
		startGoAway();
	}

	public override void balonesCallback()
	{
		// A purchase made from this screen's popup restarts the whole screen through CustomStart
		// before the base handling runs.
		if (referer_popGoldenBalls=="loteria")
			CustomStart();
		base.balonesCallback();
	}
	
	public void setLotteryValues(String s, int t, int v, String ic)
	{
		lottery_name=s;
		lottery_type=t;
		lottery_val=v;
		lottery_icon=ic;
		// The visible and moving icons are separate objects created at the same spot. The moving
		// one stays hidden until startGoAway.
		gui_icon=new GUIObject(lottery_icon,TextAnchor.MiddleCenter,0,-10);

		translate_icon=new GUIObject(lottery_icon,TextAnchor.MiddleCenter,0,-10);
		translate_icon.alpha=0;

		gui_name=new GUILabel(TextAnchor.MiddleCenter,LocaleManager.getLiteral(lottery_name),"centeredlabelwhite",0, 200,400,40);
		relottery=new GUIObject("lottery/button_retry2",TextAnchor.MiddleCenter,80,100);
		relottery.alpha=0;
		relottery_label=new GUIObject("lottery/label_retry",TextAnchor.MiddleCenter,220,120);
		relottery_label.alpha=0;
		playerback=new GUIObject("lottery/player_lottery01",TextAnchor.MiddleRight,-90,-40);
		// Clears any earlier reward's player or games widget so CustomGUI does not draw stale
		// panels.
		playerup=null;
		gamesup=null;
		playername=new GUILabel(TextAnchor.MiddleCenter,string.Empty,"centeredlabel",343,36,200,30);

		GameObject.Find("Confeti").GetComponent<Confeti>().CumShot();
	}

//////////FIN LOTTERY

}

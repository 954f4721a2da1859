/*
 * Registers a builder with Host for each named scene. Each builder creates GameObjects by path and
 * attaches the components that scene uses, wiring fields such as textgen, cameraFace, pause
 * objects and player rigs. Obj finds or creates each path segment, so builders that ask for the
 * same path share one object. Menu and Career register repeated patterns, and the twelve stadium
 * names share the Stadium builder.
 */
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Three prefixes times four times of day. GlobalData.goToPlayMatch returns the unprefixed
	/// four.
	/// </summary>
	public static readonly string[] stadiums = {
		"sma_dayStadiumLevel", "sma_nightStadiumLevel", "sma_dawnStadiumLevel", "sma_rainStadiumLevel",
		"med_dayStadiumLevel", "med_nightStadiumLevel", "med_dawnStadiumLevel", "med_rainStadiumLevel",
		"dayStadiumLevel", "nightStadiumLevel", "dawnStadiumLevel", "rainStadiumLevel"
	};

	public static void Register()
	{
		Host.RegisterScene("main_menu", () => {
			Obj("MainMenu").AddComponent<MainMenu>();
			Obj("DailyRewards").AddComponent<DailyRewards>();
			Confetti("Confeti");
			Obj("InAppPayments").AddComponent<InAppPayments>();
			// Adds a BurstlyManager only when GameObject.Find sees no active object of that name,
			// so it is not doubled.
			if (GameObject.Find("BurstlyManager") == null)
				Obj("BurstlyManager").AddComponent<BurstlyManager>();
		});
		Menu<MatchOptions>("match_options", true);
		Host.RegisterScene("credits", () => {
			Obj("Credits").AddComponent<Credits>();
			Player("player 1");
		});
		Host.RegisterScene("match_preview", () => {
			Obj("TutorialViewer").AddComponent<TutorialViewer>();
			MatchPreview s = Obj("MatchPreview").AddComponent<MatchPreview>();
			s.textgen = TextGen();
			s.cameraFace = CameraFace();
			Player("player 1");
			Player("player 2");
			Player("player 3");
		});
		Host.RegisterScene("select_team", () => {
			Obj("SelectTeam").AddComponent<SelectTeam>().textgen = TextGen();
			Player("player 1");
		});
		Menu<SelectTactic>("select_tactic", false);
		Menu<SelectLineup>("select_lineup", true);
		Host.RegisterScene("select_cards", () => {
			Obj("SelectCards").AddComponent<SelectCards>().textgen = TextGen();
			Player("player 1");
		});
		Menu<CreateCompetition>("create_competition", true);
		Menu<SelectCompetition>("select_competition", false);
		Host.RegisterScene("competition_menu", () => {
			Obj("TutorialViewer").AddComponent<TutorialViewer>();
			CompetitionMenuManager m = Obj("CompetitionMenuManager").AddComponent<CompetitionMenuManager>();
			CompetitionMenu home = Obj("CompetitionMenuManager/competition_menu").AddComponent<CompetitionMenu>();
			home.textgen = TextGen();
			home.cameraFace = CameraFace();
			Player("player 3");
			m.competition_menu = home.gameObject;
			m.standings = Obj("CompetitionMenuManager/standings").AddComponent<Standings>().gameObject;
			m.groupboard = Obj("CompetitionMenuManager/groupboard").AddComponent<GroupBoard>().gameObject;
			m.finals = Obj("CompetitionMenuManager/finals").AddComponent<FinalsGames>().gameObject;
			m.calendar = Obj("CompetitionMenuManager/calendar").AddComponent<Calendar>().gameObject;
			Market market = Obj("CompetitionMenuManager/market").AddComponent<Market>();
			market.bg = new DefaultGUI.GUIObject("", "", 0, 0, 0, 0);
			market.box = new DefaultGUI.GUIObject("", "", 0, 0, 0, 0);
			m.market = market.gameObject;
			m.rankings = Obj("CompetitionMenuManager/rankings").AddComponent<Rankings>().gameObject;
		});
		Menu<SeasonEnd>("season_end", false);
		Menu<Store>("store", true);
		Host.RegisterScene("lottery", () => {
			Lottery lottery = Obj("Lottery").AddComponent<Lottery>();
			lottery.gui_icon = new DefaultGUI.GUIObject("", "", 0, 0, 0, 0);
			lottery.translate_icon = new DefaultGUI.GUIObject("", "", 0, 0, 0, 0);
			Confetti("Confeti");
			Confetti("explosion");
		});
		Host.RegisterScene("team_edit", () => {
			Obj("TeamEdit").AddComponent<TeamEdit>().textgen = TextGen();
			Player("player 1");
		});
		Host.RegisterScene("players_edit", () => {
			Obj("PlayersEdit").AddComponent<PlayersEdit>().textgen = TextGen();
			Player("player 1");
		});
		Menu<CareerOptions>("career_options", false);
		Menu<CareerLevels>("career_levels", false);
		// The scene names match the career_level_N exit scene that GlobalData sets after a career
		// match.
		Career<CareerLevel1>(1);
		Career<CareerLevel2>(2);
		Career<CareerLevel3>(3);
		Career<CareerLevel4>(4);
		Career<CareerLevel5>(5);
		Career<CareerLevel6>(6);
		Career<CareerLevel7>(7);
		Career<CareerLevel8>(8);
		Career<CareerLevel9>(9);
		Career<CareerLevel10>(10);
		Host.RegisterScene("youwinLevel", () => {
			Champions s = Obj("Champions").AddComponent<Champions>();
			s.gameObject.AddComponent<AudioSource>();
			s.textgen = TextGen();
			// The goalkeeper and ten outfield rigs are all tagged Player.
			Player("gk").tag = "Player";
			for (int i = 1; i <= 10; i++)
				Player("player " + i).tag = "Player";
		});
		Menu<MatchCompetitionEnd>("match_competition_end", false);
		Menu<ExtratimePurchase>("extratime_purchase", false);
		Menu<Interstitial>("interstitial", false);
		Host.RegisterScene("summary", () => {
			Obj("TutorialViewer").AddComponent<TutorialViewer>();
			Obj("SummaryMatch").AddComponent<SummaryMatch>().textgen = TextGen();
			Player("player 1");
			Player("player 2");
		});
		// Every stadium name gets the same builder.
		foreach (string name in stadiums)
			Host.RegisterScene(name, Stadium);
		Host.RegisterScene("penalties", () => {
			// When the scene opens with no teams loaded, it opens the main database if needed and
			// loads the friendly teams saved in PlayerPrefs, defaulting to ids 2 and 11.
			if (GlobalData.team1 == null) {
				if (GlobalData.database == null) {
					SqliteDatabase.initializeDB("main");
					GlobalData.database = new SqliteDatabase();
					GlobalData.database.Open("main.bytes");
				}
				GlobalData.team1 = Team.loadTeam(GlobalData.database, PlayerPrefs.GetInt("friendly_team1", 2));
				GlobalData.team2 = Team.loadTeam(GlobalData.database, PlayerPrefs.GetInt("friendly_team2", 11));
			}
			MatchEngine e = Obj("MatchEngine").AddComponent<MatchEngine>();
			e.pause = Obj("PenaltiesPause");
			e.pause.AddComponent<PenaltiesPause>();
		});

		Menu<Tutorial>("Tutorial", false);
		Menu<ViewMissions>("ViewMissions", false);
		Menu<testclick>("testclick", false);
		Host.RegisterScene("multiteam", () => {
			multiteam s = Obj("multiteam").AddComponent<multiteam>();
			s.textgen = TextGen();
			s.player_prefab = Player("player");
			Obj("Main Camera").AddComponent<Camera>();
		});
		Host.RegisterScene("generateKits", () => {
			generateKits s = Obj("generateKits").AddComponent<generateKits>();
			s.textgen = TextGen();
			s.mesh = Player("player 1").transform.Find("player_normal_mesh");
		});
		Host.RegisterScene("GenAllEscuts", () => {
			GenAllEscuts s = Obj("GenAllEscuts").AddComponent<GenAllEscuts>();
			s.generador = Obj("generador");
			s.generador.AddComponent<GenEscuts>();
		});
		Host.RegisterScene("testball", () => {
			GameObject b = Obj("ball");
			b.AddComponent<Rigidbody>();
			b.AddComponent<SphereCollider>();
			b.AddComponent<testball>();
		});
		Host.RegisterScene("Ball", () => {
			Obj("Ball/shadow_01");
			Ball b = Obj("Ball").AddComponent<Ball>();
			b.txt = Obj("txt").AddComponent<GUIText>();
		});
		Host.RegisterScene("TakeScreenshot", () => Obj("Main Camera").AddComponent<TakeScreenshot>());
	}

	/// <summary>
	/// The tutorial flag adds a TutorialViewer first. The menu object is named after its component
	/// type.
	/// </summary>
	static void Menu<T>(string scene, bool tutorial) where T : Component
	{
		Host.RegisterScene(scene, () => {
			if (tutorial)
				Obj("TutorialViewer").AddComponent<TutorialViewer>();
			Obj(typeof(T).Name).AddComponent<T>();
		});
	}

	/// <summary>
	/// Each level gets its component, a camera, and under the camera a frame plane with a noticia
	/// title, subtitle and photo.
	/// </summary>
	static void Career<T>(int level) where T : Component
	{
		Host.RegisterScene("career_level_" + level, () => {
			Obj(typeof(T).Name).AddComponent<T>();
			Obj("Main Camera").AddComponent<Camera>();
			Obj("Main Camera/frame_plane").AddComponent<Renderer>();
			Obj("Main Camera/noticia/title").AddComponent<TextMesh>();
			Obj("Main Camera/noticia/subtitle").AddComponent<TextMesh>();
			Obj("Main Camera/noticia/diari_foto").AddComponent<Renderer>();
		});
	}

	/// <summary>
	/// Shared by every stadium scene. TutorialInGame is added only in Tutorial state.
	/// </summary>
	static void Stadium()
	{
		MatchEngine e = Obj("MatchEngine").AddComponent<MatchEngine>();
		e.pause = Obj("MatchPauseStats");
		e.pause.AddComponent<MatchPauseStats>();
		if (GlobalData.state == GameState.Tutorial)
			Obj("TutorialInGame").AddComponent<TutorialInGame>();
		Obj("public");
		Obj("ball").AddComponent<SphereCollider>();
		// Builds porteria 1 and porteria 2, each with a cloth child named red.
		for (int i = 1; i <= 2; i++) {
			Porteria p = Obj("porteria " + i).AddComponent<Porteria>();
			p.clothObj = Obj("porteria " + i + "/red");
			p.clothObj.AddComponent<InteractiveCloth>();
		}
	}

	/// <summary>
	/// The TextureGen component is added once, so repeated calls in a scene return the same object.
	/// </summary>
	static GameObject TextGen()
	{
		GameObject o = Obj("textgen");
		if (o.GetComponent<TextureGen>() == null)
			o.AddComponent<TextureGen>();
		return o;
	}

	/// <summary>
	/// The camera renders into a 128×128 render texture with a 24-bit depth buffer, and is added
	/// only once.
	/// </summary>
	static GameObject CameraFace()
	{
		GameObject o = Obj("cameraFace");
		if (o.GetComponent<Camera>() == null)
			o.AddComponent<Camera>().targetTexture = new RenderTexture(128, 128, 24);
		return o;
	}

	/// <summary>
	/// The particle object is a child named after the confetti object.
	/// </summary>
	static GameObject Confetti(string name)
	{
		Confeti c = Obj(name).AddComponent<Confeti>();
		c.particle_emiter = Obj(name + "/particles");
		c.particle_emiter.AddComponent<ParticleEmitter>();
		return c.gameObject;
	}

	/// <summary>
	/// Builds a rig with animation, a mesh renderer, eight hair renderers (hair0 to hair7) and a
	/// personalizer holding five Diffuse materials.
	/// </summary>
	static GameObject Player(string name)
	{
		GameObject o = Obj(name);
		o.AddComponent<Animation>();
		Obj(name + "/player_normal_mesh").AddComponent<Renderer>();
		for (int i = 0; i < 8; i++)
			Obj(name + "/hair" + i).AddComponent<Renderer>();
		personalizer p = o.AddComponent<personalizer>();
		p.hairMaterial = new Material[5];
		for (int i = 0; i < p.hairMaterial.Length; i++)
			p.hairMaterial[i] = new Material(Shader.Find("Diffuse"));
		return o;
	}

	/// <summary>
	/// Walks the path one segment at a time and returns the last one. Example: for "A/B", a root A
	/// is reused or created, then A's child B is reused or created under it.
	/// </summary>
	static GameObject Obj(string path)
	{
		GameObject o = null;
		foreach (string name in path.Split('/')) {
			// Segments after the first are looked up only among the previous object's children.
			Transform t = o == null ? null : o.transform.Find(name);
			// The first segment is looked up at the root, through the leading slash.
			GameObject c = t != null ? t.gameObject : (o == null ? GameObject.Find("/" + name) : null);
			if (c == null) {
				c = new GameObject(name);
				if (o != null)
					c.transform.parent = o.transform;
			}
			o = c;
		}
		return o;
	}
}

// The scenes, as the Unity player would load them: each builder makes the objects, children and
// components that the scripts of that scene look up, with the inspector values they need. Art is a
// blank placeholder. Register also gives the store its catalogue and points WWW at example/web.
using System;
using System.IO;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Indexed by campaign number 0..2. Entries 1 and 2 are also the ids of the first two catalogue
	/// products added in Register, so the campaign panels, the airport and the offer popups all
	/// name products that the store lists.
	/// </summary>
	static readonly string[] productIDs = { string.Empty, "com.elvevo.airstrike.bomber.eagle", "com.elvevo.airstrike.bomber.sukoi" };
	/// <summary>
	/// Indexed by campaign number. Level starts from the launch point 5 units below one of these,
	/// so campaign 0 launches from (0, 145, -213).
	/// </summary>
	static readonly Vector3[] launchPoints = { new Vector3(0f, 150f, -213f), new Vector3(0f, 220f, 1387.2f), new Vector3(0f, 290f, 136.8f) };

	public static void Register () {
		Host.RegisterScene("home", Home);
		for (int i = 0; i < 3; i++) {
			// A for loop shares one variable across all its iterations. Without this copy, every
			// lambda would see the final value 3 and index past the end of productIDs and
			// launchPoints.
			int campaign = i;
			// Registers scene names like airportCampaign0 and level0 up to airportCampaign2 and
			// level2, each bound to its own campaign number.
			Host.RegisterScene("airportCampaign" + campaign, () => Airport(campaign));
			Host.RegisterScene("level" + campaign, () => Level(campaign));
			Host.AddResource("campaign/campaign" + campaign, new Texture2D(256, 128, TextureFormat.RGB24, false));
		}
		Host.RegisterScene("game", Game);
		Host.RegisterScene("trailer", () => Make("goPlay", null, typeof(goPlay)));
		Host.RegisterScene("gameCompleted", () => Buttons(Make("GameCompleted", null, typeof(GameCompleted)), "btnNext"));
		// AddResource takes a GameObject out of Host's live objects, so this one exists only as a
		// resource and not as an object in any scene.
		Host.AddResource("AbstractExplosion", new GameObject("AbstractExplosion"));
		foreach (string material in new[] { "CurrentEnemy", "OtherEnemy", "ExplosedEnemy" }) {
			Host.AddResource(material, new Material { name = material });
		}
		// The catalogue is cleared first, so calling Register a second time leaves four products
		// rather than eight.
		IAP.catalogue.Clear();
		IAP.catalogue.Add(new IAPProduct { productId = productIDs[1], price = "$1.99" });
		IAP.catalogue.Add(new IAPProduct { productId = productIDs[2], price = "$1.99" });
		IAP.catalogue.Add(new IAPProduct { productId = "com.elvevo.airstrike.bomber.bundle", price = "$2.99" });
		IAP.catalogue.Add(new IAPProduct { productId = "com.elvevo.airstrike.bomber.special", price = "$0.99" });
		// An existing WWW_FOLDER is left as it is; the web folder beside the application base
		// directory is used only when the variable is unset.
		if (Environment.GetEnvironmentVariable("WWW_FOLDER") == null) {
			Environment.SetEnvironmentVariable("WWW_FOLDER", Path.Combine(AppContext.BaseDirectory, "web"));
		}
	}

	public static void Home () {
		// The persistent service objects come first, ahead of the scene's own objects.
		Services();
		Make("LocalNotif", null, typeof(LocalNotif));
		Make("PerformanceProfiler", null, typeof(PerformanceProfiler));
		GameObject ui = Make("UI Root", null);
		GameObject list = Make("CampaignList", ui);
		for (int i = 0; i < 3; i++) {
			// Each panel, Campaign0 to Campaign2, gets its index, its product id and a
			// description. Only index 0 is marked free.
			GameObject panel = Make("Campaign" + i, list, typeof(CampaignPanel));
			CampaignPanel campaign = panel.GetComponent<CampaignPanel>();
			campaign.campaignIndex = i;
			campaign.isFree = i == 0;
			campaign.productID = productIDs[i];
			// The number shown is one above the index, so Campaign0 reads "Campaign 1".
			campaign.campaignDesc = "Campaign " + (i + 1) + ": strike the enemies that invade the city.";
			Buttons(panel, "freeModeLocked", "mainBackground");
			Make("levelField", panel, typeof(UILabel));
			Make("descField", panel, typeof(UILabel));
			Make("priceField", panel, typeof(UILabel));
			Make("CampaignImage", panel, typeof(UITexture));
		}
		// The two swipe buttons share a script and differ only in the message string they carry.
		Make("btnPreviousPage", ui, typeof(SwipePageButton)).GetComponent<SwipePageButton>().message = "PreviousPage";
		Make("btnNextPage", ui, typeof(SwipePageButton)).GetComponent<SwipePageButton>().message = "NextPage";
		Make("btnRestore", ui, typeof(RestoreButton));
		// The home menu's option panel allows a reset; the one built in Game passes false.
		Options(ui, true);
		// Make returns the object it creates, so the nested calls build QuitPanel, then
		// quitContainer inside it, then the two buttons inside that.
		Buttons(Make("quitContainer", Make("QuitPanel", ui, typeof(QuitPanel))), "btnYes", "btnNo");
		BasicPopup(ui, "PopupLoading");
		BasicPopup(ui, "PopupConnecting");
		Autopromo(ui);
	}

	// The paid campaigns' airport intros send OnPlaneDisplayed and OnFlyCompleted to "Airport";
	// the free campaign's sends only OnFlyCompleted.
	public static void Airport (int campaign) {
		Services();
		// The Animator and the AirportManager sit on the one object named "Airport", the object
		// that receives the animation messages described above.
		GameObject airport = Make("Airport", null, typeof(Animator), typeof(AirportManager));
		airport.GetComponent<AirportManager>().campaignIndex = campaign;
		// Campaign 0 gets the first entry of productIDs, the same one its home panel gets.
		airport.GetComponent<AirportManager>().productID = productIDs[campaign];
		GameObject ui = Make("UI Root", null);
		GameObject purchase = Make("PurchasePanel", ui);
		Buttons(purchase, "btnYes", "btnNo");
		Make("priceField", purchase, typeof(UILabel));
		BasicPopup(ui, "PopupLoading");
		BasicPopup(ui, "PopupConnecting");
	}

	// The city of a campaign, with one enemy per mission: the first a plane straight ahead of the
	// launch point, the others off to the sides and lower, so that they need steering.
	public static void Level (int campaign) {
		// For campaign 1 this gives (0, 215, 1387.2). Every position below that uses launch is
		// placed relative to this point.
		Vector3 launch = launchPoints[campaign] + Vector3.down * 5f;
		Make("GameLoader", null, typeof(GameLoader)).GetComponent<GameLoader>().campaign = campaign;
		CityMaterialColorizer colorizer = Make("CityMaterialColorizer", null, typeof(CityMaterialColorizer)).GetComponent<CityMaterialColorizer>();
		// Campaign 1 gets white fog; campaigns 0 and 2 get grey.
		colorizer.fogColor = campaign == 1 ? Color.white : Color.grey;
		colorizer.ambiantLight = Color.grey;
		colorizer.skybox = new Material { name = "sky" + campaign };
		colorizer.trottoirMaterial = new Material { name = "trottoir" };
		// Each pair holds a material with a plain name and a source material whose name carries
		// the campaign number and a colour.
		colorizer.trottoirMaterialSource = new Material { name = "trottoir" + campaign, color = Color.grey };
		colorizer.routeMaterial = new Material { name = "route" };
		colorizer.routeMaterialSource = new Material { name = "route" + campaign, color = Color.black };
		colorizer.batimentMaterial = new Material { name = "batiment" };
		colorizer.batimentMaterialSource = new Material { name = "batiment" + campaign, color = Color.white };
		// The ground is centred at z 2150 and 6000 long, so it spans z -850 to 5150 and x -450 to
		// 450. This covers every launch point. Its top face is at y 0.
		Box(Make("ground", null), new Vector3(0f, -1f, 2150f), new Vector3(900f, 2f, 6000f));
		for (int i = 0; i < 4; i++) {
			// The buildings alternate between x -200 and x 200, 400 apart, from 100 ahead of the
			// launch point. For campaign 0 they stand at z -113, 287, 687 and 1087. A centre at y
			// 80 with a height of 160 puts their base on the ground.
			Box(Make("building" + i, null), new Vector3(i % 2 == 0 ? -200f : 200f, 80f, launch.z + 100f + i * 400f), new Vector3(80f, 160f, 80f));
		}
		for (int i = 0; i < 3; i++) {
			// The three pickups sit 40 to the right of the launch point at its height, at 150, 500
			// and 850 ahead of it.
			GameObject energy = Box(Make("energy" + i, null, typeof(Energy)), launch + new Vector3(40f, 0f, 150f + i * 350f), new Vector3(10f, 10f, 10f));
			energy.tag = "Energy";
			Make("modelContainer", energy);
			Make("energyTarget", energy, typeof(GUITexture));
			Make("gainParticles", energy);
		}
		GameObject order = Make("EnemyOrder", null, typeof(EnemyOrder));
		// The array holds one enemy for each entry of GameStatics.levelsCount for this campaign.
		// The patrol below uses enemies[1], so a campaign must have at least two.
		GameObject[] enemies = new GameObject[GameStatics.levelsCount[campaign]];
		for (int i = 0; i < enemies.Length; i++) {
			// The first enemy is 250 straight ahead of the launch point. Each later one alternates
			// sides: + for an even i, - for an odd i, at 40 + (i % 5) * 30 from the centre line.
			// It sits at y 20 and 250 + 60i ahead. For example, i = 1 gives x -70 at z launch +
			// 310, i = 2 gives x 100 at z launch + 370, and i = 5 wraps back to x -40.
			Vector3 position = i == 0 ? launch + Vector3.forward * 250f : new Vector3((i % 2 == 0 ? 1f : -1f) * (40f + i % 5 * 30f), 20f, launch.z + 250f + i * 60f);
			enemies[i] = Make("enemy" + i, order, typeof(Enemy));
			enemies[i].GetComponent<Enemy>().isPlane = i == 0;
			enemies[i].transform.position = position;
			// Make zeroes the child's local position, and Box then gives it the enemy's own world
			// position. The 30-unit collider box is therefore centred on the enemy.
			Box(Make("enemyModel", enemies[i], typeof(Renderer)), position, new Vector3(30f, 30f, 30f));
			Make("fire", enemies[i]);
			GameObject camPosition = Make("camPosition", enemies[i]);
			// The camera point is 40 above and 80 behind its enemy, pitched 20 degrees about X.
			camPosition.transform.localPosition = new Vector3(0f, 40f, -80f);
			camPosition.transform.localRotation = Quaternion.Euler(20f, 0f, 0f);
		}
		// The array is handed over in mission order, with index i for mission i.
		order.GetComponent<EnemyOrder>().enemiesOrder = enemies;
		MegaShape patrol = Make("patrol", null, typeof(MegaShape)).GetComponent<MegaShape>();
		patrol.splines.Add(new MegaSpline());
		// Enemy 1's patrol is a two-point spline from where it stands to 60 right and 200 ahead of
		// that spot.
		patrol.splines[0].points.AddRange(new[] { enemies[1].transform.position, enemies[1].transform.position + new Vector3(60f, 0f, 200f) });
		enemies[1].AddComponent<MegaPathFollow>().path = patrol;
		MegaShape walkway = Make("walkway", null, typeof(MegaShape)).GetComponent<MegaShape>();
		walkway.splines.Add(new MegaSpline());
		// The walkway runs along x -150 for 1000 units ahead of the launch point, then bends 50
		// toward the centre over the last 200.
		walkway.splines[0].points.AddRange(new[] { new Vector3(-150f, 0f, launch.z), new Vector3(-150f, 0f, launch.z + 1000f), new Vector3(-100f, 0f, launch.z + 1200f) });
		GameObject pedestrian = Make("pedestrian", null, typeof(Rigidbody), typeof(MegaCharacterFollow));
		pedestrian.transform.position = new Vector3(-140f, 1f, launch.z + 300f);
		pedestrian.GetComponent<MegaCharacterFollow>().path = walkway;
		pedestrian.GetComponent<MegaCharacterFollow>().rot = true;
		iTweenPath road = Make("road", null, typeof(iTweenPath)).GetComponent<iTweenPath>();
		road.pathName = "road";
		// The road path, named "road", forms a U shape. It runs 2000 ahead at x -100, crosses to x
		// 100, and comes back to the launch line.
		road.nodes.AddRange(new[] { new Vector3(-100f, 1f, launch.z), new Vector3(-100f, 1f, launch.z + 2000f), new Vector3(100f, 1f, launch.z + 2000f), new Vector3(100f, 1f, launch.z) });
		Make("car", null, typeof(Driver));
	}

	// The game, added to a level: the managers, cameras, plane, missiles, sounds, HUD and panels.
	// The missiles carry a small trigger box and wait where the plane's intro starts.
	// The plane's intro animation sends Fire (and Wait0..2, TooLate) to "PlaneAnimated/animation";
	// the explosion's sends OnExplosionStarted and OnExplosionCompleted to "ExplosionAnimated".
	public static void Game () {
		Services();
		// A single object carries all four managers, so each of them can be reached from the one
		// "GameManager" object.
		GameObject managers = Make("GameManager", null, typeof(GameManager), typeof(GameStateManager), typeof(CameraManager), typeof(PanelManager));
		GameObject targetIntroCamera = Make("TargetIntroCamera", Make("EnemyIntroAnimated", null), typeof(Camera));
		GameObject planeAnimated = Make("PlaneAnimated", null, typeof(AudioSource));
		// PlaneContainer sits under "animation", which sits under PlaneAnimated. That gives the
		// path "PlaneAnimated/animation" that the intro's messages are sent to.
		Make("PlaneContainer", Make("animation", planeAnimated, typeof(Animator), typeof(AnimIntroCallback)));
		GameObject introCamera = Make("IntroCamera", planeAnimated, typeof(Camera));
		// The intro camera sits 5 above and 30 behind the plane's animated root.
		introCamera.transform.localPosition = new Vector3(0f, 5f, -30f);
		GameObject mainCamera = Make("Main Camera", null, typeof(Camera));
		mainCamera.tag = "MainCamera";
		GameObject explosionCamera = Make("ExplosionCamera", Make("ExplosionAnimated", null, typeof(Animator), typeof(AnimeExploseCallback)), typeof(Camera));
		// The cameras are handed over in this order: enemy intro, plane intro, main, explosion.
		managers.GetComponent<CameraManager>().cameras = new[] { targetIntroCamera, introCamera, mainCamera, explosionCamera };
		GameObject plane = Make("Plane", null);
		foreach (string name in new[] { "Missil0", "Missile4" }) {
			// Both missiles start at the same spot, (0, 150, -680), with a 1 by 1 by 4 box
			// elongated along Z.
			GameObject missile = Box(Make(name, null, typeof(Missile), typeof(MissileColiderProxy)), new Vector3(0f, 150f, -680f), new Vector3(1f, 1f, 4f));
			missile.GetComponent<BoxCollider>().isTrigger = true;
			Make("light", missile);
			Make("fire", missile);
			Make("missil", missile);
		}
		Make("explosion", null);
		// Each sound gets its own top-level object with an AudioSource, named after the sound.
		foreach (string sound in new[] { "briefingLoop", "missileFlying", "missileLaunch", "explosion1", "explosion2", "energyAlert", "bonusEnergy", "endLoop" }) {
			Make(sound, null, typeof(AudioSource));
		}
		GameObject hud = Make("HUD3D", null);
		foreach (string sprite in new[] { "circleContainer", "CrossContainer", "center", "gauge" }) {
			Make(sprite, hud, typeof(UISprite));
		}
		Make("dotLine", null, typeof(UISprite));
		Make("EnemyTarget", null, typeof(GUITexture));
		GameObject viewport = Make("ViewportCamera", null, typeof(Camera), typeof(UIViewport));
		// The two viewport corners are children of Main Camera, so they move with it.
		viewport.GetComponent<UIViewport>().topLeft = Make("viewTopLeft", mainCamera).transform;
		viewport.GetComponent<UIViewport>().bottomRight = Make("viewBottomRight", mainCamera).transform;
		// The corners are positioned after Make, which zeroes them; together they mark out an 8 by
		// 4 rectangle 10 units in front of the camera.
		viewport.GetComponent<UIViewport>().topLeft.localPosition = new Vector3(-4f, 2f, 10f);
		viewport.GetComponent<UIViewport>().bottomRight.localPosition = new Vector3(4f, -2f, 10f);

		GameObject ui = Make("UI Root (3D)", null);
		Make("Camera", ui, typeof(Camera), typeof(UICamera));
		GameObject marker = Make("PlaneMarker", ui, typeof(UIFollowTarget));
		marker.GetComponent<UIFollowTarget>().target = plane.transform;
		// The marker's label starts inactive.
		Make("label", marker, typeof(UILabel)).SetActive(false);
		Buttons(Make("DebugPanel", ui, typeof(DebugGame)), "btnNext");
		BasicPopup(ui, "PopupLoading");
		BasicPopup(ui, "PopupConnecting");
		GameObject panels = Make("Panels", ui);
		GameObject enemyIntro = Make("EnemyIntroPanel", panels);
		Make("currentMissionLabel", enemyIntro, typeof(UILabel));
		Make("Label", enemyIntro, typeof(UILabel));
		Make("Sprite", enemyIntro, typeof(UISprite));
		Buttons(enemyIntro, "btnPlay");
		Buttons(Make("LaunchPanel", panels), "btnSkip");
		GameObject hudPanel = Make("HUDPanel", panels);
		Make("stick", hudPanel, typeof(UISprite));
		Make("stickCenter", hudPanel, typeof(UISprite));
		GameObject victory = Make("VictoryPanel", panels);
		Make("Sprite", victory, typeof(UISprite));
		Buttons(Make("navigation", victory), "btnRate", "btnBack", "btnNext");
		GameObject gameover = Make("GameoverPanel", panels);
		Make("Sprite", gameover, typeof(UISprite));
		GameObject navigation = Make("navigation", gameover);
		Buttons(navigation, "btnRate", "btnBack", "btnRetry", "btnSpecial");
		// Buttons returns nothing, so btnSpecial is found by name under navigation. This only
		// works because the line above has just created it.
		Make("specialMissileCountField", navigation.transform.Find("btnSpecial").gameObject, typeof(UILabel));
		Buttons(Make("PopupControl", panels, typeof(UIPanel), typeof(PopupControl)), "btnTouch", "btnGyro", "btnAxis", "btnOK");
		// PopupBundle has a script other than ConfirmPurchasePopup, so Popup gives it btnPurchase;
		// this line adds its priceField.
		Make("priceField", Popup(panels, "PopupBundle", typeof(BundlePopup)), typeof(UILabel));
		// Confirming the bundle loads the home scene.
		Popup(panels, "PopupBundleConfirm", typeof(ConfirmPurchasePopup)).GetComponent<ConfirmPurchasePopup>().sceneToLoad = "home";
		// The loop starts at 1, so only the paid campaigns 1 and 2 get an offer. For i = 1 this
		// builds PopupPurchaseCampaign1 and PopupPurchaseCampaign1Confirm, and the confirm popup
		// loads airportCampaign1.
		for (int i = 1; i < 3; i++) {
			ExclusiveOfferPopup offer = Popup(panels, "PopupPurchaseCampaign" + i, typeof(ExclusiveOfferPopup)).GetComponent<ExclusiveOfferPopup>();
			Make("priceField", offer.gameObject, typeof(UILabel));
			offer.productID = productIDs[i];
			offer.confirmPopupName = "PopupPurchaseCampaign" + i + "Confirm";
			Popup(panels, offer.confirmPopupName, typeof(ConfirmPurchasePopup)).GetComponent<ConfirmPurchasePopup>().sceneToLoad = "airportCampaign" + i;
		}
		// The tutorial popups have no script, so each gets only its backgroundBlack button.
		foreach (string tutorial in new[] { "PopupMissile1", "PopupEnergy", "PopupMissile2" }) {
			Popup(panels, tutorial);
		}
		Buttons(Make("PopupPurchaseMissile", panels, typeof(PopupPurchaseMissile)), "btnPurchase", "btnClose");
		Options(panels, false);
		Autopromo(panels);
		// This collects every direct child of Panels, in child order, including the option and
		// autopromo panels added just above. It must therefore run after the last panel is made.
		managers.GetComponent<PanelManager>().panels = new GameObject[panels.transform.childCount];
		for (int i = 0; i < panels.transform.childCount; i++) {
			managers.GetComponent<PanelManager>().panels[i] = panels.transform.GetChild(i).gameObject;
		}
	}

	// The objects that live on across scenes; a later copy destroys itself.
	static void Services () {
		// Called at the start of Home, Airport and Game, so each of these scenes makes its own
		// copies.
		Make("InAppPurchase", null, typeof(InAppPurchase));
		Make("ElvevoAdsMediator", null, typeof(ElvevoAdsMediator));
		Make("TestMode", null, typeof(TestMode));
	}

	static void Options (GameObject ui, bool allowReset) {
		GameObject panel = Make("OptionPanel", ui, typeof(OptionPopup));
		panel.GetComponent<OptionPopup>().allowReset = allowReset;
		Buttons(panel, "btnOption");
		GameObject container = Make("OptionContainer", panel);
		Buttons(container, "buttonReset", "credits", "btnClose", "btnControlTouch", "btnControlGyro", "btnAxis");
		Make("resetLabel", container, typeof(UISprite));
		// The slider is wired to the OnChangeVolume method of the OptionPopup that was added to
		// this same panel at its creation.
		Make("VolumeSlider", container, typeof(UISlider)).GetComponent<UISlider>().onChange = panel.GetComponent<OptionPopup>().OnChangeVolume;
		// The Confirm child has its own btnClose, separate from the one in OptionContainer.
		Buttons(Make("Confirm", panel), "btnOK", "btnClose");
	}

	static void Autopromo (GameObject ui) {
		GameObject panel = Make("AutopromoPanel", ui, typeof(UIPanel), typeof(ElvevoAutopromo));
		panel.GetComponent<ElvevoAutopromo>().androidKey = "com.elvevo.airstrike.bomber";
		GameObject container = Make("autopromoContainer", Make("Anchor", panel), typeof(UIWidget), typeof(TweenPosition));
		TweenPosition tween = container.GetComponent<TweenPosition>();
		// The tween starts disabled, so the slide from 200 below does not run until something
		// enables it. Once enabled, it lasts half a second.
		tween.enabled = false;
		tween.from = new Vector3(0f, -200f, 0f);
		tween.duration = 0.5f;
		Make("background", container, typeof(UIButton), typeof(UISprite));
		Make("thumb", container, typeof(UITexture));
		Make("text", container, typeof(UITexture));
	}

	static void BasicPopup (GameObject ui, string name) {
		Buttons(Make("popupContent", Make(name, ui, typeof(BasicPopup))), "background");
	}

	// A briefing popup: a panel with a black background that closes it, and a purchase or play
	// button when it has a script.
	static GameObject Popup (GameObject panels, string name, params Type[] script) {
		// Every popup is a UIPanel with a backgroundBlack button.
		GameObject popup = Make(name, panels, typeof(UIPanel));
		Buttons(popup, "backgroundBlack");
		// Only the first script type is used. ConfirmPurchasePopup gets btnPlay and any other
		// script gets btnPurchase, so PopupBundle gets btnPurchase and PopupBundleConfirm gets
		// btnPlay.
		if (script.Length > 0) {
			popup.AddComponent(script[0]);
			Buttons(popup, script[0] == typeof(ConfirmPurchasePopup) ? "btnPlay" : "btnPurchase");
		}
		return popup;
	}

	static GameObject Box (GameObject go, Vector3 position, Vector3 size) {
		go.transform.position = position;
		// The position is set in world space and the box is centred on the object. The object is
		// returned so calls can be chained.
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	static void Buttons (GameObject parent, params string[] names) {
		foreach (string name in names) {
			Make(name, parent, typeof(UIButton));
		}
	}

	static GameObject Make (string name, GameObject parent, params Type[] components) {
		GameObject go = new GameObject(name);
		// A top-level object keeps the default origin pose. A child is set to sit exactly on its
		// parent, so callers position objects after Make and never before.
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
		// The components are added in the order given. This matters when a later component depends
		// on an earlier one, such as the Animator ahead of its callback script.
		foreach (Type type in components) {
			go.AddComponent(type);
		}
		return go;
	}
}

/*
 * Builds the whole app scene in code: a main camera, then controller objects, menus, the game
 * table, the overlay, tutorial panels and help pages, setting each component field as its object
 * is made. Every top-level object comes from Root, which creates it inactive and, unless told
 * otherwise, records it in roots. Templates go under the Prefabs root, which is never activated.
 * Once everything is wired, the recorded roots are activated in creation order, the parts meant to
 * start hidden are switched off one by one, and the AppController root is activated alone at the
 * end. The helpers depend on the static prefabs and roots fields, so they only work inside Build.
 */
using UnityEngine;

/// <summary>
/// The app scene, in code: what the Unity editor's scene held. Everything is built inside
/// inactive roots and wired, then the roots are switched on so the Awakes run with
/// AppController's last (jobs-scene.md §3).
/// </summary>
public static class AppScene {
	// the ten boosts by id, as their sprites are named
	static readonly string[] boostArt = {
		"unscrew", "super_finish", "bomb_defuse", "rewind", "super_start",
		"extra_score", "extra_balls", "multiplier_maximiser", "multiplier_cooldown", "x6_multiplier"
	};

	/// <summary>
	/// This is the parent of every template from Prefab; it is made with wake false, so it and
	/// everything under it stay inactive. Build sets it before any Prefab call.
	/// </summary>
	static GameObject prefabs;
	// the roots that wake in step 3, in the order they were made
	static System.Collections.Generic.List<GameObject> roots;

	public static void Build() {
		// 1 and 2. construct, with nothing active, and wire each field as its object is made
		GameObject cameraObject = Kit.Object("Main Camera", null, 0f, 0f);
		// At z -10 with orthographic size 8, the camera sees 16 units of height, the height of the
		// background and of the overlay's collider.
		cameraObject.transform.position = new Vector3(0f, 0f, -10f);
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographicSize = 8f;

		// Root appends here, so the list must exist before the first Root call; a new list per
		// Build also drops the roots of an earlier build.
		roots = new System.Collections.Generic.List<GameObject>();
		prefabs = Root("Prefabs", false);

		// ObjectController and aFacebookController are kept in locals so they can be handed to
		// AppController below.
		ObjectController objectCtrl = Root("ObjectController").AddComponent<ObjectController>();
		Root("Interface").AddComponent<anInterfaceController2>();
		SoundController sound = Root("SoundController").AddComponent<SoundController>();
		sound.orbExplosion = Kit.Clip("orb_explosion");
		sound.fillupExplosion = Kit.Clip("fillup_explosion");
		sound.newBoostSound = Kit.Clip("new_boost");
		MusicController music = Root("MusicController").AddComponent<MusicController>();
		// A single looping source sits on a child of the music root; the looping comes from
		// Source.
		music.music = new AudioSource[] { Source("MenuMusic", music.gameObject, "music_menu") };
		Root("GameCenterController").AddComponent<GameCenterController>();
		EffectController effects = Root("EffectController").AddComponent<EffectController>();
		// The effects sit under the inactive Prefabs root, so this array holds templates, not live
		// effects.
		effects.effects = new Animator[] {
			Effect("Explosion", "explosion"), Effect("RotationEffect", "use_rotation"),
			Effect("ChangerEffect", "use_changer"), Effect("ScrewExplosion", "screw_explosion")
		};
		TutorialController tutorial = Root("TutorialController").AddComponent<TutorialController>();
		Root("aFriendsController").AddComponent<aFriendsController>();
		Root("aBackendController").AddComponent<aBackendController>();
		aFacebookController facebook = Root("aFacebookController").AddComponent<aFacebookController>();
		BoostController boostCtrl = Root("BoostController").AddComponent<BoostController>();

		// wake false keeps AppController out of roots, so step 3 skips it and it wakes only at the
		// end, after everything else has been hidden.
		AppController app = Root("AppController", false).AddComponent<AppController>();
		app.objectCtrl = objectCtrl;
		app.facebookCtrl = facebook;
		app.menuSounds = new AudioClip[] { Kit.Clip("menu_out"), Kit.Clip("menu_in") };

		// The background is also kept out of roots, so Build never activates it. Its z of 10 puts
		// it behind the menus at z 0.
		GameObject background = Root("Background", false);
		background.transform.position = new Vector3(0f, 0f, 10f);
		Kit.Sprite(background, "background", 10.7f, 16f);
		BackgroundScript backgroundScript = background.AddComponent<BackgroundScript>();
		backgroundScript.backgroundIPad = EngineHost.BlankSprite("background", 10.7f, 16f);
		backgroundScript.backgroundIPhone5 = EngineHost.BlankSprite("background_tall", 10.7f, 17.75f);
		// The part gets two sprites, normal and tall, with none chosen yet; it sits 6.5 units
		// below centre.
		backgroundScript.backgroundPart = Pack(Kit.Object("BackgroundPart", background, 0f, -6.5f),
			10.7f, 3f, "background_part", "background_part_tall");
		app.backgroundScript = backgroundScript;

		// menus[0], [1] and [9] are never shown; they only fill their places
		GameObject menuRoot = Root("Menus");
		app.menus = new aMenu[10];
		for(int i = 0; i < 10; i++)
			app.menus[i] = Kit.Object("Menu" + i, menuRoot, 0f, 0f).AddComponent<aMenu>();
		// These names are what show prints and what "tap NAME" matches; the unused menus keep
		// "Menu0", "Menu1" and "Menu9".
		app.menus[2].name = "MainMenu";
		app.menus[3].name = "OptionsMenu";
		app.menus[4].name = "AudioMenu";
		app.menus[5].name = "BoostMenu";
		app.menus[6].name = "MissionsMenu";
		app.menus[7].name = "GameMenu";
		app.menus[8].name = "EndMenu";

		GameObject helpRoot = Root("HelpOverlay");
		TutorialOverlayScript help = helpRoot.AddComponent<TutorialOverlayScript>();

		app.mainScrollList = ScoreList("", app.menus[2].gameObject, app);
		// Every button whose delegate is app gets its own number, here and in AppPanels (3 to 21
		// and 26 to 28), so a new one needs an unused number.
		Kit.Button("Play", app.menus[2].gameObject, 0f, -5.2f, 3, app, 3.4f, 1.4f);
		Kit.Button("Options", app.menus[2].gameObject, 0f, -6.9f, 4, app, 3.4f, 1f);

		GameObject options = app.menus[3].gameObject;
		// The label starts in English; aLanguageLabel ties it to a ButtonLabels entry, and every
		// Back button shares entry 3.
		Lang(Labelled("Language", options, 0f, 4f, 6, app, "Language", 5f, 1.2f), LanguageScript.StringType.ButtonLabels, 7);
		Lang(Labelled("Audio", options, 0f, 2.4f, 10, app, "Audio", 5f, 1.2f), LanguageScript.StringType.ButtonLabels, 6);
		Lang(Labelled("GooglePlay", options, 0f, 0.8f, 7, app, "Google Play", 5f, 1.2f), LanguageScript.StringType.ButtonLabels, 8);
		// The Tutorial and Facebook labels get no aLanguageLabel; their texts are handed to the
		// tutorial and login controllers instead.
		tutorial.tutorialOptionText = Labelled("Tutorial", options, 0f, -0.8f, 8, app, "Skip Game Tutorial", 5f, 1.2f,
			"button_tutorial");
		facebook.facebookOptionText = Labelled("Facebook", options, 0f, -2.4f, 11, app, "Facebook Login", 5f, 1.2f,
			"button_facebook");
		Lang(Labelled("OptionsBack", options, 0f, -6.5f, 5, app, "Back"), LanguageScript.StringType.ButtonLabels, 3);

		GameObject audio = app.menus[4].gameObject;
		app.musicLabel = Labelled("Music", audio, 0f, 4.5f, 13, app, "Music is On", 5f, 1.2f, "button_music");
		// The music bar sits at y 3 with scroll index 1, and the sound bar at y -1 with index 2,
		// each just under its toggle.
		app.musicScrollBar = ScrollBar("MusicVolume", audio, 3f, 1);
		app.soundLabel = Labelled("Sound", audio, 0f, 0.5f, 14, app, "Sound is On", 5f, 1.2f, "button_sound");
		app.soundScrollBar = ScrollBar("SoundVolume", audio, -1f, 2);
		Lang(Labelled("AudioBack", audio, 0f, -6.5f, 12, app, "Back"), LanguageScript.StringType.ButtonLabels, 3);

		// BoostMenu also sets app.boostCtrl, and it returns its info button for app.infoButtons.
		aButton2 boostInfo = BoostMenu(app.menus[5].gameObject, app, boostCtrl, help);

		GameObject end = app.menus[8].gameObject;
		ClassicEndScript endScript = EndScreen(end, objectCtrl);
		// One ScoresPanelScript serves both as the app's end list and as the end screen's list.
		app.endScrollList = endScript.scrollList = ScoreList("End", end, app);
		Kit.Button("EndMain", end, -3f, -6.9f, 15, app, 3.4f, 1.2f, "button_main_menu");
		Kit.Button("EndPlay", end, 3f, -6.9f, 16, app, 3.4f, 1.2f, "button_play");
		// The info buttons send 1 (boosts), 2 (game) and 3 (end) to help, matching the order of
		// the three help pages.
		aButton2 endInfo = Kit.Button("EndInfo", end, -4.6f, 7.3f, 3, help, 0.8f, 0.8f, "button_info");

		// The main list comes first and the end list second; both lists must exist before these
		// arrays are made.
		app.facebookLoginText = new TextMesh[] { app.mainScrollList.fbLoginButton, app.endScrollList.fbLoginButton };
		app.gameCenterLoginText = new TextMesh[] { app.mainScrollList.gcLoginButton, app.endScrollList.gcLoginButton };

		// Table needs the end screen, so it runs after EndScreen; it makes its own root.
		TableScript table = Table(endScript, help);
		app.tableCtrl = table;

		OverlayScript overlay = Overlay();

		tutorial.tutorialChat = TutorialChat();
		tutorial.tutorialInfo = TutorialInfo(table);
		// The tutorial templates live under Prefabs, so their components never wake there.
		tutorial.tutorialSquarePrefab = Prefab("TutorialSquarePointer", "tutorial_square_pointer", 2.4f, 2.4f);
		tutorial.tutorialSquarePrefab.AddComponent<SquarePointerScript>();
		tutorial.tutorialHandPrefab = Prefab("TutorialHand", "tutorial_hand", 1.2f, 1.6f);
		tutorial.tutorialHandPrefab.AddComponent<HandPointerScript>();
		tutorial.tutorialOrbPrefab = BoardPrefabs.OrbPointer();

		// The mission scroll is parented to menus[6], the one menu that step 4 leaves active.
		app.missionMenu = AppPanels.MissionScroll(app.menus[6].gameObject, app);
		app.menuBubbles = AppPanels.MenuBubbles(background);
		overlay.bonusMenu = AppPanels.DailyBonusMenu(overlay.gameObject);
		// Overlay left slot 3 null; filling it lets the extraObjects loop in step 4 hide the bonus
		// menu along with the rest.
		overlay.extraObjects[3] = overlay.bonusMenu.gameObject;

		// HelpPages fills help.overlays and help.overlayBackground, which step 4 reads, so it must
		// run before the roots switch on.
		HelpPages(helpRoot, help);
		app.infoButtons = new aButton2[] { boostInfo, endInfo };

		// 3. switch on, so the Awakes run: controllers, the menus and the table (scroll bars,
		// score labels, sprite packs, sound loops and the twelve squares wake here), the panels
		foreach(GameObject root in roots)
			root.SetActive(true);

		// 4. hide what starts hidden; menus[6] stays on as the missions panel's holder
		for(int i = 0; i < 10; i++)
			if(i != 6)
				app.menus[i].gameObject.SetActive(false);
		// Each object hidden here was active under its root in step 3, so it woke once before
		// being switched off.
		table.table.gameObject.SetActive(false);
		table.interfaces[0].gameObject.SetActive(false);
		table.rewindFlash.gameObject.SetActive(false);
		table.orbSlotSquare.gameObject.SetActive(false);
		app.mainScrollList.scrollCamera.gameObject.SetActive(false);
		app.endScrollList.scrollCamera.gameObject.SetActive(false);
		overlay.okButton.gameObject.SetActive(false);
		overlay.cancelButton.gameObject.SetActive(false);
		overlay.overlayCollider.gameObject.SetActive(false);
		overlay.infoText.SetActive(false);
		// Slot 2 is always null here, and so is slot 3 until Build stores the bonus menu there.
		foreach(GameObject extra in overlay.extraObjects)
			if(extra != null)
				extra.SetActive(false);
		// Overlay fills all four tips, so this loop does no null check.
		foreach(GameObject tip in overlay.imageTips)
			tip.SetActive(false);
		overlay.languageMenu.okButton.gameObject.SetActive(false);
		tutorial.tutorialChat.gameObject.SetActive(false);
		tutorial.tutorialInfo.gameObject.SetActive(false);
		help.overlayBackground.gameObject.SetActive(false);
		foreach(GameObject page in help.overlays)
			page.SetActive(false);

		// AppController last: its Awake picks the first screen; Begin switches the background on
		app.gameObject.SetActive(true);
	}

	// An inactive object at the root, so nothing added to it wakes before step 3 (or at all:
	// the prefabs; or later: AppController, and the background that Begin switches on).
	static GameObject Root(string name, bool wake = true) {
		// The object is deactivated before any component is added, so no Awake runs during
		// construction.
		GameObject go = Kit.Object(name, null, 0f, 0f);
		go.SetActive(false);
		if(wake)
			roots.Add(go);
		return go;
	}

	/// <summary>
	/// Keeps local x and y and replaces only local z.
	/// </summary>
	static void SetZ(Component c, float z) {
		Vector3 p = c.transform.localPosition;
		c.transform.localPosition = new Vector3(p.x, p.y, z);
	}

	/// <summary>
	/// This GameObject overload forwards to the object's Transform, which is a Component.
	/// </summary>
	static void SetZ(GameObject go, float z) {
		SetZ(go.transform, z);
	}

	// A text that follows the language: aLanguageLabel on the label's object.
	static TextMesh Lang(TextMesh text, LanguageScript.StringType type, int index) {
		// Returns the same text, so it can wrap Labelled or Kit.Label calls.
		aLanguageLabel label = text.gameObject.AddComponent<aLanguageLabel>();
		label.stringType = type;
		label.labelIndex = index;
		return text;
	}

	// A button with a label; gives the label.
	static TextMesh Labelled(string name, GameObject parent, float x, float y, int index, Component buttonDelegate,
		string label, float width = 2.4f, float height = 1f, string sprite = null) {
		// Without a sprite, the art name comes from the label: "Back" gives "button_back" and
		// "Audio" gives "button_audio". Sizes default to 2.4 by 1.
		return Kit.Label(Kit.Button(name, parent, x, y, index, buttonDelegate, width, height,
			sprite ?? "button_" + label.ToLower().Replace(' ', '_')), label);
	}

	static TextMesh Lang(string name, GameObject parent, float x, float y, LanguageScript.StringType type, int index) {
		// The text starts as LanguageScript.GetText(type, index), and the label added to it keeps
		// the same type and index.
		return Lang(Kit.Text(name, parent, x, y, LanguageScript.GetText(type, index)), type, index);
	}

	// A template under the inactive Prefabs root: it never wakes, its clones (at the root) do.
	static GameObject Prefab(string name, string sprite, float width, float height) {
		GameObject go = Kit.Object(name, prefabs, 0f, 0f);
		// A null sprite leaves the template without a SpriteRenderer, and width and height go
		// unused.
		if(sprite != null)
			Kit.Sprite(go, sprite, width, height);
		return go;
	}

	static Animator Effect(string name, string sprite) {
		GameObject go = Prefab(name, sprite, 2f, 2f);
		go.AddComponent<DestroyAnimation>();
		Animator animator = go.AddComponent<Animator>();
		// Each effect template is 2 by 2 and has a DestroyAnimation plus an Animator given a 0.5
		// clip named "DestroyObject".
		EngineHost.SetClip(animator, 0.5f, "DestroyObject");
		return animator;
	}

	// An aSpritePack with its painter preset, one sprite per name, none shown yet.
	static aSpritePack Pack(GameObject go, float width, float height, params string[] sprites) {
		aSpritePack pack = go.AddComponent<aSpritePack>();
		// Every caller passes an object made without a sprite, so this painter is the object's
		// only SpriteRenderer.
		pack.painter = go.AddComponent<SpriteRenderer>();
		pack.spriteIndex = -1;
		pack.sprites = new Sprite[sprites.Length];
		for(int i = 0; i < sprites.Length; i++)
			pack.sprites[i] = EngineHost.BlankSprite(sprites[i], width, height);
		return pack;
	}

	static AudioSource Source(string name, GameObject parent, string clip) {
		AudioSource source = Kit.Object(name, parent, 0f, 0f).AddComponent<AudioSource>();
		source.clip = Kit.Clip(clip);
		// Every source made here loops, the menu music and the clock tick included.
		source.loop = true;
		return source;
	}

	static aSoundController Loop(string name, GameObject parent, string clip) {
		AudioSource source = Source(name, parent, clip);
		// The controller sits on the same object as the AudioSource it belongs with.
		return source.gameObject.AddComponent<aSoundController>();
	}

	// Three mission dots (off, on).
	static FillupIconsScript MissionDots(string name, GameObject parent, float x, float y) {
		GameObject go = Kit.Object(name, parent, x, y);
		FillupIconsScript fillup = go.AddComponent<FillupIconsScript>();
		fillup.levelIcons = new aStateSprite[3];
		for(int i = 0; i < 3; i++) {
			// (i - 1) * 0.6 places the three dots at -0.6, 0 and 0.6, centred on the object.
			GameObject dot = Kit.Object("MissionDot" + (i + 1), go, (i - 1) * 0.6f, 0f);
			Kit.Sprite(dot, "mission_dot_off", 0.5f, 0.5f);
			fillup.levelIcons[i] = dot.AddComponent<aStateSprite>();
			fillup.levelIcons[i].sprites = new Sprite[] {
				EngineHost.BlankSprite("mission_dot_off", 0.5f, 0.5f), EngineHost.BlankSprite("mission_dot_on", 0.5f, 0.5f)
			};
		}
		return fillup;
	}

	static aScrollBar ScrollBar(string name, GameObject parent, float y, int index) {
		GameObject go = Kit.Object(name, parent, 0f, y);
		// On the button layer and with a collider the size of its track, the bar takes touches the
		// way a button does.
		go.layer = Kit.ButtonLayer;
		Kit.Sprite(go, "volume_track", 7.25f, 1.5f);
		go.AddComponent<BoxCollider>().size = new Vector3(7.25f, 1.5f, 1f);
		aScrollBar bar = go.AddComponent<aScrollBar>();
		bar.scrollArea = new Vector2(7.25f, 1.5f);
		bar.scrollIndex = index;
		// the bar crops its texture to (24 + 892 * volume) x 192 px at 128 px a unit
		bar.tracker = Kit.Sprite(Kit.Object(name + "Level", go, -3.625f, 0f), "volume_level", 7.25f, 1.5f);
		return bar;
	}

	// A score list: the panel (its own collider is the scroll area), its scroll camera, three
	// tabs and the two login texts.
	static ScoresPanelScript ScoreList(string prefix, GameObject menu, AppController app) {
		// An empty prefix gives the main list (top 3.6, height 7, centre 0.1); any other prefix
		// gives the end list (top -0.6, height 5, centre -3.1).
		float top = prefix == "" ? 3.6f : -0.6f, height = prefix == "" ? 7f : 5f;
		float centre = top - height / 2f;
		GameObject go = Kit.Object(prefix + "Scores", menu, 0f, centre);
		go.layer = Kit.ButtonLayer;
		BoxCollider area = go.AddComponent<BoxCollider>();
		area.size = new Vector3(9.6f, height, 1f);
		ScoresPanelScript list = go.AddComponent<ScoresPanelScript>();
		list.scrollArea = area;
		// In the panel's own space, the first entry sits 0.4 below the top edge (3.1 on the main
		// list), and the rest follow 0.6 apart.
		list.entryTop = height / 2f - 0.4f;
		list.entrySpace = 0.6f;

		// the list's own camera, outside the menu: the entries and the login texts hang under it, so
		// they show only while the list is enabled, and the menu's input blocking leaves them alone
		GameObject cameraObject = Kit.Object(prefix + "ScoresCamera", null, 0f, centre);
		// The camera object has no parent; it sits at the list's centre height and ten units in
		// front, like the main camera.
		SetZ(cameraObject, -10f);
		list.scrollCamera = cameraObject.AddComponent<Camera>();

		// Each list makes its own ScoreEntry template, so Prefabs holds two objects of that name.
		GameObject entry = Prefab("ScoreEntry", null, 0f, 0f);
		ScoreEntryScript entryScript = entry.AddComponent<ScoreEntryScript>();
		entryScript.nameLabel = Kit.Text("Name", entry, -3.6f, 0f, "");
		entryScript.scoreLabel = Kit.Text("Score", entry, 3.4f, 0f, "");
		entryScript.levelOrb = Pack(Kit.Object("TierOrb", entry, -4.3f, 0f), 0.5f, 0.5f,
			"tier_1_orb", "tier_2_orb", "tier_3_orb", "tier_4_orb", "tier_5_orb");
		list.scoreEntry = entryScript;

		string[] tabs = { "FriendsTab", "GooglePlayTab", "LocalTab" };
		string[] tabArt = { "tab_facebook_friends", "tab_google_play", "tab_local" };
		list.leaderboardButtons = new aButton2[3];
		for(int i = 0; i < 3; i++) {
			// The tabs sit at x -3.2, 0 and 3.2, half a unit above the panel top, and send 1 to 3
			// to the list itself.
			aButton2 tab = Kit.Button(prefix + tabs[i], menu, (i - 1) * 3.2f, top + 0.5f, i + 1, list, 3f, 0.9f, tabArt[i]);
			SetZ(tab, -0.5f);
			tab.buttonStyle = aButton2.Style.StateButton;
			tab.info = 2;
			// Index 0 is read from what Kit.Button just made, so this line must follow it; index 1
			// is the selected art.
			tab.stateSprites = new Sprite[] { tab.stateSprites[0], EngineHost.BlankSprite(tabArt[i] + "_selected", 3f, 0.9f) };
			list.leaderboardButtons[i] = tab;
		}
		list.fbLoginButton = LoginText(prefix + "FacebookLogin", cameraObject, 20, app, 18);
		list.gcLoginButton = LoginText(prefix + "GooglePlayLogin", cameraObject, 21, app, 17);
		return list;
	}

	// A text that is its own button (index 20 or 21), shown over the list while logged out.
	static TextMesh LoginText(string name, GameObject scrollCamera, int index, AppController app, int text) {
		aButton2 button = Kit.Button(name, scrollCamera, 0f, 0f, index, app, 9f, 3f, "login_text_area");
		// Local z 9.5 under the camera at z -10 puts the text at world z -0.5.
		SetZ(button, 9.5f);
		TextMesh label = Lang(button.gameObject.AddComponent<TextMesh>(), LanguageScript.StringType.ButtonLabels, text);
		button.gameObject.SetActive(false);
		return label;
	}

	static aButton2 BoostMenu(GameObject menu, AppController app, BoostController boostCtrl, TutorialOverlayScript help) {
		app.boostCtrl = boostCtrl;
		GameObject boostsObject = Kit.Object("Boosts", menu, 0f, 0f);
		BoostMenuScript boostMenu = boostsObject.AddComponent<BoostMenuScript>();
		boostMenu.boostShowSound = Kit.Clip("boost_show");
		boostMenu.boosts = new aButton2[10];
		boostMenu.boostSelection = new BoostSelection2[10];
		for(int i = 0; i < 10; i++) {
			// The boosts form two rows of five: i % 5 - 2 runs from -2 to 2, so x spans -4.2 to
			// 4.2. For i = 6 that gives (-2.1, 1.4).
			float x = (i % 5 - 2) * 2.1f, y = i < 5 ? 3.6f : 1.4f;
			boostMenu.boosts[i] = Kit.Button("Boost" + (i + 1), boostsObject, x, y, i + 1, boostMenu, 1.8f, 1.8f,
				"boost_" + boostArt[i]);
			GameObject marker = Kit.Object("BoostSelected" + (i + 1), boostsObject, x, y);
			SetZ(marker, -0.2f);
			BoostSelection2 selection = marker.AddComponent<BoostSelection2>();
			// Both sparks start at the marker's (0.9, 0), the same as initPosition, with speeds of
			// 180 and 120.
			selection.initPosition = new Vector3(0.9f, 0f, 0f);
			selection.items = new SpriteRenderer[] {
				Kit.Sprite(Kit.Object("Spark1", marker, 0.9f, 0f), "boost_selected_spark", 0.3f, 0.3f),
				Kit.Sprite(Kit.Object("Spark2", marker, 0.9f, 0f), "boost_selected_spark", 0.3f, 0.3f)
			};
			selection.orbSpeed = new float[] { 180f, 120f };
			marker.SetActive(false);
			boostMenu.boostSelection[i] = selection;
		}
		// boostCtrl.buttons is the same array as boostMenu.boosts, not a copy.
		boostCtrl.boostMenuScript = boostMenu;
		boostCtrl.buttons = boostMenu.boosts;

		GameObject text = Kit.Object("BoostText", menu, 0f, -1.2f);
		boostCtrl.boostTitleLabel = Kit.Text("BoostTitle", text, 0f, 0f, "");
		boostCtrl.boostDescriptionLabel = Kit.Text("BoostDescription", text, 0f, -1.5f, "");
		boostCtrl.missionFillup = MissionDots("BoostMissionDots", menu, 0f, 6f);

		aButton2 info = Kit.Button("BoostInfo", menu, -4.6f, 7.3f, 1, help, 0.8f, 0.8f, "button_info");
		// Back, Missions and Play send 17, 19 and 18 to app.
		Lang(Labelled("BoostBack", menu, -3.4f, -6.9f, 17, app, "Back", 2.8f, 1.2f), LanguageScript.StringType.ButtonLabels, 3);
		Kit.Button("Missions", menu, 0f, -6.9f, 19, app, 2.8f, 1.2f, "button_missions");
		Kit.Button("BoostPlay", menu, 3.4f, -6.9f, 18, app, 2.8f, 1.2f, "button_play");
		return info;
	}

	static ClassicEndScript EndScreen(GameObject menu, ObjectController objectCtrl) {
		GameObject go = Kit.Object("EndScreen", menu, 0f, 0f);
		ClassicEndScript end = go.AddComponent<ClassicEndScript>();
		end.objectCtrl = objectCtrl;

		TextMesh scoreText = Kit.Text("FinalScore", go, 0f, 6f, "");
		end.endgameScoreLabel = scoreText.gameObject.AddComponent<BlastLabel>();
		end.endgameScoreLabel.blastSound = Kit.Clip("blast");

		// The two titles take MenuLabels entries 2 and 3; their counters sit on the same rows at x
		// 3.
		Lang("BallsPlacedTitle", go, -2f, 4.6f, LanguageScript.StringType.MenuLabels, 2);
		end.orbsLabel = Counter("BallsPlaced", go, 3f, 4.6f);
		Lang("RowsBlastedTitle", go, -2f, 3.8f, LanguageScript.StringType.MenuLabels, 3);
		end.rowsLabel = Counter("RowsBlasted", go, 3f, 3.8f);

		end.levelIcons = new SpriteRenderer[5];
		for(int i = 0; i < 5; i++)
			end.levelIcons[i] = Kit.Sprite(Kit.Object("Tier" + (i + 1), go, (i - 2) * 2f, 1.6f), "tier_" + (i + 1) + "_icon", 1.4f, 1.4f);
		end.levelStatus = Counter("TierPercent", go, 0f, 0f);
		return end;
	}

	// A TextMesh with a ScoreScript, its label preset (the end screen counts before it wakes).
	static ScoreScript Counter(string name, GameObject parent, float x, float y) {
		TextMesh text = Kit.Text(name, parent, x, y, "");
		ScoreScript score = text.gameObject.AddComponent<ScoreScript>();
		score.scoreLabel = text;
		return score;
	}

	static TableScript Table(ClassicEndScript endScript, TutorialOverlayScript help) {
		// The table is made through Root, so it wakes in step 3; its board and HUD are among what
		// step 4 hides.
		GameObject go = Root("Table");
		TableScript table = go.AddComponent<TableScript>();
		table.endScript = endScript;

		table.table = Kit.Object("Board", go, 0f, 0f).AddComponent<aMenu>();

		// the HUD: identity transform at the origin (the next ball is placed in it by world position)
		GameObject hud = Kit.Object("Hud", go, 0f, 0f);
		table.interfaces = new aMenu[] { hud.AddComponent<aMenu>() };
		// Pause and Quit share one spot and send 7 and 8 to the table.
		table.pauseButton = Kit.Button("Pause", hud, -4.6f, 7.3f, 7, table, 0.9f, 0.9f, "button_pause");
		table.quitButton = Kit.Button("Quit", hud, -4.6f, 7.3f, 8, table, 0.9f, 0.9f, "button_quit");
		table.infoButton = Kit.Button("GameInfo", hud, 4.6f, 7.3f, 2, help, 0.8f, 0.8f, "button_info");

		TextMesh score = Kit.Text("Score", hud, 0f, 7.2f, "");
		table.scoreLabel = score;
		table.scoreScript = score.gameObject.AddComponent<ScoreScript>();
		table.scoreScript.scoreLabel = score;
		table.multiplierMenu = Pack(Kit.Object("Multiplier", hud, 3.2f, 7.2f), 1.2f, 0.8f,
			"multiplier_x1", "multiplier_x2", "multiplier_x3", "multiplier_x4", "multiplier_x5", "multiplier_x6");
		table.missionFillup = MissionDots("MissionDots", hud, -2.6f, 7.2f);
		table.turnsLabel = Kit.Text("Turns", hud, 0f, 6.3f, "");
		GameObject bar = Kit.Object("TurnsBar", hud, -3f, 5.7f);
		table.timerBar = bar.AddComponent<TimeBarScript>();
		table.timerBar.barSprite = EngineHost.BlankSprite("turns_bar", 6f, 0.3f);
		table.timerBar.timeBar = Kit.Sprite(bar, "turns_bar", 6f, 0.3f);

		GameObject slot = Kit.Object("NextBallSlot", hud, 0.3f, -6.9f);
		Kit.Sprite(slot, "next_ball_glow", 1.6f, 1.6f);
		table.orbSlotEffect = slot.AddComponent<aFlashEffect>();
		GameObject slotSquare = Kit.Object("NextBallFrame", hud, 0.3f, -6.9f);
		Kit.Sprite(slotSquare, "next_ball_frame", 1.8f, 1.8f);
		table.orbSlotSquare = slotSquare.transform;

		// six boost slots: three each side of the next ball, each with its uses counter
		table.selectedBoosts = new BoardBoostScript[6];
		table.boostCounters = new aSpritePack[6];
		for(int i = 0; i < 6; i++) {
			// The left slots sit at -4.6, -3.45 and -2.3 and the right ones at 2.3, 3.45 and 4.6,
			// with the next ball at 0.3 between them.
			float x = i < 3 ? -4.6f + i * 1.15f : 2.3f + (i - 3) * 1.15f;
			aButton2 button = Kit.Button("Slot" + (i + 1), hud, x, -6.9f, i + 1, table, 1f, 1f, "boost_slot");
			BoardBoostScript boost = button.gameObject.AddComponent<BoardBoostScript>();
			boost.button = button;
			boost.buttonSprites = new Sprite[10];
			// Each slot holds one normal and one pressed sprite per boost, in boostArt order.
			boost.pressedBUttonSprites = new Sprite[10];
			for(int b = 0; b < 10; b++) {
				boost.buttonSprites[b] = EngineHost.BlankSprite("slot_" + boostArt[b], 1f, 1f);
				boost.pressedBUttonSprites[b] = EngineHost.BlankSprite("slot_" + boostArt[b] + "_pressed", 1f, 1f);
			}
			table.selectedBoosts[i] = boost;
			// The uses badge sits on the slot's upper right corner, a tenth of a unit in front.
			table.boostCounters[i] = Pack(Kit.Object("Uses", button.gameObject, 0.35f, 0.35f), 0.4f, 0.4f,
				"uses_1_left", "uses_2_left");
			SetZ(table.boostCounters[i], -0.1f);
		}

		GameObject particles = Kit.Object("OrbParticles", go, 0f, 0f);
		// its two materials are only handed to its renderer: they stay unset (the stand-in makes none)
		table.orbParticles = particles.AddComponent<ParticleSystem>();

		GameObject flash = Kit.Object("RewindFlash", go, 0f, 0f);
		SetZ(flash, -6f);
		table.rewindFlash = Kit.Sprite(flash, "rewind_flash", 10.7f, 16f);

		table.orbHoldSound = Loop("OrbHoldSound", go, "orb_hold_loop");
		table.powerSquareSound = Loop("PowerSquareSound", go, "power_square_loop");
		table.endingSound = Loop("EndingSound", go, "ending_loop");
		table.clockTick = Loop("ClockTick", go, "clock_tick");

		table.orbExplodeA = Kit.Clip("orb_explode");
		table.orbPickA = Kit.Clip("orb_pick");
		table.orbPutA = Kit.Clip("orb_put");
		table.orbUseSpecialA = Kit.Clip("orb_use_special");
		table.orbChangeA = Kit.Clip("orb_change");
		table.squareRotateA = Kit.Clip("square_rotate");
		table.squareSlideA = Kit.Clip("square_slide");
		table.bombExplodeA = Kit.Clip("bomb_explode");
		table.rewindA = Kit.Clip("rewind");
		table.unscrewA = Kit.Clip("unscrew");
		table.defuseA = Kit.Clip("defuse");
		table.negativeA = Kit.Clip("negative");
		table.electricSurgeA = Kit.Clip("electric_surge");
		table.uberSoundA = Kit.Clip("uber");
		table.multiplierUpA = Kit.Clip("multiplier_up");
		table.multiplierDownA = Kit.Clip("multiplier_down");
		table.gameOverSound = Kit.Clip("game_over");
		table.popOrbSound = Kit.Clip("pop_orb");
		table.popSquareSound = Kit.Clip("pop_square");

		// prefabs the table clones
		GameObject bubble = Prefab("ScoreBubble", null, 0f, 0f);
		bubble.AddComponent<TextMesh>();
		bubble.AddComponent<ScoreBubble>();
		table.scoreBubble = bubble;
		GameObject flying = Prefab("FlyingMultiplier", null, 0f, 0f);
		FlyingMultiplierScript flyingScript = flying.AddComponent<FlyingMultiplierScript>();
		flyingScript.sprites = Pack(flying, 1.2f, 0.8f,
			"multiplier_x1", "multiplier_x2", "multiplier_x3", "multiplier_x4", "multiplier_x5", "multiplier_x6");
		// The flying multiplier heads for (3.2, 7.2), where the HUD's Multiplier pack sits.
		flyingScript.destination = new Vector3(3.2f, 7.2f, -2.5f);
		table.flyingMultiplier = flying;
		table.circleEffect = Prefab("RowFlash", "row_flash", 1.2f, 1.2f);
		table.circleEffect.AddComponent<aFlashEffect>();
		table.squarePrefab = BoardPrefabs.Square();
		table.orbPrefab = BoardPrefabs.Orb();
		return table;
	}

	static OverlayScript Overlay() {
		GameObject go = Root("Overlay");
		// The overlay is at z -4.8, and the tutorial panels are at -4.
		go.transform.position = new Vector3(0f, 0f, -4.8f);
		OverlayScript overlay = go.AddComponent<OverlayScript>();
		// the bubbles only grow and shrink behind the texts: none here, as `show` cannot tell their size
		overlay.bubbles = new Transform[0];

		// the full-screen collider swallows taps meant for what lies behind
		GameObject blocker = Kit.Object("OverlayCollider", go, 0f, 0f);
		blocker.layer = Kit.ButtonLayer;
		overlay.overlayCollider = blocker.AddComponent<BoxCollider>();
		// The collider's 10.7 by 16 matches the background and the camera's 16-unit height.
		overlay.overlayCollider.size = new Vector3(10.7f, 16f, 1f);

		overlay.titleLabel = Kit.Text("OverlayTitle", go, 0f, 5f, "");
		overlay.messageLabel = Kit.Text("OverlayMessage", go, 0f, 1.5f, "");
		// OK sends 1 and Cancel sends 2 to the overlay; both sit a tenth of a unit in front.
		overlay.okButton = Kit.Button("OK", go, 2f, -6f, 1, overlay, 3f, 1.2f, "button_ok");
		overlay.okButtonLabel = Kit.Label(overlay.okButton, "OK");
		overlay.cancelButton = Kit.Button("Cancel", go, -2f, -6f, 2, overlay, 3f, 1.2f, "button_cancel");
		overlay.cancelButtonLabel = Kit.Label(overlay.cancelButton, "No");
		SetZ(overlay.okButton, -0.1f);
		SetZ(overlay.cancelButton, -0.1f);
		overlay.infoText = Kit.Object("OverlayInfo", go, 0f, 0f);

		GameObject midArt = Kit.Object("SpecialBallsArt", go, 0f, -3f);
		Kit.Sprite(midArt, "special_balls_art", 6f, 2.5f);
		GameObject professor = Kit.Object("ProfessorArt", go, -2.6f, -5.6f);
		Kit.Sprite(professor, "professor_b", 3f, 3.6f);
		// Slot 0 holds the art, 1 the professor, 2 stays empty, 3 gets the bonus menu in Build,
		// and 4 holds the language menu.
		overlay.extraObjects = new GameObject[] { midArt, professor, null, null, LanguageMenu(go, overlay) };
		overlay.imageTips = new GameObject[4];
		string[] tips = { "tip_longer_rows", "tip_rows_of_five", "tip_power_squares", "tip_specials" };
		for(int i = 0; i < 4; i++) {
			overlay.imageTips[i] = Kit.Object("ImageTip" + (i + 1), go, 0f, 0f);
			Kit.Sprite(overlay.imageTips[i], tips[i], 8f, 6f);
		}
		return overlay;
	}

	static GameObject LanguageMenu(GameObject overlayObject, OverlayScript overlay) {
		GameObject go = Kit.Object("LanguageMenu", overlayObject, 0f, 0f);
		SetZ(go, -0.1f);
		LanguageMenuScript menu = go.AddComponent<LanguageMenuScript>();
		menu.languageLabels = new TextMesh[4];
		for(int i = 0; i < 4; i++)
			menu.languageLabels[i] = Labelled(LanguageScript.languageNames[i], go, 0f, 3f - i * 1.6f, i + 1, menu,
				LanguageScript.languageNames[i], 4.5f, 1.2f, "button_language");
		// The fonts are made with only a name.
		menu.selectedFont = new Font { name = "selected_font" };
		menu.unselectedFont = new Font { name = "unselected_font" };
		// The language buttons send 1 to 4 to the menu, and its OK button sends 0.
		menu.okButton = Kit.Button("LanguageOK", go, 0f, -5f, 0, menu, 3f, 1.2f, "button_ok");
		Lang(Kit.Label(menu.okButton, "OK"), LanguageScript.StringType.ButtonLabels, 0);
		overlay.languageMenu = menu;
		return go;
	}

	static TutorialChatScript TutorialChat() {
		GameObject go = Root("TutorialChat");
		// The chat at x -12 and the info panel at x 12 both start outside the 10.7-wide
		// background.
		go.transform.position = new Vector3(-12f, 6.5f, -4f);
		TutorialChatScript chat = go.AddComponent<TutorialChatScript>();
		Kit.Sprite(go, "chat_panel", 10f, 2.4f);
		chat.message = Kit.Text("ChatMessage", go, 0f, 0f, "");
		GameObject professor = Kit.Object("Professor", go, -4f, 0f);
		chat.professor = Kit.Sprite(professor, "professor_b_small", 1.6f, 2f);
		return chat;
	}

	static TutorialInfoScript TutorialInfo(TableScript table) {
		GameObject go = Root("TutorialInfo");
		go.transform.position = new Vector3(12f, -3.5f, -4f);
		TutorialInfoScript info = go.AddComponent<TutorialInfoScript>();
		Kit.Sprite(go, "info_panel", 10f, 6f);
		info.message = Kit.Text("InfoMessage", go, 0f, 1f, "");
		// Continue sends 9 to the table.
		aButton2 next = Kit.Button("InfoContinue", go, 0f, -2.2f, 9, table, 3f, 1.2f, "button_continue");
		SetZ(next, -0.1f);
		Lang(Kit.Label(next, "Continue"), LanguageScript.StringType.ButtonLabels, 2);
		return info;
	}

	// The (i) pages: 1 the boost menu, 2 the game, 3 the end screen, each text beside what it tells.
	static void HelpPages(GameObject go, TutorialOverlayScript help) {
		// A full-screen button sends 0 to help, at local z -6, just behind the pages at -6.1.
		help.overlayBackground = Kit.Button("HelpBackground", go, 0f, 0f, 0, help, 10.7f, 16f, "help_backdrop");
		SetZ(help.overlayBackground, -6f);

		// Each row holds x, y pairs, one per text: four on page 1, six on page 2 and five on page
		// 3.
		float[][] places = {
			new float[] { 0f, 5f,  -3.4f, -5.6f,  0f, -5.6f,  3.4f, -5.6f },
			new float[] { 3.2f, 5.6f,  -2.6f, 5.6f,  0f, 4.8f,  0f, 4.2f,  0.3f, -5.2f,  -3.4f, -5.4f },
			new float[] { 0f, 4.8f,  0f, 3f,  0f, -1.5f,  -3f, -5.6f,  3f, -5.6f }
		};
		LanguageScript.StringType[] groups = {
			LanguageScript.StringType.HelpText1, LanguageScript.StringType.HelpText2, LanguageScript.StringType.HelpText3
		};
		help.overlays = new GameObject[3];
		for(int p = 0; p < 3; p++) {
			GameObject page = Kit.Object("HelpPage" + (p + 1), go, 0f, 0f);
			SetZ(page, -6.1f);
			// Text i takes entry i of its page's group, so page 2's third text sits at (0, 4.8)
			// with HelpText2 entry 2.
			for(int i = 0; i < places[p].Length / 2; i++)
				Lang("Help" + (p + 1) + "_" + (i + 1), page, places[p][2 * i], places[p][2 * i + 1], groups[p], i);
			help.overlays[p] = page;
		}
	}
}

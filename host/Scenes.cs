/*
 * Builds the menu and main scenes as object trees, with small helpers for plain, visible, button,
 * text and sound objects. Register only maps scene names to the two builders; Engine runs one when
 * that level loads. In the menu, each menu is a parent whose visible items stand at local x 20
 * (hidden) or 0 (shown). MAIN CONTROLLER's Update3DButtons gets its fields filled by reflection
 * and by paths found once the objects exist. The main scene puts its spawnable objects in prefabs
 * and switches them off as the last step. It also fills MAIN_CONTROLLER's GameMaterials and adds
 * the game scripts. The GameObject.Find calls depend on their targets having been built earlier in
 * the same method.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The two scenes as the editor would hold them: every object the scripts find, with its components and
/// the inspector's values. Art is a blank placeholder: a named material, texture or sound.
/// </summary>
public static class Scenes
{
	// Where sceneMenu sends the scores: the score server stand-in on this machine.
	public static string scoreServer = "http://127.0.0.1:8080";
	// sceneMain's prefabs, for the host's put.
	public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	/// <summary>
	/// Nothing is built here; each delegate runs when its level loads.
	/// </summary>
	public static void Register ()
	{
		Engine.scenes["sceneMenu"] = MenuScene;
		Engine.scenes["sceneMain"] = MainScene;
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// The material takes the object's name, so show and gui output identify art by that name.
	/// </summary>
	static GameObject Shown (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject o = Obj(name, parent, x, y, z);
		o.AddComponent<Renderer>().material = new Material(name);
		return o;
	}

	/// <summary>
	/// The tag carries the button's identity. The scale is the box Physics.Raycast tests, because
	/// the ray test uses lossyScale as the box size.
	/// </summary>
	static GameObject Button (string name, GameObject parent, float x, float y, string tag)
	{
		GameObject o = Shown(name, parent, x, y);
		o.tag = tag;
		o.transform.localScale = new Vector3(3, 0.8f, 0.2f);
		o.AddComponent<Collider>();
		return o;
	}

	static GameObject Text (string name, GameObject parent, float x, float y)
	{
		GameObject o = Shown(name, parent, x, y);
		o.AddComponent<TextMesh>();
		return o;
	}

	/// <summary>
	/// The clip length in seconds bounds how long isPlaying stays true after Play; Music plays for
	/// 600 s.
	/// </summary>
	static AudioSource Sound (string name, GameObject parent, float length)
	{
		AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
		source.clip = new AudioClip(name, length);
		return source;
	}

	/// <summary>
	/// Made at the root at x 0, z 0; the put command keeps this y.
	/// </summary>
	static GameObject Prefab (string name, float y)
	{
		return prefabs[name] = Shown(name, null, 0, y);
	}

	// The menu: items on screen stand at local x 0, hidden ones at local x 20.
	static void MenuScene ()
	{
		// Camera.main finds this object by the MainCamera tag. It stands at z -10 and looks along
		// +z.
		GameObject cam = Obj("Main Camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Sound("Music", cam, 600).Play();
		Obj("ReflectionCamera", null, 0, -1, -10).AddComponent<Camera>();
		Obj("SkyPivot");
		Shown("Ground", null, 0, -6, 5);

		GameObject index = Obj("INDEXmenu");
		// These index items stand at local x 0 and so are on screen at start, 1.5 units apart from
		// y 3 down to -3.
		Button("MenuItemPlay", index, 0, 3, "btn_start_game");
		Button("MenuItemStats", index, 0, 1.5f, "btn_stats");
		Button("MenuItemInformation", index, 0, 0, "btn_information");
		Button("MenuItemOptions", index, 0, -1.5f, "btn_options");
		Button("MenuItemExit", index, 0, -3, "btn_exit");
		Shown("StartGameTitle", Obj("STARTGAMEmenu"), 20, 3);
		// The parent stands at (-5, -4) and the button at local x 20, so it sits at world x 15
		// while hidden and -5 once slid to 0.
		Button("MenuItemBack", Obj("STARTGAMEmenuBackBTN", null, -5, -4), 20, 0, "btn_backStartgame");

		// STATSmenu at (4, -4) holds SMenuPivot at local x 20, which holds ResetAllStatsP at its
		// own origin.
		GameObject resetPivot = Shown("ResetAllStatsP", Shown("SMenuPivot", Obj("STATSmenu", null, 4, -4), 20, 0));
		Button("ResetAllStats", resetPivot, 0, 0, "btn_resetStats");
		GameObject values = Obj("STATISTICValues", null, -3, 0);
		string[] counters = { "BestScore", "LastScore", "TotalGamesPlayed", "Portals", "BlocksCrashed", "BlackHoles", "DeathByLaser" };
		// Rows step down by 0.6 from y 3, so the seventh counter sits at -0.6. The time rows then
		// continue at -1.2, -1.8 and -2.4.
		for (int i = 0; i < counters.Length; i++) Text(counters[i], values, 20, 3 - i * 0.6f);
		string[] times = { "LastPlayTime", "LongestPlayTime", "TotalPlayTime" };
		// Each key is Statistics_ plus the row name, such as Statistics_LastPlayTime; the text is
		// written only when reset is set to 1.
		for (int i = 0; i < times.Length; i++) Text(times[i], values, 20, -1.2f - i * 0.6f).AddComponent<CreateTimeValue>().statisticsKey = "Statistics_" + times[i];
		Panel("SValuesPivot", values);
		Button("MenuItemBack", Obj("STATSmenuBackBTN", null, -5, -4), 20, 0, "btn_backStats");
		Button("MenuItemOnlineScores", Obj("STATSOnlineScoresBTN", null, 0, -4), 20, 0, "btn_onlineScores");

		GameObject onlinePivot = Shown("SMenuPivot", Obj("STATSOnline"), 20, 0);
		// The records text and the connection message start hidden.
		Text("Records", onlinePivot, 0, 1).renderer.enabled = false;
		Shown("ConnectionFiled", onlinePivot).renderer.enabled = false;
		GameObject onlineBack = Obj("STATSOnlineScoresBackBTN", null, -5, -4);
		Button("MenuItemBack", onlineBack, 20, 0, "btn_backOnlineScores");
		GameObject upload = Shown("UploadScorePivot", onlineBack, 20, 0);
		// Local x 9 inside a pivot at 20 under a parent at -5 puts this button at world x 24 while
		// hidden.
		Button("UploadScore", upload, 9, 0, "btn_uploadScore");

		Panel("InfoPanelPivot", Obj("INFORMATIONmenu"));
		Button("MenuItemBack", Obj("INFORMATIONmenuBackBTN", null, -5, -4), 20, 0, "btn_backInfo");
		GameObject options = Obj("OPTIONSmenu");
		Button("MenuItemAudio", options, 20, 1.5f, "btn_audio");
		Button("MenuItemControls", options, 20, 0, "btn_controls");
		Button("MenuItemBack", options, 20, -3, "btn_backOpt");
		Shown("AudioTitle", Obj("AUDIOmenu"), 20, 3);
		Button("MenuItemBack", Obj("AUDIOmenuBackBTN", null, -5, -4), 20, 0, "btn_backAud");
		GameObject bars = Obj("AUDIOmenuTrackbars");
		// A bar is 8 units wide, and BarValue divides by lossyScale.x, so each step of the 0..8
		// value is one unit. A hit at the bar's centre gives 0.5 * 8 + 0.5 = 4.5, which truncates
		// to 4.
		Button("SoundBar", bars, 20, 1, "Untagged").transform.localScale = new Vector3(8, 0.5f, 0.2f);
		Button("MusicBar", bars, 20, -1, "Untagged").transform.localScale = new Vector3(8, 0.5f, 0.2f);
		Button("MenuItemBack", Obj("CONTROLSmenuBackBTN", null, -5, -4), 20, 0, "btn_backCont");
		GameObject body = Obj("CONTROLSmenuBody");
		// The check boxes and bars are Untagged; UpdateTrackBar tells them apart by path.
		Button("InvertAxisCB", body, 20, -1, "Untagged");
		Button("ControlTypeCB", body, 20, -2.5f, "Untagged");
		Button("SensivityBar", Obj("CONTROLSmenuTrackbars"), 20, 1, "Untagged").transform.localScale = new Vector3(8, 0.5f, 0.2f);
		GameObject confirm = Shown("ExitConfirm", Obj("EXITmenu"), 20, 0);
		Button("MenuItemYes", confirm, -2, 0, "btn_exitconfirm_yes");
		Button("MenuItemNo", confirm, 2, 0, "btn_exitconfirm_no");

		GameObject indicator = Obj("LoadIndicator", Obj("LoadingPivot", null, 0, -2));
		Shown("LoadFrame", indicator);
		Shown("LoadBar", indicator);

		GameObject controller = Obj("MAIN CONTROLLER");
		Update3DButtons buttons = controller.AddComponent<Update3DButtons>();
		// Every public Material, Texture or GUIStyle field gets a fresh object named after the
		// field. The styles' names are therefore the names gui prints and press matches.
		foreach (FieldInfo f in typeof(Update3DButtons).GetFields())
		{
			if (f.FieldType == typeof(Material)) f.SetValue(buttons, new Material(f.Name));
			if (f.FieldType == typeof(Texture)) f.SetValue(buttons, new Texture(f.Name));
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(buttons, new GUIStyle { name = f.Name });
		}
		buttons.loadIndicator = indicator;
		// Find runs now, so every STATISTICValues child must already exist, and each path must
		// name a direct child.
		buttons.bestScore = GameObject.Find("STATISTICValues/BestScore");
		buttons.bestScoreUpload = Text("BestScoreUpload", upload, 9, 1);
		buttons.lastScore = GameObject.Find("STATISTICValues/LastScore");
		buttons.totalGamesPlayed = GameObject.Find("STATISTICValues/TotalGamesPlayed");
		buttons.portals = GameObject.Find("STATISTICValues/Portals");
		buttons.blocksCrashed = GameObject.Find("STATISTICValues/BlocksCrashed");
		buttons.blackHoles = GameObject.Find("STATISTICValues/BlackHoles");
		buttons.deathByLaser = GameObject.Find("STATISTICValues/DeathByLaser");
		buttons.lastPlayTimeCont = GameObject.Find("STATISTICValues/LastPlayTime");
		buttons.longestPlayTimeCont = GameObject.Find("STATISTICValues/LongestPlayTime");
		buttons.totalPlayTimeCont = GameObject.Find("STATISTICValues/TotalPlayTime");
		// The URLs are built each time the menu loads, from scoreServer as it stands then.
		buttons.addScoreUrl = scoreServer + "/addscore.php";
		buttons.highscoreUrl = scoreServer + "/display.php";
		controller.AddComponent<UpdateTrackBar>();
		controller.AddComponent<StaticVariablesMenu>();
	}

	// A panel behind the buttons, whose collider Update3DButtons switches.
	static void Panel (string name, GameObject menu)
	{
		// At local z 1 the panel lies behind the buttons at z 0 as seen from the camera at z -10,
		// so the nearest-hit ray test meets buttons first. The collider starts off, so the ray
		// test skips the panel until it is switched on.
		GameObject panel = Shown(name, menu, 20, 0, 1);
		panel.transform.localScale = new Vector3(10, 8, 0.1f);
		panel.AddComponent<Collider>().enabled = false;
	}

	// The run: the player at the origin, the world coming toward it along -z.
	static void MainScene ()
	{
		// prefabs is static and outlives a load, so the last run's objects are dropped before new
		// ones are added.
		prefabs.Clear();
		GameObject cam = Obj("Main Camera", null, 0, 3, -6);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<FlareLayer>().enabled = false;
		GameObject refCam = Obj("ReflectionCamera", null, 0, -3, -6);
		refCam.AddComponent<FlareLayer>().enabled = false;
		// The chain is Main Camera/TXTDistancePivot/TXTDistance/GameText/ScorePlaneInfo, so the
		// plane moves with the camera.
		GameObject scorePlane = Shown("ScorePlaneInfo", Obj("GameText", Obj("TXTDistance", Obj("TXTDistancePivot", cam))));
		// Alpha 0 makes the score plane start invisible.
		scorePlane.renderer.material.color = new Color(1, 1, 1, 0);

		GameObject player = Obj("Player", null, 0, 1.12f, 0);
		Shown("Flying", player);
		GameObject cameraPivot = Obj("CameraPivot", player, 0, 1.9f, -6);
		Obj("FlyingCrash", Obj("FlyingCrashPivot", player)).AddComponent<Animation>();
		Obj("FlyingLaserCrashPivot", player);
		Obj("FlyingLaserContactPivot", player);
		GameObject gameOverCenter = Obj("GameOverCenter", player);
		gameOverCenter.transform.localEulerAngles = new Vector3(0, 359, 0);
		// The hologram starts inactive, at local (0, 2, 3) from GameOverCenter.
		Shown("GameOverHologram", gameOverCenter, 0, 2, 3).active = false;
		CheeckCollisions checkCollisions = player.AddComponent<CheeckCollisions>();
		// This path exists only because FlyingCrashPivot and FlyingCrash were built above.
		checkCollisions.animCrash = GameObject.Find("Player/FlyingCrashPivot/FlyingCrash");
		// z -100 keeps the decal far behind the camera.
		checkCollisions.crackDecal = Shown("Decal", null, 0, 0, -100);
		checkCollisions.crash = new AudioClip("crash", 1);

		Shown("StartBuildings");
		Obj("3DSBCamPivot");
		// The track is a chain of bones along each bone's local -X, from Bone1 at Track's origin; the angles
		// RotateTrackFirst pins are set once the chain stands, so they turn it whole.
		GameObject track = Obj("Track"), bone1 = Obj("Bone1", track), bone = bone1;
		// Bone2 to Bone15 each stand 10 units along the previous bone, so the 15 bones reach 140
		// units from Bone1.
		for (int i = 2; i <= 15; i++) bone = Obj("Bone" + i, bone, -10);
		track.transform.localEulerAngles = new Vector3(0, 180, 0);
		bone1.transform.localEulerAngles = new Vector3(-90, -90, 0);
		Shown("MGround", track);
		Shown("MGround", Obj("TrackPart"));
		Obj("GameMenuTextureBackground").AddComponent<GUITexture>().enabled = false;
		GameObject startHolograms = Shown("StartHolograms", null, 0, 6, 20);
		Obj("CrackedBlockAnim", null, 0, 0, -100).AddComponent<Animation>();
		Shown("Grid").AddComponent<ScrollGridTexture>();
		Shown("Border", null, 3).AddComponent<ScrollBordersTexture>();

		// The block, hole and bonus prefabs stand at y 0.5; the ring, crack and hologram prefabs
		// stand at 0.
		Prefab("block", 0.5f).AddComponent<BlockCollision>();
		GameObject hole = Prefab("hole", 0.5f);
		hole.AddComponent<BlackHoleBlockCollisions>();
		Obj("BlackHoleCenter", hole).AddComponent<BlackHoleCollisions>();
		// bonus1 to bonus8 each get a gameItemId equal to their number.
		for (int id = 1; id <= 8; id++)
		{
			GameObject bonus = Prefab("bonus" + id, 0.5f);
			bonus.AddComponent<BonusCollisions>().gameItemId = id;
			bonus.AddComponent<ScaleBonus>();
		}
		// bonus4 alone also turns like a portal and carries a SecondPortal child.
		prefabs["bonus4"].AddComponent<RotatePortal>();
		Shown("SecondPortal", prefabs["bonus4"]);
		Prefab("ring", 0).AddComponent<RotateTrackRing>();
		Prefab("BlockCracked", 0).AddComponent<Animation>();
		GameObject shatter = Prefab("DecalCrackedAnim", 0);
		shatter.AddComponent<Animation>();
		Shown("Shard1", shatter);
		Shown("Shard2", shatter);
		GameObject poly = Prefab("Poly", 0);
		Prefab("Holo_yourdead", 0).AddComponent<UpdateHologram>();
		// The same object is held in prefabs and in Resources.assets, so both lookups by this name
		// return it.
		Resources.assets["Holo_yourdead"] = prefabs["Holo_yourdead"];

		GameObject controller = Obj("MAIN_CONTROLLER");
		GameMaterials materials = controller.AddComponent<GameMaterials>();
		materials.screenHammer = new Texture("screenHammer");
		materials.blockCracked = prefabs["BlockCracked"];
		materials.crackDecal = Prefab("CrackDecal", 0);
		materials.decalCrackedAnim = shatter;
		materials.emptyMat = new Material("emptyMat");
		// All sounds hang under the camera: effects are 1 s long, the main music 600 s, and the
		// special tracks 60 s.
		materials.CrashSound = Sound("CrashSound", cam, 1);
		materials.BlockCrashSound = Sound("BlockCrashSound", cam, 1);
		materials.BonusSound = Sound("BonusSound", cam, 1);
		materials.AntibonusSound = Sound("AntiBonusSound", cam, 1);
		materials.CoinSound = Sound("PickedCoin", cam, 1);
		materials.MainMusic = Sound("Music", cam, 600);
		Sound("AudioSRC", cam, 1);
		materials.LaserSound = Sound("LaserSound", cam, 1);
		materials.SwooshSound = Sound("SwooshSound", cam, 1);
		materials.WarpSound = Sound("WarpSound", cam, 1);
		materials.ShieldSound = Sound("ShieldSound", cam, 1);
		materials.AntibonusMusic = Sound("AntibonusMusic", cam, 60);
		materials.PortalMusic = Sound("PortalMusic", cam, 60);
		materials.GameOverMusic = Sound("GameOverMusic", cam, 60);
		controller.AddComponent<PrepareGame>();
		controller.AddComponent<StaticVariables>();
		StartEffect intro = controller.AddComponent<StartEffect>();
		intro.mainCam = cam.transform;
		intro.refCam = refCam.transform;
		intro.mainCamPivot = cameraPivot.transform;
		// The intro camera's start point, at (0, 8, -14).
		intro.mainCamStartPivot = Obj("MainCamStartPivot", null, 0, 8, -14).transform;
		intro.Poly = poly;
		intro.mat = new Material("hologram");
		intro.StartHolograms = startHolograms;
		controller.AddComponent<CreateBuildings>();
		controller.AddComponent<PlayerControl>();
		controller.AddComponent<B_Hammer>();
		// Prefabs stay out of the frame loop; Instantiate switches each copy on.
		foreach (GameObject prefab in prefabs.Values) prefab.SetActiveRecursively(false);
	}
}

// The game's four scenes, built in code as the engine would load them: the objects, the fields
// that the scripts read, and what the scenes wire. Fields that no job reads stay empty.
using System;
using System.Linq;
using System.Reflection;
using EVP;
using HWRWeaponSystem;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;

/// <summary>
/// Each builder runs inside Engine.LoadScene while building is set, so AddComponent wakes nothing
/// during it; once the builder returns, every new active root object is activated, so Awake and
/// OnEnable already see the fields set here.
/// </summary>
public static class Scenes
{
	/// <summary>Set when a scene has been built.</summary>
	public static bool Loaded;

	public static void Register()
	{
		// The foreach variables are fresh on each pass, so each registered lambda prints and
		// builds its own scene; registering a name again would replace its builder.
		foreach (var (name, build) in new (string, Action)[] { ("MainMenu", MainMenu), ("LevelSelection", LevelSelection), ("CharacterSelection", CharacterSelection), ("Gameplay", Gameplay) })
			Engine.RegisterScene(name, () =>
			{
				Console.WriteLine("Scene: " + name);
				build();
				// Set only after the build has returned; Host.Settle clears it and runs a frame,
				// and keeps looping while frames go on loading scenes and setting it again.
				Loaded = true;
			});
	}

	/// <summary>
	/// The parent is set before the position, and the parent setter keeps the world pose, so at is
	/// always a world position: a child made at (0,0,30) sits at world z 30 wherever its parent is.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, Vector3 at = default)
	{
		var o = new GameObject(name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.transform.position = at;
		// A new object is already active, so SetActive(true) returns at once; SetActive(false)
		// comes before any component is added, so no OnDisable is sent and Awake waits until the
		// object is activated.
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// Fields assigned to the returned component are in place before its Awake, because nothing
	/// wakes until the build ends.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null, bool active = true, Vector3 at = default) where T : Component, new() =>
		Obj(name, parent, active, at).AddComponent<T>();

	/// <summary>
	/// LoadScene activates only roots that are active themselves, so a panel's scripts wake only
	/// when game code shows it.
	/// </summary>
	static GameObject Panel(string name) => Obj(name, active: false);

	static void MainMenu()
	{
		var menu = Add<MyMainMenu>("MainMenu");
		menu.levelSelectionSceneName = "LevelSelection";
		menu.exitPannel = Panel("ExitPanel");
		menu.exitOffer = Panel("ExitOffer");
		menu.videoNotAvailable = Panel("VideoNotAvailablePanel");
		menu.removeAdsButton = Obj("RemoveAdsButton");
		menu.unlockRobotsStoreBtn = Obj("UnlockRobotsStoreButton");
		menu.storePanel = Panel("StorePanel");
		menu.loginRewardPanel = Panel("LoginRewardPanel");
		// LoginReward lives on the hidden LoginRewardPanel, so it wakes only when that panel is
		// shown; its OK button starts hidden beneath it.
		var reward = menu.loginRewardPanel.AddComponent<LoginReward>();
		reward.rewardAmount = 500;
		reward.textCountDelay = 0.05f;
		reward.amountText = Add<Text>("RewardAmountText", menu.loginRewardPanel);
		reward.okButton = Obj("RewardOkButton", menu.loginRewardPanel, false);
		// On the first MainMenu load instance is still null, since IAPPlugin.Awake runs only after
		// this builder returns; Awake keeps the store across loads, so on later loads instance is
		// alive and the store, its results and CPPlugin are not made again.
		if (!IAPPlugin.instance)
		{
			var store = Obj("IAPPlugin");
			// Both components share the kept IAPPlugin object, so this wiring is made once and
			// lasts through every later scene.
			store.AddComponent<IAPPlugin>().onSuccess.AddListener(store.AddComponent<InAppResults>().onSuccess);
			// CPPlugin keeps its own object from its Awake, so it too is made only once.
			Add<CPPlugin>("CPPlugin");
		}
	}

	static void LevelSelection()
	{
		var manager = Add<LevelSelectionManager>("LevelSelectionManager");
		manager.charSelectionSceneName = "CharacterSelection";
		// Five levels, all locked and with buttons not interactable; only level 1's selection
		// image and preview start active, while every lock image starts shown.
		manager.controller = Enumerable.Range(1, 5).Select(n =>
		{
			var button = Obj("Level" + n + "Button");
			button.AddComponent<Button>().interactable = false;
			return new LevelSelectionManager.levelcontrol
			{
				islock = true,
				selectionImage = Add<Image>("Level" + n + "Selection", button, n == 1),
				lockImage = Add<Image>("Level" + n + "Lock", button),
				levelObject = Obj("Level" + n + "Preview", active: n == 1),
			};
		}).ToArray();
		manager.nextArrow = Obj("NextArrow");
		manager.previousArrow = Panel("PreviousArrow");
		manager.loadingPanel = Panel("LoadingPanel");
		manager.levelLockedPanel = Panel("LevelLockedPanel");
		manager.unlockNextLevelPanel = Panel("UnlockNextLevelPanel");
		manager.rewardedNotAvailablePanel = Panel("RewardedNotAvailablePanel");
		// Two buttons in one field, both hidden at first.
		manager.unlockLevelsBtn = new[] { Panel("UnlockLevelsButton"), Panel("UnlockLevelByVideoButton") };
		manager.barimage = Add<Image>("LoadingBar");
	}

	static void CharacterSelection()
	{
		var robots = Add<RobotSelection>("RobotSelection");
		robots.robotSpecs = new GameObject[5];
		for (int n = 1; n <= 5; n++)
		{
			// The five robot models are active children of RobotSelection, while their spec panels
			// are hidden roots; RobotN's specs sit at index n - 1.
			Obj("Robot" + n, robots.gameObject);
			robots.robotSpecs[n - 1] = Panel("Robot" + n + "Specs");
		}
		// Same index as robotSpecs: Robot1 costs 0 and Robot5 4000, 1000 more per robot.
		robots.prices = new[] { 0, 1000, 2000, 3000, 4000 };
		robots.buyText = Add<Text>("BuyText");
		robots.BuyBtn = Panel("BuyButton");
		robots.SelectBtn = Obj("SelectButton");
		robots.LockedButton = Panel("LockedButton");
		robots.coinsRequiredToUnlock = Panel("CoinsRequired");
		robots.notEnoughCoinsPanel = Panel("NotEnoughCoinsPanel");
		robots.watchVideotoUnlockCharPanel = Panel("WatchVideoToUnlockPanel");
		robots.watchVideoToUnlockCharBtn = Panel("WatchVideoToUnlockButton");
		robots.robotBodyTextures = new Texture { name = "RobotBody" };
		robots.robotBodyMaterial = new Material { name = "RobotBodyMaterial" };
		var ui = Add<UI>("UI");
		ui.robotselection = robots;
		ui.unlockCharBtn = Panel("UnlockAllRobotsButton");
		ui.unlockAllCharPanel = Panel("UnlockAllRobotsPanel");
		ui.totalCash = Add<Text>("TotalCashText");
		ui.loadingScreen = Panel("LoadingScreen");
		ui.firstCharUnlockPanel = Panel("FirstRobotUnlockPanel");
		ui.ShowEarnCoinPanel = Panel("EarnCoinsPanel");
		ui.rewardedNotAvailablePanel = Panel("RewardedNotAvailablePanel");
	}

	/// <summary>
	/// LevelManager is made first because later objects are stored into its fields, and the
	/// shooters and paratroopers take its PlayerRobot as target.
	/// </summary>
	static void Gameplay()
	{
		var level = Add<LevelManager>("LevelManager");
		level.timeAmount = 120;
		level.timeText = Add<Text>("TimeText");
		// AlertText is a child of the hidden AlertPanel, so it is inactive in the hierarchy until
		// that panel is activated.
		level.alertText = Add<Text>("AlertText", Panel("AlertPanel"));
		level.unlockAllGameBtn = new[] { Obj("UnlockAllGameButton") };
		level.panelsFalse = new[] { Obj("UnlockOffersPanel") };
		level.vehicelCam = Add<VehicleCameraController>("VehicleCamera");
		Add<RewardedVideoManger>("RewardedVideoManger");
		// The pool's Awake sets WeaponSystem.Pool, through which copies of a prefab are placed and
		// later destroyed.
		Add<ObjectPool>("WeaponPool");

		var ui = Add<UiManager>("UiManager");
		ui.mainMenuSceneName = "MainMenu";
		ui.levelSelectionSceneName = "LevelSelection";
		ui.gamePlaySceneName = "Gameplay";
		ui.charselectionSceneName = "CharacterSelection";
		ui.pausePannel = Panel("PausePanel");
		ui.missionCompletepannel = Panel("LevelCompletePanel");
		ui.missionFailpannel = Panel("LevelFailPanel");
		ui.loadingPannel = Panel("LoadingPanel");
		ui.RewardPanel = Panel("RewardPanel");
		ui.objectivePanel = Panel("ObjectivePanel");
		ui.miniMap = Panel("MiniMap");
		ui.goToCharSelectionPanel = Panel("GoToCharSelectionPanel");
		ui.levelAchivements = Panel("LevelAchievementsPanel");
		ui.pauseButton = Panel("PauseButton");
		ui.warningtext = Panel("WarningText");
		ui.thirdPersonControlPanel = Panel("ThirdPersonControls");
		ui.rateUsPanel = Panel("RateUsPanel");
		// ObjectiveText, the loading bar and totalCashText are children of their hidden panels, so
		// each becomes active only with its panel.
		ui.objectiveText = Add<Text>("ObjectiveText", ui.objectivePanel);
		ui.barimage = Add<Image>("LoadingBar", ui.loadingPannel);
		level.totalCashText = Add<Text>("TotalCashText", ui.missionCompletepannel);
		ui.fader = Add<FadeInOut>("Fade");
		// The overlay Image sits on the Fade object itself and starts disabled; FadeInOut enables
		// it only while a fade runs.
		ui.fader.fadeImage = ui.fader.gameObject.AddComponent<Image>();
		ui.fader.fadeImage.enabled = false;

		var sound = Add<SoundController>("SoundController");
		// This AudioSource is the first on the SoundController object, so
		// GetComponent<AudioSource> there finds it; BackgroundMusic and ButtonSound are children,
		// and only BackgroundMusic is assigned to a field.
		sound.gameObject.AddComponent<AudioSource>();
		sound.bgSound = Add<AudioSource>("BackgroundMusic", sound.gameObject);
		Add<AudioSource>("ButtonSound", sound.gameObject);
		sound.onlevelcomplete = new AudioClip { name = "LevelComplete" };
		sound.onlevelFail = new AudioClip { name = "LevelFail" };
		sound.onMilnestone = new AudioClip { name = "Milestone" };
		sound.blast = new AudioClip { name = "Blast" };
		sound.trainHorn = new AudioClip { name = "TrainHorn" };
		sound.robottransformationSound = new AudioClip { name = "RobotTransformation" };

		// The robots share one skin, which RobotPaint colours after the chosen robot.
		var skin = new Material { name = "RobotSkin" };
		// Each robot starts hidden, with an Animator and a Renderer whose sharedMaterial is the
		// one skin, so a colour set on skin is seen through all three Renderers.
		GameObject Robot(string name, Vector3 at)
		{
			var robot = Obj(name, active: false, at: at);
			robot.AddComponent<Animator>();
			robot.AddComponent<Renderer>().sharedMaterial = skin;
			return robot;
		}
		var paint = Add<TrainRobotTextureChange>("RobotPaint");
		paint.robotMaterial = skin;
		// rob1Color is private, so it is set through reflection with NonPublic; if no such
		// instance field exists GetField returns null and SetValue throws, ending the build.
		typeof(TrainRobotTextureChange).GetField("rob1Color", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(paint,
			new[] { new Color(1, 1, 0), new Color(1, 0, 0), new Color(0, 0, 1), Color.green, new Color(1, 1, 1) });

		// The walk path starts where the robot stands, at z -10, and ends at z -4: 6 units at
		// speed 3 move 0.1 a frame, so about 60 frames of 1/30 s pass before pathEnd calls
		// RobotToTrain.
		level.simpleBumbleBee = Robot("WalkingRobot", new Vector3(0, 0, -10));
		var walk = level.simpleBumbleBee.AddComponent<splineMove>();
		walk.pathContainer = Path("RobotWalkPath", new Vector3(0, 0, -10), new Vector3(0, 0, -4));
		walk.speed = 3;
		// Disabled while its robot is inactive, so no OnEnable runs now; once enabled on the
		// active robot, OnEnable puts it on the path's first point and Update starts walking.
		walk.enabled = false;
		walk.pathEnd.AddListener(level.RobotToTrain);
		level.animatedRobot = Robot("AnimatedRobot", default);
		level.robotAnimCamera = Obj("RobotAnimCamera", active: false, at: new Vector3(6, 3, -8));
		level.robotAnimCamera.AddComponent<Animator>();
		// The camera, at (6,3,-8), is given AnimatedRobot as the robot to aim at.
		level.robotAnimCamera.AddComponent<lookAt>().robot = level.animatedRobot;
		// RobotHandover is active from the start, at z 90, 10 past the station at z 80.
		level.robotPositionAfterTrainStop = Obj("RobotHandover", at: new Vector3(5, 0, 90));
		level.bumbleBeeRobot = Robot("PlayerRobot", default);
		level.bumbleBeeRobot.tag = "Player";
		// Tagged Player; the box, centred 2 up and 6 high, spans y -1 to 5 around the robot's
		// origin.
		var body = level.bumbleBeeRobot.AddComponent<BoxCollider>();
		(body.center, body.size) = (new Vector3(0, 2, 0), new Vector3(2, 6, 2));
		level.bumbleBeeRobotCamera = Panel("PlayerRobotCamera");

		// The train runs along the track's nodes until its stop point meets the station.
		var track = Add<PathWay>("Track");
		// Fifteen nodes from Node0 at z 0 to Node14 at z 140, 10 apart; Track stays at the origin,
		// so local and world positions agree and child index equals node number.
		for (int i = 0; i < 15; i++)
			Obj("Node" + i, track.gameObject, at: new Vector3(0, 0, 10 * i));
		// The station box is 6 wide, 4 high and 2 deep, so on the track it spans z 79 to 81.
		var station = Add<BoxCollider>("Station", at: new Vector3(0, 0, 80));
		station.size = new Vector3(6, 4, 2);
		station.tag = "Stoping";
		// Train starts inactive, so its wagons, audio sources and lights, all children, stay
		// asleep until it is activated.
		var train = Add<TrainManager>("Train", active: false);
		train.speedFactor = 20;
		train.timeFactor = 2;
		train.trainAudio = Add<AudioSource>("TrainAudio", train.gameObject);
		train.trainBrakeAudio = Add<AudioSource>("TrainBrakeAudio", train.gameObject);
		train.lights = Obj("TrainLights", train.gameObject, false);
		GameObject Wagon(string name, float z, int node)
		{
			// The custom start makes objectToMoveTowards the first target: the engine at z 20
			// heads for Node3 at z 30 and the bogi at z 14 for Node2 at z 20, each the first node
			// ahead of it.
			var follow = Add<TrainWayPointFollow>(name, train.gameObject, at: new Vector3(0, 0, z));
			(follow.path, follow.isCustomStart, follow.turnSpeed) = (track, true, 2);
			// GetChild counts on Track's children being only the nodes, in the order they were
			// made.
			follow.objectToMoveTowards = track.transform.GetChild(node);
			return follow.gameObject;
		}
		level.trainEngine = Wagon("TrainEngine", 20, 3);
		level.trainBogi = Wagon("TrainBogi", 14, 2);
		train.wagons = new[] { level.trainEngine, level.trainBogi };
		// A trigger box of 2 on each side, on a child of the engine, so it travels with the train.
		var stop = Add<TrainStopPoint>("TrainStopPoint", level.trainEngine, at: new Vector3(0, 0, 2)).gameObject.AddComponent<BoxCollider>();
		(stop.isTrigger, stop.size) = (true, new Vector3(2, 2, 2));
		level.trainCamera = Panel("TrainCamera");

		// Each level's enemies, retargeted at the playable robot once it takes over.
		level.gameLevels = Enumerable.Range(1, 5).Select(n => Panel("GameLevel" + n)).ToArray();
		// Enemies(n) parents to gameLevels[n - 1], so it can run only after that array is made;
		// each of the five hidden levels gets two enemies at x 10 and 20, z 100, their minimap
		// items disabled.
		GameObject[] Enemies(int n) => Enumerable.Range(1, 2).Select(i =>
		{
			var enemy = Obj("Level" + n + "Enemy" + i, level.gameLevels[n - 1], at: new Vector3(10 * i, 0, 100));
			enemy.AddComponent<AI>();
			enemy.AddComponent<bl_MiniMapItem>().enabled = false;
			return enemy;
		}).ToArray();
		(level.level1Enemies, level.level2Enemies, level.level3Enemies, level.level4Enemies, level.level5Enemies) = (Enemies(1), Enemies(2), Enemies(3), Enemies(4), Enemies(5));

		// The waves: helicopters and tanks fire from their path's end, paratroopers land there.
		var flash = Obj("MuzzleFlash", Panel("Prefabs"));
		// The muzzle flash sits under the hidden Prefabs panel, so it never wakes there, yet it is
		// active itself, so copies placed without a parent are activated. Each shooter starts
		// hidden; its mover runs at 10 and calls startFiring at the path's end.
		GameObject Shooter(string name, bool isTank)
		{
			var o = Obj(name, active: false);
			var ai = o.AddComponent<TankAI>();
			var mover = o.AddComponent<splineMove>();
			mover.speed = 10;
			mover.pathEnd.AddListener(ai.startFiring);
			if (isTank)
				o.AddComponent<AudioSource>();
			else
				o.AddComponent<Animation>();
			(ai.ifTank, ai.target, ai.maxdistance, ai.muzzeleFlash) = (isTank, level.bumbleBeeRobot, 60, flash);
			// A damage record of 10 with no sender; vDamageHelper prints a missing sender as
			// nobody.
			ai.playerDamage = new vDamage { damageValue = 10 };
			ai.shootPoint = Obj(name + "ShootPoint", o, at: new Vector3(0, 2, 2));
			ai.fireNozzel = Obj(name + "Nozzle", o, at: new Vector3(0, 2, 1));
			ai.fireAudio = Add<AudioSource>(name + "FireAudio", o);
			// Body and turret each get a kinematic Rigidbody, so physics forces do not move them.
			ai.tankobj = new[] { Add<BoxCollider>(name + "Body", o, at: new Vector3(0, 0.5f, 0)).gameObject, Add<MeshCollider>(name + "Turret", o, at: new Vector3(0, 1.5f, 0)).gameObject };
			foreach (var part in ai.tankobj)
				part.AddComponent<Rigidbody>().isKinematic = true;
			return o;
		}
		// Three helicopters, three tanks and, below, seven paratroopers, each with its own hidden
		// object.
		level.helicopters = Enumerable.Range(1, 3).Select(n => Shooter("Helicopter" + n, false)).ToArray();
		level.tanks = Enumerable.Range(1, 3).Select(n => Shooter("Tank" + n, true)).ToArray();
		level.paratropers = Enumerable.Range(1, 7).Select(n =>
		{
			var o = Obj("Paratrooper" + n, active: false);
			o.AddComponent<BoxCollider>();
			var ai = o.AddComponent<ParaTropperAI>();
			var mover = o.AddComponent<splineMove>();
			mover.speed = 10;
			mover.pathEnd.AddListener(ai.OnLanding);
			(ai.damage, ai.playerObj, ai.launcher) = (50, level.bumbleBeeRobot, o.AddComponent<WeaponLauncher>());
			// Each paratrooper has damage 50, targets PlayerRobot and holds a WeaponLauncher on
			// its own object; the Dummy child starts shown and the Ragdoll child, which takes
			// damage through CharacterDamage, starts hidden.
			ai.dummyEnemy = Obj("Paratrooper" + n + "Dummy", o);
			ai.ragdolEnemy = Obj("Paratrooper" + n + "Ragdoll", o, false);
			ai.ragdolEnemy.AddComponent<CharacterDamage>();
			return o;
		}).ToArray();
		// Every path field of LevelManager gets its own path: from far off, to near the handover.
		int k = 0;
		// k counts the PathManager fields in the order GetFields returns them.
		foreach (var field in typeof(LevelManager).GetFields().Where(f => f.FieldType == typeof(PathManager)))
		{
			// x steps by 4 from -10 and wraps every eight fields: k 0 gives -10, k 7 gives 18, k 8
			// -10 again. Names containing heli, case-sensitive, get height 15; the rest run at 0.
			float x = k++ % 8 * 4 - 10, y = field.Name.Contains("heli") ? 15 : 0;
			// Each path runs 40 units from z 150 to z 110, 4 seconds at the movers' speed 10;
			// paratroper fields start 30 up and come down to their y.
			field.SetValue(level, Path(field.Name, new Vector3(x, field.Name.Contains("paratroper") ? 30 : y, 150), new Vector3(x, y, 110)));
		}

		// Scenery.
		var river = Add<vAnimateUV>("RiverSurface");
		// RiverSurface gets its own Renderer and material; the host's show command prints a
		// renderer's texture offset and wave offset.
		river._renderer = river.gameObject.AddComponent<Renderer>();
		river._renderer.sharedMaterial = new Material { name = "River" };
		river.speed = new Vector2(0.1f, 0.05f);
		var water = Add<Renderer>("Water");
		water.sharedMaterial = new Material { name = "Water" };
		water.sharedMaterial.SetVector("WaveSpeed", new Vector4(1, 2, -1, -2));
		water.sharedMaterial.SetFloat("_WaveScale", 0.5f);
		// WaterBase goes in before Displace, the component that needs it beside it; Ocean gets the
		// same pairing with GerstnerDisplace.
		water.gameObject.AddComponent<WaterBase>();
		water.gameObject.AddComponent<WaterBasic>();
		water.gameObject.AddComponent<Displace>();
		Obj("Ocean").AddComponent<WaterBase>().gameObject.AddComponent<GerstnerDisplace>();
		Add<Dummy>("Dummy");
	}

	/// <summary>
	/// Makes a path object at the origin with one child per point, named name plus PointN, in
	/// order; a mover starts at the first child and ends at the last. Path("RobotWalkPath",
	/// (0,0,-10), (0,0,-4)) makes RobotWalkPathPoint0 and RobotWalkPathPoint1.
	/// </summary>
	static PathManager Path(string name, params Vector3[] points)
	{
		var path = Add<PathManager>(name);
		for (int i = 0; i < points.Length; i++)
			Obj(name + "Point" + i, path.gameObject, at: points[i]);
		return path;
	}
}

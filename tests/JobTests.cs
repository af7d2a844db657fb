/*
 * Plays the game one job at a time through the host, as a player would: each test starts from the
 * reset state that GameTest sets and drives the game with host commands through Run. The commands
 * are script calls with optional arguments, waits, key presses, axis values and SetActive on named
 * objects. Each test then checks the printed lines, the prefs and named objects. Start,
 * ToCharacterSelection and ToGameplay carry a test from the menu into a level. OpeningRun carries
 * it further, from the objective panel to the moving train, and three tests share it. Obj takes
 * the first object with a given name, so the checks depend on those names being unique.
 */
using System;
using System.Linq;
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;
using Xunit;

/// <summary>One short test a job of the game, run through the host as a player would.</summary>
public class JobTests : GameTest
{
	/// <summary>
	/// The SoundController's source is where the game's one-shots are recorded and its looping
	/// music is set, so several tests read playedOnce, clip and loop from it.
	/// </summary>
	static AudioSource GameAudio => Obj("SoundController").GetComponent<AudioSource>();

	[Fact]
	public void MainMenuOpens()
	{
		Start();
		Assert.Contains("Ad: banner 1 shown", Printed);
		Assert.True(Active("LoginRewardPanel"));
		Assert.True(Active("RemoveAdsButton"));
		Assert.Contains("Ad: rewarded 6 loaded", Printed);
		Assert.Contains("Cross-promotion: ad button shown", Printed);
		Assert.Contains("Design event: UI_Navigation:Main_Menu_Screen:Sceen_Opened", Printed);
	}

	[Fact]
	public void DailyLoginReward()
	{
		Start();
		Assert.Equal("X20", Text("RewardAmountText"));
		// The shown amount counts up over time: X20 at start, X40 after 0.05 s, and X500 once
		// GiveCash has run, which is the 500 that then lands in totalCash.
		Run("wait 0.05");
		Assert.Equal("X40", Text("RewardAmountText"));
		Assert.False(Active("RewardOkButton"));
		Run("wait 2", "LoginReward.GiveCash");
		Assert.Equal("X500", Text("RewardAmountText"));
		Assert.True(Active("RewardOkButton"));
		Assert.Equal(500, Pref("totalCash"));
		Assert.Equal(1, Pref("loginRewardGiven"));
		Assert.Contains("Notification \"Your Daily Reward is ready\" (Claim your reward) due " + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"), Printed);
		// The host starts again without the base class's engine reset, so loginRewardGiven stays 1
		// and the reward panel must stay shut on the second start.
		Host.Start();
		Assert.False(Active("LoginRewardPanel"));
	}

	[Fact]
	public void MainMenuButtons()
	{
		Start();
		Run("MyMainMenu.OnMoreApps", "MyMainMenu.onPrivacyPolicy");
		Assert.Contains("Open URL: https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID", Printed);
		Assert.Contains("Open URL: https://www.studio.example/privacy-policy", Printed);
		Run("MyMainMenu.OnExit");
		Assert.True(Active("ExitPanel"));
		// No closes the exit panel, and the store panel is opened by hand. Escape must then reopen
		// the exit panel with its offer and shut the store panel.
		Run("MyMainMenu.OnNo", "StorePanel.SetActive true", "key Escape");
		Assert.True(Active("ExitPanel") && Active("ExitOffer"));
		Assert.False(Active("StorePanel"));
		Run("MyMainMenu.OnYes");
		Assert.True(Engine.HasQuit);
		// Cleared so that the interstitial line checked next can only come from OnPlay and not
		// from the one shown at start.
		ClearPrinted();
		Run("MyMainMenu.OnPlay");
		Assert.Contains("Ad: interstitial 1 shown", Printed);
		Assert.Contains("Scene: LevelSelection", Printed);
	}

	[Fact]
	public void ExitOfferCoins()
	{
		Start();
		// Escape opens the exit offer. The first rewarded video pays 50 coins and closes both
		// panels. The second call finds no video, so the cash stays at 50.
		Run("key Escape", "MyMainMenu.ShowExtraCoinsRewarded");
		Assert.Contains("Ad: rewarded video 6 shown", Printed);
		Assert.Equal(50, Pref("totalCash"));
		Assert.False(Active("ExitOffer") || Active("ExitPanel"));
		Run("MyMainMenu.ShowExtraCoinsRewarded");
		Assert.True(Active("VideoNotAvailablePanel"));
		Assert.Equal(50, Pref("totalCash"));
	}

	[Fact]
	public void LevelSelection()
	{
		// With unlocklevel 1 the first two levels are open: Level2's lock image is off, and Level3
		// keeps its lock and a button that can't be pressed.
		Start(("unlocklevel", 1));
		Run("MyMainMenu.OnPlay");
		Assert.False(Obj("Level2Lock").GetComponent<Image>().enabled);
		Assert.True(Obj("Level3Lock").GetComponent<Image>().enabled);
		Assert.False(Obj("Level3Button").GetComponent<Button>().interactable);
		Assert.False(Active("PreviousArrow"));
		// Five presses from the first level stop at index 4, the fifth and last level, so the last
		// press shows the index can't pass the end and the next arrow hides.
		Run("LevelSelectionManager.ArrowNext", "LevelSelectionManager.ArrowNext", "LevelSelectionManager.ArrowNext", "LevelSelectionManager.ArrowNext", "LevelSelectionManager.ArrowNext");
		Assert.Equal(4, Pref("LevelToLoad"));
		Assert.False(Active("NextArrow"));
		Assert.True(Active("Level5Preview") && !Active("Level1Preview"));
		Run("LevelSelectionManager.ArrowPrev");
		Assert.Equal(3, Pref("LevelToLoad"));
		Assert.True(Active("NextArrow"));
		// Index 2 is level 3, still locked under unlocklevel 1, so Next opens the locked panel
		// instead of loading.
		Run("LevelSelectionManager.OnLevelClick 2", "LevelSelectionManager.Next");
		Assert.True(Active("Level3Selection") && !Active("Level1Selection"));
		Assert.True(Active("LevelLockedPanel"));
		Run("LevelSelectionManager.OnOK", "LevelSelectionManager.OnMoreApps");
		Assert.False(Active("LevelLockedPanel"));
		Assert.Contains("Open URL: market://search?q=pub:Example+Games", Printed);
		var bar = Obj("LoadingBar").GetComponent<Image>();
		// Level 2 is open, but Next doesn't switch scenes at once. The scene line only appears
		// after game time passes, and by then the loading bar stands at 0.9.
		Run("LevelSelectionManager.OnLevelClick 1", "LevelSelectionManager.Next");
		Assert.DoesNotContain("Scene: CharacterSelection", Printed);
		Run("wait 0.03");
		Assert.Equal(0.9f, bar.fillAmount);
		Assert.Contains("Scene: CharacterSelection", Printed);
		Run("UI.Back", "LevelSelectionManager.Back");
		// Back from the robot shop, then back from level selection. The last printed scene line
		// must be the main menu, and Trim removes a trailing carriage return.
		Assert.EndsWith("Scene: MainMenu", Printed.Split("\n").Last(l => l.StartsWith("Scene")).Trim());
	}

	[Fact]
	public void UnlockLevelByVideo()
	{
		Start();
		// The first rewarded unlock raises unlocklevel to 1 and opens Level2's button. The second
		// finds no rewarded ad and leaves the pref at 1.
		Run("MyMainMenu.OnPlay", "LevelSelectionManager.ShowUnlockLevelsRewarded");
		Assert.Equal(1, Pref("unlocklevel"));
		Assert.True(Obj("Level2Button").GetComponent<Button>().interactable);
		Run("LevelSelectionManager.ShowUnlockLevelsRewarded");
		Assert.True(Active("RewardedNotAvailablePanel"));
		Assert.Equal(1, Pref("unlocklevel"));
	}

	[Fact]
	public void PurchasesAreAnsweredUnpaid()
	{
		Start();
		// Four purchases are tried here and below: remove ads, unlock levels, unlock robots and
		// unlock all game. Store.pays is false from the base class, so each one is answered
		// through onFailed.
		Run("IAPPlugin.BuyProductID com.atdrtg.removeads", "MyMainMenu.OnPlay", "LevelSelectionManager.UnlockLevels com.atdrtg.unlocklevels");
		Assert.True(Obj("Level2Lock").GetComponent<Image>().enabled);
		Run("LevelSelectionManager.Next", "wait 0.1", "UI.UnlockRobots com.atdrtg.unlockrobots", "UI.Select", "wait 0.1", "LevelManager.UnlockAllGame com.atdrtg.unlockallgame");
		Assert.Equal(4, Printed.Split('\n').Count(l => l.EndsWith("failed: the store answered unpaid")));
		Assert.True(new[] { "removeAds", "unlocklevel", "CharPurchased", "unlockallgame", "Robot2Buy" }.All(key => Pref(key) == 0));
		Assert.True(Active("UnlockAllGameButton"));
	}

	[Fact]
	public void RobotShop()
	{
		// 1500 coins to start. Robot 1 is owned from the start, and robot 2 costs 1000, so buying
		// it leaves 1500 - 1000 = 500 on the cash text.
		Start(("totalCash", 1500));
		ToCharacterSelection();
		Assert.Equal(1, Pref("Robot1Buy"));
		Assert.True(Active("Robot1") && Active("SelectButton") && Active("FirstRobotUnlockPanel"));
		Run("UI.SelectionButton right");
		Assert.Equal("1000", Text("BuyText"));
		Assert.True(Active("BuyButton") && Active("Robot2") && !Active("Robot1"));
		Run("UI.Buy");
		Assert.Equal(1, Pref("Robot2Buy"));
		Assert.Equal("500", Text("TotalCashText"));
		// Robot 3 is unlocked by a rewarded video and not by coins, so Robot3Buy becomes 1 while
		// the cash stays at 500.
		Run("UI.SelectionButton right", "UI.ShowUnlockCharRewarded", "UI.firstCharUnlockOk");
		Assert.Equal(1, Pref("Robot3Buy"));
		Assert.False(Active("FirstRobotUnlockPanel") || Active("BuyButton"));
		Run("UI.SelectionButton left");
		Assert.Equal("Bought", Text("BuyText"));
		Run("UI.ShowRewarded");
		Assert.True(Active("RewardedNotAvailablePanel"));
		// Taken before Select, so the check reads this scene's loading screen even after the scene
		// starts to change.
		var loading = Obj("LoadingScreen");
		Run("UI.Select");
		Assert.True(loading.activeSelf);
		// Gameplay, then LevelManager.OnNext to level selection, Next to the shop, and UI.Back
		// returns to level selection, which must be the last scene printed.
		Run("wait 0.1", "LevelManager.OnNext", "LevelSelectionManager.Next", "wait 0.1", "UI.Back");
		Assert.Contains("Scene: Gameplay", Printed);
		Assert.EndsWith("LevelSelection", Printed.Split("\n").Last(l => l.StartsWith("Scene")).Trim());
	}

	[Theory]
	[InlineData(0, 8)]
	[InlineData(1, 10)]
	[InlineData(2, 14)]
	[InlineData(3, 18)]
	[InlineData(4, 20)]
	public void LevelStart(int level, int killTarget)
	{
		// unlocklevel 4 opens all five levels, so every row can be reached. Robot index 2 is
		// expected to paint the player robot blue.
		Start(("unlocklevel", 4));
		RobotSelection.SelectionIndex = 2;
		ToGameplay(level);
		for (int n = 1; n <= 5; n++)
			Assert.Equal(n == level + 1, Active("GameLevel" + n));
		Assert.Equal(killTarget, Find<LevelManager>().totalCount);
		Assert.True(Active("ObjectivePanel") && Active("WalkingRobot"));
		// The design event uses the 1-based level number, so level 2 of the theory reports
		// Gameplay 3.
		Assert.Contains("Design event: LevelProgression:Gameplay " + (level + 1) + ":LevelStarted", Printed);
		Assert.Equal(new Color(0, 0, 1), Obj("PlayerRobot").GetComponent<Renderer>().sharedMaterial.color);
	}

	/// <summary>From the objective panel to the moment the train runs.</summary>
	static void OpeningRun()
	{
		// After Okay the walking robot moves at time scale 1.5 and is expected between z -6 and -5
		// one second in.
		Run("LevelManager.HitOkay", "wait 1");
		Assert.False(Active("ObjectivePanel"));
		Assert.True(Active("PauseButton"));
		Assert.Equal(1.5f, Time.timeScale);
		Assert.InRange(Obj("WalkingRobot").transform.position.z, -6f, -5f);
		Run("wait 0.5");
		// Half a second later the walking robot is swapped for the animated one, which gets the
		// ToTrain trigger and the single transformation one-shot.
		Assert.True(Active("AnimatedRobot") && !Active("WalkingRobot"));
		Assert.Contains("ToTrain", Obj("AnimatedRobot").GetComponent<Animator>().triggers);
		Assert.Equal("RobotTransformation", GameAudio.playedOnce.Single().name);
		Run("wait 2.5");
		Assert.True(Obj("Fade").GetComponent<Image>().enabled);
		Run("wait 1");
		// After the fade, the train and its camera take over once the train is all set, and time
		// runs at scale 4.
		Assert.True(Active("Train") && Active("TrainCamera") && Find<TrainManager>().allset);
		Assert.Equal(4f, Time.timeScale);
	}

	[Fact]
	public void OpeningRunToTheTrain()
	{
		Start();
		ToGameplay();
		OpeningRun();
		// Each wagon starts at the node named like its target: the engine heads for Node3, the bogi for Node2.
		Assert.Equal(3, Obj("TrainEngine").GetComponent<TrainWayPointFollow>().currentNodeIndex);
		Run("wait 0.5");
		// Half a second of running is enough to carry the bogi past z 14, which shows the wagons
		// follow their nodes.
		Assert.True(Obj("TrainBogi").transform.position.z > 14);
		Assert.True(Obj("TrainAudio").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TrainDriveAndStop()
	{
		Start();
		ToGameplay();
		OpeningRun();
		var train = Find<TrainManager>();
		Run("wait 0.5");
		// The speed is checked only within a range, and every wagon's follower must carry the
		// manager's current speed exactly.
		Assert.InRange(train.speed, 0.1f, 10f);
		Assert.All(train.wagons, wagon => Assert.Equal(train.speed, wagon.GetComponent<TrainWayPointFollow>().speed));
		Run("wait 2");
		// The host's box triggers send OnTriggerEnter to both objects when the train first meets
		// the station. After that the train slows with speedFactor 0 and falls below 0.5 within a
		// second.
		Assert.Contains("trigger Enter with the train", Printed);
		Assert.True(train.deAccelerationNow);
		Assert.Equal(0, train.speedFactor);
		Run("wait 1");
		Assert.True(train.speed < 0.5f);
		Run("wait 8");
		var robot = Obj("PlayerRobot");
		Assert.True(robot.activeInHierarchy && !Active("Train"));
		// The player robot appears exactly at the handover point once the train is gone. Each
		// level 1 enemy then aims at that robot and shows on the minimap.
		Assert.Equal(Obj("RobotHandover").transform.position, robot.transform.position);
		Assert.True(Active("ThirdPersonControls"));
		Assert.All(new[] { "Level1Enemy1", "Level1Enemy2" }, name =>
		{
			Assert.Same(robot, Obj(name).GetComponent<AI>().playerObj);
			Assert.True(Obj(name).GetComponent<bl_MiniMapItem>().enabled);
		});
	}

	[Fact]
	public void WithoutAStationTheTrainStopsAtTheEndOfTheTrack()
	{
		Start();
		ToGameplay();
		// Without the station there is no trigger to stop the train, so it runs its path to
		// Node14, the last of the 15 nodes.
		Run("Station.SetActive false");
		OpeningRun();
		Run("wait 10");
		var engine = Obj("TrainEngine").transform.position;
		Assert.InRange((engine - Obj("Node14").transform.position).magnitude, 0f, 2f);
		Run("wait 1");
		// One more second leaves the engine exactly where it was, and no line with the error
		// prefix may have been printed while it stood at the end.
		Assert.Equal(engine, Obj("TrainEngine").transform.position);
		Assert.DoesNotContain("Error", Printed);
	}

	[Fact]
	public void WavesAndCompletion()
	{
		Start();
		ToGameplay();
		// Two checks and a second of time bring in the first paratrooper, helicopter and tank. The
		// tank is on tankPath about 140 units along z.
		Run("LevelManager.EnemyCheckAndBalance", "LevelManager.EnemyCheckAndBalance", "wait 1");
		Assert.True(Active("Paratrooper1") && Active("Helicopter1") && Active("Tank1"));
		Assert.Equal("tankPath", Obj("Tank1").GetComponent<splineMove>().pathContainer.name);
		Assert.InRange(Obj("Tank1").transform.position.z, 135f, 145f);
		Run("TankAI.MyApplyDamage");
		Assert.False(Active("Helicopter1"));
		// counttoComplete counts up. Two checks and the tank's damage make 3 toward level 1's
		// target of 8.
		Assert.Equal(3, Find<LevelManager>().counttoComplete);
		Run("LevelManager.EnemyCheckAndBalance", "LevelManager.EnemyCheckAndBalance", "LevelManager.EnemyCheckAndBalance", "LevelManager.EnemyCheckAndBalance");
		Assert.DoesNotContain("LevelComplete", Printed);
		// 3 + 4 = 7 calls leave one kill missing, so this fifth call of the batch reaches 8 and
		// completes the level.
		Run("LevelManager.EnemyCheckAndBalance");
		Assert.Contains("Design event: LevelProgression:Gameplay 1:LevelComplete", Printed);
	}

	[Fact]
	public void EnemyFireAndParatroopers()
	{
		Start(("unlocklevel", 1));
		ToGameplay(1);
		// Level 2 needs unlocklevel 1. A shot paratrooper is replaced by its ragdoll, which starts
		// with 50 hit points.
		Run("LevelManager.EnemyCheckAndBalance", "ParaTropperAI.MyApplyDamage");
		Assert.True(Active("Paratrooper1Ragdoll") && !Active("Paratrooper1"));
		Assert.Equal(50, Obj("Paratrooper1Ragdoll").GetComponent<CharacterDamage>().hitPoints);
		Run("wait 6");
		Assert.True(Active("Paratrooper2Ragdoll") && !Active("Paratrooper2Dummy"));
		// Time is long enough for the tank to come in and fire. The shot count is a range, 2 to
		// 10, since it depends on timing.
		Run("LevelManager.HitOkay", "wait 20", "LevelManager.EnemyCheckAndBalance", "LevelManager.EnemyCheckAndBalance", "LevelManager.EnemyCheckAndBalance", "wait 10");
		int shots = Printed.Split('\n').Count(l => l.StartsWith("Damage 10 to PlayerRobot from Tank1"));
		Assert.InRange(shots, 2, 10);
		Assert.Contains(Engine.Objects, o => o.name == "MuzzleFlash(Clone)");
		Assert.True(Obj("Tank1FireAudio").GetComponent<AudioSource>().isPlaying);
		Run("LevelManager.died");
		// Cleared after death, so any damage line in the next ten seconds would be a shot at a
		// dead player. Respawning must bring the shots back.
		ClearPrinted();
		Run("wait 10");
		Assert.DoesNotContain("Damage", Printed);
		Run("LevelManager.playerrespwan", "wait 10");
		Assert.Contains("Damage 10 to PlayerRobot from Tank1", Printed);
	}

	[Fact]
	public void LevelComplete()
	{
		Start();
		ToGameplay();
		// Eight kills match level 1's target of 8, so the next level is unlocked at once. The
		// complete panel waits about two seconds.
		for (int i = 0; i < 8; i++)
			Run("LevelManager.EnemyCheckAndBalance");
		Assert.Equal(1, Pref("unlocklevel"));
		Assert.False(Active("LevelCompletePanel"));
		Run("wait 2.1");
		Assert.True(Active("LevelCompletePanel") && !Active("RateUsPanel"));
		Assert.Equal("1000", Text("TotalCashText"));
		Assert.True(GameAudio.isPlaying && GameAudio.loop);
		Assert.Equal("LevelComplete", GameAudio.clip.name);
	}

	[Fact]
	public void FailPaths()
	{
		Start();
		ToGameplay();
		Run("LevelManager.StartTestTime");
		Assert.Equal(" 02:00", Text("TimeText"));
		Run("wait 1.1");
		Assert.Equal(" 01:59", Text("TimeText"));
		// The clock starts at 2:00, so about 120 one-second waits bring it to 00:00. The cap of
		// 130 ends the loop if it never gets there.
		for (int i = 0; i < 130 && Text("TimeText") != " 00:00"; i++)
			Run("wait 1");
		Assert.DoesNotContain("LevelFailed", Printed);
		// The fail event comes about a second after the clock reads zero, and the fail panel about
		// two seconds after that.
		Run("wait 1.1");
		Assert.Contains("Design event: LevelProgression:Gameplay 1:LevelFailed", Printed);
		Assert.False(Active("LevelFailPanel"));
		Run("wait 2");
		Assert.True(Active("LevelFailPanel"));
		Assert.Equal("LevelFail", GameAudio.playedOnce.Last().name);
		Run("LevelManager.checkforFailOrReward");
		Assert.True(Active("RewardPanel"));
		Assert.Equal(0, Time.timeScale);
		Run("LevelManager.OnNothanks");
		Assert.False(Active("RewardPanel"));
		// No thanks plays the fail sound a second time, so LevelFail appears twice among the
		// one-shots.
		Assert.Equal(2, GameAudio.playedOnce.Count(clip => clip.name == "LevelFail"));
	}

	[Fact]
	public void PauseAndResume()
	{
		Start();
		ToGameplay();
		Run("LevelManager.onPause");
		Assert.Contains("Ad: interstitial 3 shown", Printed);
		Assert.True(Active("PausePanel"));
		Assert.Equal(0, Time.timeScale);
		// Pausing mutes every audio source except ButtonSound, so the pause menu's buttons still
		// click while time stands at 0.
		Assert.True(UnityEngine.Object.FindObjectsOfType<AudioSource>().All(a => a.mute == (a.name != "ButtonSound")));
		Run("LevelManager.OnResume");
		Assert.False(Active("PausePanel"));
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<AudioSource>(), a => a.mute);
		Run("UiManager.BackToFailPanel");
		Assert.True(Active("LevelFailPanel"));
	}

	[Theory]
	[InlineData("LevelManager.onRestart", "Gameplay")]
	[InlineData("LevelManager.OnMainMenu", "MainMenu")]
	[InlineData("LevelManager.OnNext", "LevelSelection")]
	[InlineData("UiManager.GoToCharSelection", "CharacterSelection")]
	public void Navigation(string command, string scene)
	{
		Start();
		ToGameplay();
		ClearPrinted();
		// Taken before the command, so the check reads this scene's loading panel after the scene
		// change begins.
		var loading = Obj("LoadingPanel");
		// From the fail panel that No thanks leaves with time stopped, each scene starts at normal speed.
		Run("LevelManager.OnNothanks", command);
		Assert.True(loading.activeSelf);
		Run("wait 0.1");
		Assert.Contains("Scene: " + scene, Printed);
		// The fail panel from No thanks stops time, so this shows each navigation restores a time
		// scale of 1.
		Assert.Equal(1, Time.timeScale);
		if (scene == "CharacterSelection")
		{
			Assert.True(Active("EarnCoinsPanel"));
			Run("UI.ShowEarnCoinsRewarded");
			// The earn-coins panel only shows after GoToCharSelection. GameTest clears its static
			// flag before each test, and the video pays 200 onto a start of 0.
			Assert.Equal(200, Pref("totalCash"));
		}
	}

	[Fact]
	public void InLevelMessagesAndCamera()
	{
		Start();
		ToGameplay();
		// At 1.9 s both the alert and the warning show. By 2.1 s only the warning has gone, and by
		// 3.1 s the alert has too.
		Run("LevelManager.Alert", "LevelManager.warning", "wait 1.9");
		Assert.True(Active("AlertPanel") && Active("WarningText"));
		Run("wait 0.2");
		Assert.True(Active("AlertPanel") && !Active("WarningText"));
		Run("wait 1");
		Assert.False(Active("AlertPanel"));
		Run("UiManager.ObjectiveManager 3");
		// Objectives 3 and 5 are expected to show the same text.
		Assert.Equal("Your Mission is to use the chopper to unload the tank", Text("ObjectiveText"));
		Run("UiManager.ObjectiveManager 5");
		Assert.Equal("Your Mission is to use the chopper to unload the tank", Text("ObjectiveText"));
		Run("UiManager.StartFade", "wait 0.2");
		var fade = Obj("Fade").GetComponent<Image>();
		// Two tenths of a second into the fade the image is on and more than 0.3 opaque. A second
		// later it is off again.
		Assert.True(fade.enabled && fade.color.a > 0.3f);
		Run("wait 1");
		Assert.False(fade.enabled);
		Run("LevelManager.VehicleCameraControl 0", "LevelManager.playBlastShot");
		var camera = Find<VehicleCameraController>();
		Assert.Equal(VehicleCameraController.Mode.SmoothFollow, camera.mode);
		Assert.Equal((8.34f, 3.8f, 0.07f), (camera.smoothFollowSettings.distance, camera.smoothFollowSettings.height, camera.smoothFollowSettings.viewHeightRatio));
		Assert.Equal("Blast", GameAudio.playedOnce.Single().name);
	}

	[Fact]
	public void Sounds()
	{
		Start();
		ToGameplay();
		Run("SoundController.StopSound");
		Assert.True(Obj("BackgroundMusic").GetComponent<AudioSource>().mute && !Obj("ButtonSound").GetComponent<AudioSource>().mute);
		Run("SoundController.ResumeVehicleSounds");
		Assert.False(Obj("BackgroundMusic").GetComponent<AudioSource>().mute);
		Run("SoundController.stopVehicleSounds");
		Assert.True(Obj("ButtonSound").GetComponent<AudioSource>().mute);
		Run("SoundController.ResumeSound");
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<AudioSource>(), a => a.mute);
		Run("SoundController.LevelFailSound", "SoundController.Milestone", "SoundController.onBlast", "SoundController.TrainHornSound", "SoundController.RobotTransformationSound", "SoundController.LevelCompleteSound");
		// LevelCompleteSound is not a one-shot: it becomes the looping clip, so only five names
		// are recorded.
		Assert.Equal(new[] { "LevelFail", "Milestone", "Blast", "TrainHorn", "RobotTransformation" }, GameAudio.playedOnce.Select(c => c.name));
		Assert.True(GameAudio.isPlaying && GameAudio.loop && GameAudio.clip.name == "LevelComplete");
	}

	[Fact]
	public void SceneEffects()
	{
		Start();
		ToGameplay();
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
		var river = Obj("RiverSurface").GetComponent<Renderer>().sharedMaterial;
		var before = river.GetTextureOffset("_MainTex");
		Run("axis Horizontal 1", "wait 1");
		// A Horizontal axis of 1 held for one second moves Dummy about 2 along x.
		Assert.InRange(Obj("Dummy").transform.position.x, 1.9f, 2.1f);
		var after = river.GetTextureOffset("_MainTex");
		// In one second the river's main texture offset moves by about 0.1 in x and 0.05 in y.
		Assert.InRange(after.x - before.x, 0.099f, 0.101f);
		Assert.InRange(after.y - before.y, 0.049f, 0.051f);
		var camera = Obj("RobotAnimCamera").transform;
		// The robot camera's forward must point at the animated robot within 0.01.
		Assert.InRange(Vector3.Distance(camera.forward, (Obj("AnimatedRobot").transform.position - camera.position).normalized), 0, 0.01f);
		Assert.Equal(15, Find<PathWay>().nodes.Length);
		Assert.Equal("Node14", Find<PathWay>().nodes[14].name);
		var wave = Obj("Water").GetComponent<Renderer>().sharedMaterial.GetVector("_WaveOffset");
		// Time.time doesn't change without a Run, so exact equality holds. For time 10, t = 0.25
		// and the offsets are (0.25, 0.5, 0.75), since Repeat(-0.25, 1) = 0.75.
		float t = Time.time / 20 * 0.5f;
		Assert.Equal((Mathf.Repeat(t, 1), Mathf.Repeat(2 * t, 1), Mathf.Repeat(-t, 1)), (wave.x, wave.y, wave.z));
		Run("Water.SetActive false");
		// Disabling Water switches the displacement keyword to OFF. Toggling Ocean off and on
		// switches it back to ON.
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF") && !Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
		Run("Ocean.SetActive false", "Ocean.SetActive true");
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
		var mesh = new Mesh { vertices = new[] { Vector3.zero }, normals = new[] { Vector3.up } };
		var container = new MeshContainer(mesh);
		// The mesh's getters return copies, so editing the container's array leaves the mesh
		// untouched until Update writes the array back.
		container.vertices[0] = Vector3.one;
		Assert.Equal(Vector3.zero, mesh.vertices[0]);
		container.Update();
		Assert.Equal(Vector3.one, mesh.vertices[0]);
	}
}

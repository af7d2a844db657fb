/*
 * Runs one gameplay level. It reads the stored level index, turns on that level's root object and
 * sets how many kills finish it. It then plays a scripted handover from a walking robot to a train
 * ride and back to a playable robot. Each reported kill raises a shared counter, which both ends
 * the level and releases the next wave of paratroopers, helicopters and tanks onto preset spline
 * paths. The win and fail paths stop the timer, play sounds, write progression and cash to
 * PlayerPrefs, and pass the screen to UiManager. Time.timeScale is shared state that many of these
 * methods set.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using EVP;
using SWS;

/// <summary>
/// Per-level data sits in fixed arrays and numbered fields. The index in currentlevel picks among
/// them in every switch below, so each of levels 0 to 4 needs its enemy array and its path fields
/// filled in.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public UiManager uimanager;

    public VehicleCameraController vehicelCam;
    SoundController soundcontroller;
    FadeInOut fade;
    public GameObject[] gameLevels;
    /// <summary>
    /// Zero-based level index. Values 0 to 4 get a full setup. Values 5 to 9 only reuse the last
    /// level's root object in levelmanaging.
    /// </summary>
    public int currentlevel;
    public Text timeText;
    /// <summary>
    /// Set true only when the Timing countdown runs past zero, just before levelFail is called.
    /// </summary>
    public bool timefail;
    public bool hitfail;
    public Text alertText;
    /// <summary>
    /// Seconds left on the level clock. Timing shows this value and then decrements it once per
    /// scaled second.
    /// </summary>
    public int timeAmount;
    /// <summary>
    /// Minutes and seconds split out of timeAmount for display. For example, 125 gives 2 and 5.
    /// </summary>
    int mint, sec;
    public GameObject trainCamera;
    Animator animRobotAnimator;
    Animator simpleBumbleBeeAnimator;
    public GameObject simpleBumbleBee;
    public GameObject robotAnimCamera;
    public GameObject animatedRobot;
    public GameObject robotPositionAfterTrainStop;
    [Header("Train")]
    public GameObject trainEngine;
    public GameObject bumbleBeeRobot;
    public GameObject bumbleBeeRobotCamera;
    public GameObject trainBogi;

    /// <summary>
    /// Kill counter raised by EnemyCheckAndBalance. It is checked against totalCount for completion
    /// and also selects which wave to release.
    /// </summary>
    public int counttoComplete;
    /// <summary>
    /// Kills needed to finish the level. levelmanaging sets it per level: 8, 10, 14, 18 or 20 for
    /// indexes 0 to 4.
    /// </summary>
    public int totalCount;
    /// <summary>
    /// The same helicopter, tank and paratrooper objects are reused by every level and addressed by
    /// index. Level index 4 reaches paratropers[6], so that array needs at least seven entries
    /// there.
    /// </summary>
    public GameObject[] helicopters;
    public GameObject[] tanks;
    public GameObject[] paratropers;

    public Text totalCashText;
    /// <summary>
    /// Hidden by Update once every purchase and unlock flag it checks is set.
    /// </summary>
    public GameObject[] unlockAllGameBtn;
    /// <summary>
    /// Hidden by Update once the four robot flags are set and unlocklevel equals 4.
    /// </summary>
    public GameObject[] panelsFalse;

    [Header("Level 1 Enemies")]
    public GameObject[] level1Enemies;
    [Header("Level 2 Enemies")]
    public GameObject[] level2Enemies;
    [Header("Level 3 Enemies")]
    public GameObject[] level3Enemies;
    [Header("Level 4 Enemies")]
    public GameObject[] level4Enemies;
    [Header("Level 5 Enemies")]
    public GameObject[] level5Enemies;


    [Header("Level 1 Paths")]
    public PathManager paratroperPath;
    public PathManager heliPath1;
    public PathManager heliPath2;
    public PathManager tankPath;

    [Header("Level 2 Paths")]
    public PathManager level2paratroperPath1;
    public PathManager level2paratroperPath2;
    public PathManager level2paratroperPath3;
    public PathManager level2heliPath1;
    public PathManager level2heliPath2;
    public PathManager level2tankPath1;
    public PathManager level2tankPath2;

    [Header("Level 3 Paths")]
    public PathManager level3paratroperPath1;
    public PathManager level3paratroperPath2;
    public PathManager level3paratroperPath3;
    public PathManager level3paratroperPath4;
    public PathManager level3paratroperPath5;
    public PathManager level3heliPath1;
    public PathManager level3heliPath2;
    public PathManager level3heliPath3;
    public PathManager level3tankPath1;
    public PathManager level3tankPath2;

    [Header("Level 4 Paths")]
    public PathManager level4paratroperPath1;
    public PathManager level4paratroperPath2;
    public PathManager level4paratroperPath3;
    public PathManager level4paratroperPath4;
    public PathManager level4paratroperPath5;
    public PathManager level4paratroperPath6;
    public PathManager level4heliPath1;
    public PathManager level4heliPath2;
    public PathManager level4heliPath3;
    public PathManager level4tankPath1;
    public PathManager level4tankPath2;
    public PathManager level4tankPath3;
    [Header("Level 5 Paths")]
    public PathManager level5paratroperPath1;
    public PathManager level5paratroperPath2;
    public PathManager level5paratroperPath3;
    public PathManager level5paratroperPath4;
    public PathManager level5paratroperPath5;
    public PathManager level5paratroperPath6;
    public PathManager level5paratroperPath7;
    public PathManager level5heliPath1;
    public PathManager level5heliPath2;
    public PathManager level5heliPath3;
    public PathManager level5tankPath1;
    public PathManager level5tankPath2;
    public PathManager level5tankPath3;
    public bool CorrectDeAttach;
    public bool dontDeAttach;
    /// <summary>
    /// Filled by died and playerrespwan from a fresh scene search on each call.
    /// </summary>
    AI[] ai;
    TankAI[] tankai;
    /// <summary>
    /// Running count of completed levels, kept in PlayerPrefs under "RateUS". It decides when the
    /// rate panel is offered.
    /// </summary>
    int checkforRateUS;
    /// <summary>
    /// Set true when forlevelcomplete opens the rate-us panel.
    /// </summary>
    public bool ratepanel;

    /// <summary>
    /// Set by onPause and cleared by OnResume. Time.timeScale is not changed here.
    /// </summary>
    public bool ispausednow;
    int check;
    private void Awake()
    {
        // Time.timeScale is static and survives scene loads, so a 0 left by fail2 or
        // forFailOrReward, or a 4 left by ShiftToTrain, would otherwise carry into this scene.
        Time.timeScale = 1;
    }
    private void Start()
    {
        // These lookups and the two animator fetches below must finish before RobotToTrain,
        // ShiftToTrain or ShiftToRobot run, because those use the cached references without null
        // checks.
        uimanager = FindObjectOfType(typeof(UiManager)) as UiManager;
        soundcontroller = FindObjectOfType(typeof(SoundController)) as SoundController;

        fade = FindObjectOfType(typeof(FadeInOut)) as FadeInOut;
        simpleBumbleBeeAnimator = simpleBumbleBee.GetComponent<Animator>();
        animRobotAnimator = animatedRobot.GetComponent<Animator>();
        // GetInt returns 0 when the key is missing, so a first launch loads level index 0.
        currentlevel = PlayerPrefs.GetInt("LevelToLoad");
        levelmanaging(currentlevel);
        // The event name uses a one-based number, so level index 2 is reported as "Gameplay 3".
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelProgression:Gameplay " + (currentlevel + 1) + ":LevelStarted");
    }


    /// <summary>
    /// Polls PlayerPrefs every frame, so purchases made during play hide the buttons without a
    /// scene reload.
    /// </summary>
    private void Update()
    {
        // Checks for exactly 4, the highest value levelComplete can write to unlocklevel.
        if (PlayerPrefs.GetInt("Robot1Buy") == 1 && (PlayerPrefs.GetInt("Robot2Buy") == 1) && (PlayerPrefs.GetInt("Robot3Buy") == 1) && (PlayerPrefs.GetInt("Robot4Buy") == 1) && (PlayerPrefs.GetInt("unlocklevel") == 4))
        {
            for (int i = 0; i < panelsFalse.Length; i++)
            {
                panelsFalse[i].SetActive(false);
            }
        }
        // A stricter set of flags than the check above: ad removal, the unlock-all purchase and
        // the character purchase must also be 1.
        if (PlayerPrefs.GetInt("removeAds") == 1 && PlayerPrefs.GetInt("Robot1Buy") == 1 && PlayerPrefs.GetInt("Robot2Buy") == 1 && PlayerPrefs.GetInt("Robot3Buy") == 1 && PlayerPrefs.GetInt("Robot4Buy") == 1 && PlayerPrefs.GetInt("unlocklevel") == 4 && PlayerPrefs.GetInt("unlockallgame") == 1 && PlayerPrefs.GetInt("CharPurchased") == 1)
        {
            for (int i = 0; i < unlockAllGameBtn.Length; i++)
            {
                unlockAllGameBtn[i].SetActive(false);

            }

        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time. After HitOkay sets the scale to 1.5, the first 4-second
    /// wait lasts about 2.7 real seconds, which gives the "ToTrain" animation time to play before
    /// the fade.
    /// </summary>
    IEnumerator ShiftToTrain()
    {
        yield return new WaitForSeconds(4);
        // The fade is started, and the 0.5-second wait that follows lets it cover the screen
        // before cameras and objects are swapped.
        fade.start();
        yield return new WaitForSeconds(0.5f);
        robotAnimCamera.SetActive(false);

        animatedRobot.SetActive(false);
        // The train is shown through the engine's parent, so trainEngine must sit under the
        // train's root object.
        trainEngine.transform.parent.gameObject.SetActive(true);
        trainCamera.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        // GetComponentInParent also checks the engine itself, then its ancestors. Setting allset
        // is delayed until the train has been active for half a scaled second.
        trainEngine.transform.GetComponentInParent<TrainManager>().allset = true;
        yield return null;
        StopCoroutine("ShiftToTrain");

        // The train ride runs at four times normal speed. ShiftToRobot sets the scale back to 1 as
        // its first step.
        Time.timeScale = 4;
        Debug.Log("Shifting to train");
    }

    /// <summary>
    /// Reverses the train handover in four stages: fade, place the animated robot at the stop point
    /// and play its transform, fade again, then hand control to the playable robot and arm this
    /// level's enemies.
    /// </summary>
    IEnumerator ShiftToRobot()
    {
        // Restored first so that every later wait in this coroutine runs at normal speed rather
        // than the train's 4x.
        Time.timeScale = 1;
        fade.start();
        yield return new WaitForSeconds(0.5f);

        trainEngine.transform.parent.gameObject.SetActive(false);
        trainCamera.SetActive(false);
        robotAnimCamera.SetActive(true);

        // Places the animated robot at the train's stop marker, so the transform plays where the
        // train ended.
        animatedRobot.transform.SetPositionAndRotation(robotPositionAfterTrainStop.transform.position, robotPositionAfterTrainStop.transform.rotation);
        animatedRobot.SetActive(true);


        yield return new WaitForSeconds(0.2f);
        // The camera animation starts 0.2 seconds before the robot's "ToRobot" trigger, and the
        // transform sound plays with that trigger.
        robotAnimCamera.GetComponent<Animator>().SetTrigger("State2");
        yield return new WaitForSeconds(0.5f);
        animRobotAnimator.SetTrigger("ToRobot");
        soundcontroller.RobotTransformationSound();
        yield return new WaitForSeconds(5);
        fade.start();
        yield return new WaitForSeconds(0.5f);
        robotAnimCamera.SetActive(false);

        animatedRobot.SetActive(false);

        // Reads the pose after the animated robot is deactivated, which works because an inactive
        // object keeps its transform. The playable robot then appears exactly where the animation
        // ended.
        bumbleBeeRobot.transform.SetPositionAndRotation(animatedRobot.transform.position, animatedRobot.transform.rotation);
        Debug.Log("animatedRobot" + animatedRobot.transform.position);
        bumbleBeeRobot.SetActive(true);
        // Stops the bogie from following its waypoints once the player is no longer on the train.
        trainBogi.gameObject.GetComponent<TrainWayPointFollow>().enabled = false;
        bumbleBeeRobotCamera.SetActive(true);

        // The third-person UI is shown before the enemies are armed.
        uimanager.ChangeUiState(UiManager.UiStates.thirdPerson);
        // Only indexes 0 to 4 have enemy arrays. For any other level no enemy is given the player
        // as its target here.
        switch (currentlevel)
        {

            case 0:
                for (int i = 0; i < level1Enemies.Length; i++)
                {
                    // Every entry must carry both AI and bl_MiniMapItem, or GetComponent returns
                    // null and the loop throws partway through.
                    level1Enemies[i].GetComponent<AI>().playerObj = bumbleBeeRobot;
                    level1Enemies[i].GetComponent<AI>().targetToDamage = bumbleBeeRobot;
                    // Switching each enemy off and on runs its OnDisable and OnEnable, so its
                    // scripts restart with the newly assigned target.
                    level1Enemies[i].SetActive(false);
                    level1Enemies[i].SetActive(true);
                    level1Enemies[i].GetComponent<bl_MiniMapItem>().enabled = true;
                }
                break;
            case 1:
                for (int i = 0; i < level2Enemies.Length; i++)
                {
                    level2Enemies[i].GetComponent<AI>().playerObj = bumbleBeeRobot;
                    level2Enemies[i].GetComponent<AI>().targetToDamage = bumbleBeeRobot;
                    level2Enemies[i].SetActive(false);
                    level2Enemies[i].SetActive(true);
                    level2Enemies[i].GetComponent<bl_MiniMapItem>().enabled = true;
                }
                break;
            case 2:
                for (int i = 0; i < level3Enemies.Length; i++)
                {
                    level3Enemies[i].GetComponent<AI>().playerObj = bumbleBeeRobot;
                    level3Enemies[i].GetComponent<AI>().targetToDamage = bumbleBeeRobot;
                    level3Enemies[i].SetActive(false);
                    level3Enemies[i].SetActive(true);
                    level3Enemies[i].GetComponent<bl_MiniMapItem>().enabled = true;
                }
                break;
            case 3:
                for (int i = 0; i < level4Enemies.Length; i++)
                {
                    level4Enemies[i].GetComponent<AI>().playerObj = bumbleBeeRobot;
                    level4Enemies[i].GetComponent<AI>().targetToDamage = bumbleBeeRobot;
                    level4Enemies[i].SetActive(false);
                    level4Enemies[i].SetActive(true);
                    level4Enemies[i].GetComponent<bl_MiniMapItem>().enabled = true;
                }
                break;
            case 4:
                for (int i = 0; i < level5Enemies.Length; i++)
                {
                    level5Enemies[i].GetComponent<AI>().playerObj = bumbleBeeRobot;
                    level5Enemies[i].GetComponent<AI>().targetToDamage = bumbleBeeRobot;
                    level5Enemies[i].SetActive(false);
                    level5Enemies[i].SetActive(true);
                    level5Enemies[i].GetComponent<bl_MiniMapItem>().enabled = true;
                }
                break;

        }
        StopCoroutine("ShiftToRobot");

    }
    public void TrainToRobot()
    {
       // Started by name so that the StopCoroutine("ShiftToRobot") call inside it refers to the
       // same routine.
       StartCoroutine("ShiftToRobot");
    }

    /// <summary>
    /// Swaps the walking robot for the animated one at the same pose. Its blend value is set to 0
    /// first, then the transform to train starts and the delayed train handover is scheduled.
    /// </summary>
    public void RobotToTrain()
    {
        simpleBumbleBeeAnimator.SetFloat("Value", 0);
        animatedRobot.transform.SetPositionAndRotation(simpleBumbleBee.transform.position, simpleBumbleBee.transform.rotation);
        animatedRobot.SetActive(true);
        simpleBumbleBee.SetActive(false);
        animRobotAnimator.SetTrigger("ToTrain");
        soundcontroller.RobotTransformationSound();
        StartCoroutine("ShiftToTrain");



    }
    /// <summary>
    /// Activates the chosen level's root object. For indexes 0 to 4 it also turns on the intro
    /// camera and walking robot and sets totalCount. Indexes 5 to 9 only reuse gameLevels[4] and
    /// keep totalCount at its Inspector value. Any other index activates nothing.
    /// </summary>
    public void levelmanaging(int levelNo)
    {
        switch (levelNo)
        {
            case 0:
                robotAnimCamera.SetActive(true);
                simpleBumbleBee.SetActive(true);
                // Level index 0 completes on the 8th call to EnemyCheckAndBalance.
                totalCount = 8;
                gameLevels[0].SetActive(true);
                break;
            case 1:
                robotAnimCamera.SetActive(true);
                simpleBumbleBee.SetActive(true);
                totalCount = 10;
                gameLevels[1].SetActive(true);
                break;
            case 2:
                robotAnimCamera.SetActive(true);
                simpleBumbleBee.SetActive(true);
                totalCount = 14;
                gameLevels[2].SetActive(true);
                break;
            case 3:
                robotAnimCamera.SetActive(true);
                simpleBumbleBee.SetActive(true);
                totalCount = 18;
                gameLevels[3].SetActive(true);
                break;
            case 4:
                robotAnimCamera.SetActive(true);
               
                simpleBumbleBee.SetActive(true);

                totalCount = 20;
                gameLevels[4].SetActive(true);
                break;
            case 5:
                gameLevels[4].SetActive(true);
                break;
            case 6:
                gameLevels[4].SetActive(true);
                break;
            case 7:
                gameLevels[4].SetActive(true);
                break;
            case 8:
                gameLevels[4].SetActive(true);
                break;
            case 9:
                gameLevels[4].SetActive(true);
                break;
        }

    }
    public void ShiftControlToHeliCopter()
    {
        StartCoroutine("ForShiftControlToHeliCopter");
    }
    /// <summary>
    /// Only 0 is handled. Any other value leaves the camera settings as they are.
    /// </summary>
    public void VehicleCameraControl(int no)
    {
        if (no == 0)
        {
            vehicelCam.mode = VehicleCameraController.Mode.SmoothFollow;
            // Distance and height are in world units behind and above the followed vehicle.
            vehicelCam.smoothFollowSettings.distance = 8.34f;
            vehicelCam.smoothFollowSettings.height = 3.8f;
            vehicelCam.smoothFollowSettings.viewHeightRatio = 0.07f;
        }

    }
    public void ShiftToNextObjective()
    {
        StartCoroutine("ForShiftToNextObjective");

    }
    public void playBlastShot()
    {
        soundcontroller.onBlast();
    }
    /// <summary>
    /// Clears the target of every AI found in the scene and flags every TankAI that the player is
    /// dead. FindObjectsOfType returns only active objects, so enemies that are inactive at this
    /// moment keep their old target.
    /// </summary>
    public void died()
    {
        ai = FindObjectsOfType(typeof(AI)) as AI[];
        for (int i = 0; i < ai.Length; i++)
        {
            ai[i].playerObj = null;
            ai[i].targetToDamage = null;
        }
        tankai = FindObjectsOfType(typeof(TankAI)) as TankAI[];
        for (int i = 0; i < tankai.Length; i++)
        {
            tankai[i].playerisdead = true;
        }
    }
    /// <summary>
    /// Undoes died by pointing every active AI back at bumbleBeeRobot and clearing the tank flag.
    /// Enemies activated later keep whatever target they already had.
    /// </summary>
    public void playerrespwan()
    {
        ai = FindObjectsOfType(typeof(AI)) as AI[];
        for (int i = 0; i < ai.Length; i++)
        {
            ai[i].playerObj = bumbleBeeRobot;
            ai[i].targetToDamage = bumbleBeeRobot;
        }
        tankai = FindObjectsOfType(typeof(TankAI)) as TankAI[];
        for (int i = 0; i < tankai.Length; i++)
        {
            tankai[i].playerisdead = false;
        }
    }
    /// <summary>
    /// Offers the rewarded-video panel only when an ad is ready. Otherwise it goes straight to the
    /// normal delayed failure.
    /// </summary>
    public void checkforFailOrReward()
    {
        if (RewardedVideoManger.instance.IsLoaded())
        {
            RewardedVideoManger.instance.ShowPanel();
        }
        else
        {
            levelFail();
        }
    }
    public void forFailOrReward()
    {
        // Freezes the game while the reward choice is on screen. OnNothanks restores the scale
        // before failing.
        Time.timeScale = 0;
        uimanager.ChangeUiState(UiManager.UiStates.reward);
    }

    /// <summary>
    /// Restores time before calling levelFail2, which freezes it again once the fail panel shows.
    /// </summary>
    public void OnNothanks()
    {
        Time.timeScale = 1;
        uimanager.ChangeUiState(UiManager.UiStates.nothing);
        levelFail2();
    }

    /// <summary>
    /// Unlike levelFail, this path sends no analytics event, and fail2 shows the panel without a
    /// scaled wait. A WaitForSeconds would not finish while timeScale is 0.
    /// </summary>
    public void levelFail2()
    {
        StopCoroutine("Timing");
        StartCoroutine("fail2");
        StopCoroutine("ArrowPointing");
    }
    IEnumerator fail2()
    {
        // Time is frozen in the same frame the fail panel opens, so nothing moves behind it.
        Time.timeScale = 0;
        uimanager.FailPannel();
        soundcontroller.StopSound();
        Debug.Log("this fail");
        soundcontroller.LevelFailSound();
        StopCoroutine("fail");
        yield return null;
    }
    /// <summary>
    /// Starts the delayed completion screen first, then writes progression at once, so progress is
    /// saved even if the scene is left during the 2-second delay.
    /// </summary>
    public void levelComplete()
    {
        StartCoroutine("forlevelcomplete");

        // Only raises the unlock, capped at 4. For example, finishing index 2 with unlocklevel 1
        // stores 3, while replaying index 0 with unlocklevel 3 changes nothing.
        if (currentlevel < 4 && currentlevel >= PlayerPrefs.GetInt("unlocklevel", 0))
        {
            PlayerPrefs.SetInt("unlocklevel", currentlevel + 1);
        }

        // Finishing level index n grants robot n+1 for n from 1 to 4. Finishing index 0 grants no
        // robot here.
        if (currentlevel == 1)
        {
            PlayerPrefs.SetInt("Robot2Buy", 1);
        }

        if (currentlevel == 2)
        {
            PlayerPrefs.SetInt("Robot3Buy", 1);
        }

        if (currentlevel == 3)
        {
            PlayerPrefs.SetInt("Robot4Buy", 1);
        }
        if (currentlevel == 4)
        {
            PlayerPrefs.SetInt("Robot5Buy", 1);
        }
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelProgression:Gameplay " + (currentlevel + 1) + ":LevelComplete");
    }
    IEnumerator forlevelcomplete()
    {
        // A 2-second scaled delay before the sound and panels appear.
        yield return new WaitForSeconds(2);
        soundcontroller.StopSound();


        soundcontroller.LevelCompleteSound();
        uimanager.ChangeUiState(UiManager.UiStates.nothing);
        Debug.Log("level is completed in the end");
        // The count is saved immediately, so it persists even if the player quits on the
        // completion screen.
        checkforRateUS = PlayerPrefs.GetInt("RateUS", 0);
        checkforRateUS = checkforRateUS + 1;
        PlayerPrefs.SetInt("RateUS", checkforRateUS);
        PlayerPrefs.Save();
        // Offers rating on every second completion (2nd, 4th, 6th and so on) until OnRateUs stores
        // Rated as 1.
        if (checkforRateUS % 2 == 0)
        {

            if (PlayerPrefs.GetInt("Rated", 0).Equals(0))
            {
                ratepanel = true;
                uimanager.rateUsPanel.SetActive(true);
            }

        }


        // Adds 1000 to the stored cash on each completion, starting from 0 when the key is
        // missing, and shows the new total.
        PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + 1000);
        totalCashText.text = "" + PlayerPrefs.GetInt("totalCash");
        uimanager.CompletePannel();
        StopCoroutine("forlevelcomplete");


    }
    /// <summary>
    /// Stops the countdown so it cannot fire a second failure, shows the fail panel after 2 scaled
    /// seconds, and records the failure event.
    /// </summary>
    public void levelFail()
    {
        StopCoroutine("Timing");
        StartCoroutine("fail");
        StopCoroutine("ArrowPointing");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("LevelProgression:Gameplay " + (currentlevel + 1) + ":LevelFailed");
    }
    IEnumerator fail()
    {
        yield return new WaitForSeconds(2f);
        uimanager.FailPannel();
        soundcontroller.StopSound();
        Debug.Log("in fail sound");
        soundcontroller.LevelFailSound();
        StopCoroutine("fail");
        yield return null;
    }
    public void onPause()
    {
        // Only the flag and sound change here. Any time freeze is left to UiManager.OnPausePannel.
        ispausednow = true;
        soundcontroller.StopSound();
        uimanager.OnPausePannel();
    }

    public void onRestart()
    {
        uimanager.OnRestart();


    }
    public void OnMainMenu()
    {
        uimanager.MainMenu();

    }
    public void OnNext()
    {
        uimanager.onLevelSelection();

    }
    public void OnResume()
    {
        ispausednow = false;
        uimanager.OnResume();
        soundcontroller.ResumeSound();
    }

    /// <summary>
    /// Begins the level: it closes the intro UI, plays the camera's "State1" animation, starts the
    /// walking robot along its spline with its blend value at 1, and runs the game at 1.5x speed.
    /// </summary>
    public void HitOkay()
    {
        uimanager.onOK();
        robotAnimCamera.GetComponent<Animator>().SetTrigger("State1");
        simpleBumbleBee.GetComponent<splineMove>().enabled = true;
        simpleBumbleBeeAnimator.SetFloat("Value", 1);
        uimanager.pauseButton.SetActive(true);
        Time.timeScale = 1.5f;
    }
    public void warning()
    {
        uimanager.planewarning();
    }
    public void OnRateUs()
    {
        // Saved at once. The rate panel check in forlevelcomplete reads this key and stops
        // offering the panel.
        PlayerPrefs.SetInt("Rated", 1);
        PlayerPrefs.Save();
        uimanager.OnRateUs();
    }
    public void OnRateUsNoThanks()
    {
        Debug.Log("in no thanks");
        uimanager.OnNoThanks();
    }
    public void respwan()
    {
        // Invoke works in scaled seconds, so DoRespwan runs one game second later. DoRespwan
        // itself only writes to the log.
        Invoke("DoRespwan", 1.0f);
    }
    public void DoRespwan()
    {
        Debug.Log(" now respwaning");

        Debug.Log(" now respwaned");
    }
    public void StartTestTime()
    {
        // Started by name so that levelFail and levelFail2 can stop it with
        // StopCoroutine("Timing").
        StartCoroutine("Timing");
    }
    /// <summary>
    /// Counts down one scaled second per pass. Minutes and seconds are each padded to two digits
    /// with a leading space, so timeAmount 65 shows " 01:05" and 600 shows " 10:00".
    /// </summary>
    IEnumerator Timing()
    {
        while (true)
        {


            mint = timeAmount / 60; //Seprate minutes from time
            sec = timeAmount % 60; //Seprate seconds from time

            if (mint < 10 && sec < 10)
            {
                timeText.text = " 0" + mint + ":0" + sec + "";
            }
            else if (mint < 10)
            {
                timeText.text = " 0" + mint + ":" + sec + "";
            }
            else if (sec < 10)
            {
                timeText.text = " " + mint + ":0" + sec + "";
            }
            else
            {
                timeText.text = " " + mint + ":" + sec + "";
            }
            // The shown value is taken before the decrement, so the display always trails
            // timeAmount by one.
            timeAmount--; // Decrese time by 1 
            yield return new WaitForSeconds(1);
            // Checked after the wait. With timeAmount 2 the clock shows 00:02, 00:01 and 00:00,
            // one second each, and the failure fires about 3 seconds after the start.
            if (timeAmount == -1)
            {           //if Time is up game should end 
                // Set before levelFail, so timefail is already true when the fail flow starts.
                timefail = true;
                levelFail();
                StopCoroutine("Timing");
            }
            yield return null;
        }
    }
    IEnumerator ArrowPointing()
    {
        while (true)
        {
            yield return null;
        }
    }
    public void trainCameraChange()
    {
    }
    public void Alert()
    {
        // Shows the alert's parent object and hides it again after 3 scaled seconds through
        // AlertOFF.
        alertText.transform.parent.gameObject.SetActive(true);
        Invoke("AlertOFF", 3);
    }
    public void AlertOFF()
    {
        alertText.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called once per kill. The completion check comes before the wave switch, so the final kill
    /// can also release a wave. Counts with no case release nothing. For level index 0, kill 1
    /// sends a paratrooper, kill 2 a helicopter and a tank, and kill 5 a second helicopter.
    /// </summary>
    public void EnemyCheckAndBalance()
    {
        counttoComplete++;
        if (counttoComplete == totalCount)
        {
            levelComplete();
        }
        switch (currentlevel)
        {
            case 0:
                switch (counttoComplete)
                {
                    case 1:
                        // Every release assigns the spline path before SetActive(true), so the
                        // path is already set when the object's components enable.
                        paratropers[0].GetComponent<splineMove>().pathContainer = paratroperPath;
                        paratropers[0].SetActive(true);
                        break;
                    case 2:
                        helicopters[0].GetComponent<splineMove>().pathContainer = heliPath1;
                        helicopters[0].SetActive(true);
                        tanks[0].GetComponent<splineMove>().pathContainer = tankPath;
                        tanks[0].SetActive(true);




                        break;
                    case 5:
                        helicopters[1].GetComponent<splineMove>().pathContainer = heliPath2;
                        helicopters[1].SetActive(true);
                        break;

                }
                break;
            case 1:
                switch (counttoComplete)
                {
                    case 1:
                        // Level index 1 sends three paratroopers at once on separate paths on the
                        // first kill.
                        paratropers[0].GetComponent<splineMove>().pathContainer = level2paratroperPath1;
                        paratropers[0].SetActive(true);
                        paratropers[1].GetComponent<splineMove>().pathContainer = level2paratroperPath2;
                        paratropers[1].SetActive(true);
                        paratropers[2].GetComponent<splineMove>().pathContainer = level2paratroperPath3;
                        paratropers[2].SetActive(true);
                        break;
                    case 3:
                        helicopters[0].GetComponent<splineMove>().pathContainer = level2heliPath1;
                        helicopters[0].SetActive(true);
                        break;
                    case 4:
                        tanks[0].GetComponent<splineMove>().pathContainer = level2tankPath1;
                        tanks[0].SetActive(true);
                        break;
                    case 5:
                        helicopters[1].GetComponent<splineMove>().pathContainer = level2heliPath2;
                        helicopters[1].SetActive(true);
                        tanks[1].GetComponent<splineMove>().pathContainer = level2tankPath2;
                        tanks[1].SetActive(true);
                        break;

                }
                break;
            case 2:
                switch (counttoComplete)
                {
                    // Level index 2 adds its third helicopter and three more paratroopers together
                    // on the fifth kill.
                    case 1:                         
                        paratropers[0].GetComponent<splineMove>().pathContainer = level3paratroperPath1;
                        paratropers[0].SetActive(true);
                        paratropers[1].GetComponent<splineMove>().pathContainer = level3paratroperPath2;
                        paratropers[1].SetActive(true);

                        helicopters[0].GetComponent<splineMove>().pathContainer = level3heliPath1;
                        helicopters[0].SetActive(true);
                        break;
                    case 3:
                        tanks[0].GetComponent<splineMove>().pathContainer = level3tankPath1;
                        tanks[0].SetActive(true);
                        helicopters[1].GetComponent<splineMove>().pathContainer = level3heliPath2;
                        helicopters[1].SetActive(true);
                        break;
                    case 5:
                        paratropers[2].GetComponent<splineMove>().pathContainer = level3paratroperPath3;
                        paratropers[2].SetActive(true);
                        paratropers[3].GetComponent<splineMove>().pathContainer = level3paratroperPath4;
                        paratropers[3].SetActive(true);
                        paratropers[4].GetComponent<splineMove>().pathContainer = level3paratroperPath5;
                        paratropers[4].SetActive(true);
                        helicopters[2].GetComponent<splineMove>().pathContainer = level3heliPath3;
                        helicopters[2].SetActive(true);
                        break;
                    case 6:
                        tanks[1].GetComponent<splineMove>().pathContainer = level3tankPath2;
                        tanks[1].SetActive(true);
                        break;

                }
                break;
            case 3:
                switch (counttoComplete)
                {
                    // Level index 3 fills paratropers up to index 5 and uses all three entries of
                    // helicopters and tanks.
                    case 1:
                        paratropers[0].GetComponent<splineMove>().pathContainer = level4paratroperPath1;
                        paratropers[0].SetActive(true);
                        paratropers[1].GetComponent<splineMove>().pathContainer = level4paratroperPath2;
                        paratropers[1].SetActive(true);
                        break;
                    case 3:
                        paratropers[2].GetComponent<splineMove>().pathContainer = level4paratroperPath3;
                        paratropers[2].SetActive(true);
                        paratropers[3].GetComponent<splineMove>().pathContainer = level4paratroperPath4;
                        paratropers[3].SetActive(true);
                        paratropers[4].GetComponent<splineMove>().pathContainer = level4paratroperPath5;
                        paratropers[4].SetActive(true);
                        helicopters[0].GetComponent<splineMove>().pathContainer = level4heliPath1;
                        helicopters[0].SetActive(true);
                        tanks[0].GetComponent<splineMove>().pathContainer = level4tankPath1;
                        tanks[0].SetActive(true);
                        break;
                    case 5:
                        helicopters[1].GetComponent<splineMove>().pathContainer = level4heliPath2;
                        helicopters[1].SetActive(true);
                        tanks[1].GetComponent<splineMove>().pathContainer = level4tankPath2;
                        tanks[1].SetActive(true);
                        break;
                    case 7:
                        // The seventh kill releases the last paratrooper, helicopter and tank for
                        // this level.
                        paratropers[5].GetComponent<splineMove>().pathContainer = level4paratroperPath6;
                        paratropers[5].SetActive(true);
                        helicopters[2].GetComponent<splineMove>().pathContainer = level4heliPath3;
                        helicopters[2].SetActive(true);
                        tanks[2].GetComponent<splineMove>().pathContainer = level4tankPath3;
                        tanks[2].SetActive(true);
                        break;
                }
                break;
            case 4:
                switch (counttoComplete)
                {
                    // Level index 4 reaches paratropers[6] at kill 9 and fills indexes 4 and 5 at
                    // kill 11.
                    case 1:
                        paratropers[0].GetComponent<splineMove>().pathContainer = level5paratroperPath1;
                        paratropers[0].SetActive(true);
                        paratropers[1].GetComponent<splineMove>().pathContainer = level5paratroperPath2;
                        paratropers[1].SetActive(true);
                        helicopters[0].GetComponent<splineMove>().pathContainer = level5heliPath1;
                        helicopters[0].SetActive(true);
                        break;
                    case 3:
                        tanks[0].GetComponent<splineMove>().pathContainer = level5tankPath1;
                        tanks[0].SetActive(true);
                        helicopters[1].GetComponent<splineMove>().pathContainer = level5heliPath2;
                        helicopters[1].SetActive(true);
                        break;
                    case 6:
                        paratropers[2].GetComponent<splineMove>().pathContainer = level5paratroperPath3;
                        paratropers[2].SetActive(true);
                        paratropers[3].GetComponent<splineMove>().pathContainer = level5paratroperPath4;
                        paratropers[3].SetActive(true);
                        tanks[1].GetComponent<splineMove>().pathContainer = level5tankPath2;
                        tanks[1].SetActive(true);
                        helicopters[2].GetComponent<splineMove>().pathContainer = level5heliPath3;
                        helicopters[2].SetActive(true);
                        break;
                    case 9:
                        paratropers[6].GetComponent<splineMove>().pathContainer = level5paratroperPath7;
                        paratropers[6].SetActive(true);
                        tanks[2].GetComponent<splineMove>().pathContainer = level5tankPath3;
                        tanks[2].SetActive(true);
                        break;
                    // Switch case order does not matter. Kill 11 releases two paratroopers, and
                    // kill 10 matches but releases nothing.
                    case 11:
                        paratropers[4].GetComponent<splineMove>().pathContainer = level5paratroperPath5;
                        paratropers[4].SetActive(true);
                        paratropers[5].GetComponent<splineMove>().pathContainer = level5paratroperPath6;
                        paratropers[5].SetActive(true);
                        break;
                    case 10:
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Passes the product id straight to the purchase plugin. Nothing happens when no plugin
    /// instance exists or it has been destroyed.
    /// </summary>
    public void UnlockAllGame(string strUnlockAllGame)
    {
        if (IAPPlugin.instance)
        {
            IAPPlugin.instance.BuyProductID(strUnlockAllGame);
        }
    }
}

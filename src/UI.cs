/*
 * Runs the character selection screen. Start reads PlayerPrefs flags to decide which unlock and
 * earn-coin panels to show, sends an analytics design event, shows the saved cash and preloads
 * rewarded placement 6. Update checks the purchase flags every frame and hides the unlock controls
 * once everything is owned. The button handlers pass work on to RobotSelection, ConsoliAds and
 * IAPPlugin. The earn-coin panel depends on the static flag that UiManager sets before it loads
 * this scene.
 */
using UnityEngine;
using GameAnalyticsSDK;
using UnityEngine.UI;
public class UI : MonoBehaviour
{
    public RobotSelection robotselection;
    public GameObject unlockCharBtn;
    public GameObject unlockAllCharPanel;
    public Text totalCash;
    public GameObject loadingScreen;
    public GameObject firstCharUnlockPanel;
    public GameObject ShowEarnCoinPanel;
    public GameObject rewardedNotAvailablePanel;
    void Start()
    {        
        // GetInt returns 0 for a missing key, so a fresh install shows the unlock panel and the
        // unlock button.
        if (PlayerPrefs.GetInt("CharPurchased") != 1)
        {
            unlockAllCharPanel.SetActive(true);
            unlockCharBtn.SetActive(true);
        }
        if (PlayerPrefs.GetInt("FirstCharUnlock") != 1)
        {
            firstCharUnlockPanel.SetActive(true);
        }
        else
        {
            firstCharUnlockPanel.SetActive(false);
        }
        GameAnalytics.NewDesignEvent("UI_Navigation:Character_Selection_Screen:Screen_Open");
        totalCash.text = "" + PlayerPrefs.GetInt("totalCash").ToString();

        // UiManager.GoToCharSelection sets this flag to true, and UiManager.Start sets it back to
        // false.
        if (UiManager.showEarnCoinPanel)
        {
            ShowEarnCoinPanel.SetActive(true);
        }
        else
        {
            ShowEarnCoinPanel.SetActive(false);
        }
        ConsoliAds.Instance.LoadRewarded(6);
    }

    void Update()
    {
        // Polling every frame hides the controls as soon as the flags change, whichever component
        // writes them: the all-characters flag, or all four single robot flags.
        if (PlayerPrefs.GetInt("CharPurchased") == 1 || (PlayerPrefs.GetInt("Robot1Buy") == 1
            && PlayerPrefs.GetInt("Robot2Buy") == 1 && PlayerPrefs.GetInt("Robot3Buy") == 1 && PlayerPrefs.GetInt("Robot4Buy") == 1))
        {
            unlockAllCharPanel.SetActive(false);
            unlockCharBtn.SetActive(false);
            robotselection.watchVideoToUnlockCharBtn.SetActive(false);
        }
    }
    public void firstCharUnlockOk()
    {
        PlayerPrefs.SetInt("FirstCharUnlock", 1);
        firstCharUnlockPanel.SetActive(false);
    }

    /// <summary>
    /// Only the exact strings "right" and "left" do anything. The new index is passed on without
    /// any bounds check here.
    /// </summary>
    public void SelectionButton(string direction)
    {
        if (direction == "right")
        {
            robotselection.Select(RobotSelection.SelectionIndex + 1);
        }
        if (direction == "left")
        {
            robotselection.Select(RobotSelection.SelectionIndex - 1);
        }
    }

    public void Back()
    {
        Application.LoadLevel("LevelSelection");

    }

    public void Buy()
    {
        robotselection.RobotBuyButton();
        // The label is read again from PlayerPrefs so it shows whatever RobotBuyButton stored.
        totalCash.text = "" + PlayerPrefs.GetInt("totalCash").ToString();
    }

    public void Select()
    {
        loadingScreen.SetActive(true);
        Application.LoadLevel("Gameplay");
        ConsoliAds.Instance.ShowInterstitial(2);
    }

    public void UnlockCharacterResult()
    {
        robotselection.UnlockCharacter();
    }

    /// <summary>
    /// Placement 6 is used here and in ShowRewarded. When no rewarded video is available, a notice
    /// panel opens instead of granting the unlock.
    /// </summary>
    public void ShowUnlockCharRewarded()
    {
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(6))
        {
            ConsoliAds.Instance.ShowRewardedVideo(6);
            UnlockCharacterResult();           
        }
        else
        {
            rewardedNotAvailablePanel.SetActive(true);
        }
    }

    public void ShowEarnCoinsRewarded()
    {
        // Adds a fixed 200 to the saved cash, so 350 becomes 550, then refreshes the label and
        // hides the offer panel.
        PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + 200);
        totalCash.text = "" + PlayerPrefs.GetInt("totalCash").ToString();
        ShowEarnCoinPanel.SetActive(false);
    }

    public void ShowRewarded()
    {
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(6))
        {
            ConsoliAds.Instance.ShowRewardedVideo(6);
            ShowEarnCoinsRewarded();
        }
        else
        {
            rewardedNotAvailablePanel.SetActive(true);
        }
    }

    public void UnlockRobots(string strUnlockRobots)
    {
        // When no IAPPlugin instance exists, the purchase request is dropped silently.
        if (IAPPlugin.instance)
        {
            IAPPlugin.instance.BuyProductID(strUnlockRobots);
        }
    }
}

/*
 * Sets up the main menu and routes its buttons. On Start it hides the remove-ads button or shows a
 * banner depending on the "removeAds" PlayerPref, and shows the login reward panel until
 * "loginRewardGiven" is 1. It also preloads rewarded slot 6 for the exit offer. Pressing Escape
 * opens the exit panel with an offer, and watching the offer video adds 50 to "totalCash". Play
 * loads the level-select scene, and the other buttons open external pages, quit the app or log
 * analytics events.
 */
using GameAnalyticsSDK;
using UnityEngine;

public class MyMainMenu : MonoBehaviour
{
	
	public string levelSelectionSceneName;
	public GameObject exitPannel;
	public GameObject exitOffer;
	public GameObject videoNotAvailable;
	public GameObject removeAdsButton;
	public GameObject loginRewardPanel;

	public GameObject unlockRobotsStoreBtn;
	public GameObject storePanel;



	void Awake ()
	{

	}

	void Start (){
		
		Time.timeScale = 1f;
	
		// "removeAds" set to 1 hides the remove-ads button and stops the banner.
		if (PlayerPrefs.GetInt ("removeAds") == 1) {
			Debug.Log("in the remove prefs");
			removeAdsButton.SetActive(false);
		}


		// The banner is requested only when ads have not been removed.
		if (PlayerPrefs.GetInt ("removeAds") != 1) {
			ConsoliAds.Instance.ShowBanner (1);
		}

		// "loginRewardGiven" is set to 1 by LoginReward.GiveCash, so the panel keeps appearing
		// until the reward is claimed.
		if(PlayerPrefs.GetInt("loginRewardGiven") != 1)
		{
			loginRewardPanel.SetActive(true);
			
		}
		else
		{
			loginRewardPanel.SetActive(false);   
		}
		//Reward Pop Up While Exit.
		ConsoliAds.Instance.LoadRewarded(6);
		//More App Pop Up Button
		if (CPPlugin.instance) {
			CPPlugin.instance.ShowAdButton();
		}

		//Game Analytics
		GameAnalytics.NewDesignEvent("UI_Navigation:Main_Menu_Screen:Sceen_Opened");
	}




	void Update (){

		if (Input.GetKeyUp (KeyCode.Escape)) {
			// Runs only when the exit panel is closed, so repeated Escape presses don't show the
			// interstitial again. Any open store panel is closed so the exit panel is visible.
			if(!exitPannel.activeSelf){

				ConsoliAds.Instance.ShowInterstitial (1);
				//Reward Pop Up
				exitOffer.SetActive(true);
				exitPannel.SetActive (true);
				if(storePanel.activeInHierarchy){
					storePanel.SetActive(false);
				}
			}
		}

		// Rechecked every frame so a purchase made while the menu is open hides the button at
		// once.
		if (PlayerPrefs.GetInt ("removeAds") == 1) {
			removeAdsButton.SetActive(false);
		}
				

	}
	
	
	
	//=================================
	//Used Direct
	//=================================
	

	public void OnPlay ()
	{
		ConsoliAds.Instance.ShowInterstitial (1);
		// Application.LoadLevel loads the named scene synchronously.
		Application.LoadLevel(levelSelectionSceneName);

		//Game Analytics
		GameAnalytics.NewDesignEvent("UI_Navigation:MainMenu_Screen:Play_BtnClick");

	}
	
	
	
	public void OnMoreApps()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
		//Game Analytics
		GameAnalytics.NewDesignEvent("UI_Navigation:MainMenu_Screen:MoreApps_BtnClick");

	}
	public void onPrivacyPolicy()
	{
		Application.OpenURL("https://www.studio.example/privacy-policy");

		//Game Analytics
		GameAnalytics.NewDesignEvent("UI_Navigation:MainMenu_Screen:PrivacyPolicy_BtnClick");

	}
	
	
	
	public void OnExit ()
	{
		//Game Analytics
		GameAnalytics.NewDesignEvent("UI_Navigation:Exit_Screen:Sceen_Opened");
		exitPannel.SetActive (true);
	}
	
	public void OnYes ()
	{
		//Game Analytics
		GameAnalytics.NewDesignEvent("UI_Navigation:Exit_Screen:Yes_BtnClick");
		Application.Quit();
	}
	
	public void OnNo ()
	{
		//Game Analytics
		GameAnalytics.NewDesignEvent("UI_Navigation:Exit_Screen:No_BtnClick");

		exitPannel.SetActive (false);
	}


	public void ExtraCoinsResult(){
		// Adds a fixed 50 coins, then closes both the offer and the exit panel.
		PlayerPrefs.SetInt ("totalCash", PlayerPrefs.GetInt ("totalCash") + 50);
		exitOffer.SetActive(false);
		exitPannel.SetActive(false);
	}
	public void ShowExtraCoinsRewarded(){

		if (ConsoliAds.Instance.IsRewardedVideoAvailable (6)) {
			ConsoliAds.Instance.ShowRewardedVideo (6);
			// The coins are credited straight after the call that shows the video.
			ExtraCoinsResult();
		}else{
			videoNotAvailable.SetActive(true);

		}
	}
	
	
}

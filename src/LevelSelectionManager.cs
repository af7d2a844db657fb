/*
 * Runs the level-select screen. On Start it reads the unlocked level count from the "unlocklevel"
 * PlayerPref and unlocks each controller entry up to that index. The arrows and the level buttons
 * write the chosen index to the "LevelToLoad" PlayerPref, and Next and OnNext read it back to
 * decide whether the level is locked. Next starts an async load of the character-selection scene,
 * and Update fills barimage from its progress before activating it. Watching a rewarded video
 * raises "unlocklevel" by one and reruns the same unlock loop.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class LevelSelectionManager : MonoBehaviour {

	/// <summary>
	/// One entry per level, indexed like LevelToLoad. islock blocks loading, and the Button made
	/// interactable on unlock sits on the parent of lockImage.
	/// </summary>
	[System.Serializable]
	public class levelcontrol
	{
		public bool islock;
		public Image selectionImage;
		public Image lockImage;
		public GameObject levelObject;
	}
	
	public levelcontrol[] controller;
	
	/// <summary>
	/// Index of the level whose selectionImage is showing, so OnLevelClick can hide it before
	/// highlighting the next one.
	/// </summary>
	int previous=0;
	int counter;

	public int unlockcounter;

	public bool isCarSelection;
	public string charSelectionSceneName;
	public string carSelectionSceneName;

	public GameObject removeAdsButton;

	public GameObject nextArrow;
	public GameObject previousArrow;

	public GameObject loadingPanel;
	public GameObject levelLockedPanel;
	public GameObject anchorMid;
	public GameObject anchorLeft;
	public GameObject anchorright;
	public GameObject achorNextRight;
	public GameObject anchorNegLeft;

	public GameObject unlockNextLevelPanel;

	public GameObject rewardedNotAvailablePanel;

	public GameObject[] levels;


	public Sprite[] levelsSelectedSprites;

	public Sprite[] levelDefaultSprites;

	public GameObject[] unlockLevelsBtn;


	public static LevelSelectionManager _instance;


	/// <summary>
	/// Level index shown by arrow navigation. ArrowNext and ArrowPrev keep it between 0 and 4.
	/// </summary>
	int count = 0;

	AsyncOperation asyn;
	public Image barimage;


	void Awake (){
		_instance = this;

	}

	void Start ()
	{
		Time.timeScale = 1f;
		
		// Reset on every visit, so Next loads level 0 unless the player picks another level first.
		PlayerPrefs.SetInt("LevelToLoad", 0);
		unlockcounter = PlayerPrefs.GetInt ("unlocklevel", 0); 

		Debug.Log (unlockcounter);

		// The bound is inclusive: unlocklevel 0 unlocks only controller[0], and unlocklevel 2
		// unlocks indices 0, 1 and 2. controller therefore needs at least unlocklevel+1 entries.
		for (int i = 0; i <= unlockcounter; i++)
		{
			controller[i].islock = false;
			controller[i].lockImage.enabled = false;
			controller[i].lockImage.gameObject.transform.parent.GetComponent<Button>().interactable = true;
		}

		// The unlock buttons stay visible until unlocklevel reaches 4, the highest index the
		// arrows allow. Update hides them once that value is reached.
		if (PlayerPrefs.GetInt ("unlocklevel") != 4) {
			foreach (GameObject item in unlockLevelsBtn) {
				item.SetActive(true);
			}
		}

		GameAnalytics.NewDesignEvent("UI_Navigation:Level_Selection_Screen:Screen_Open", 0f);
	}



	public void ArrowNext(){
		if (count < 4) {
			count++;
			previousArrow.SetActive(true);
			PlayerPrefs.SetInt ("LevelToLoad", count);
			Debug.Log ("Count Value in Next  " + count);
			if (count == 4) {
				nextArrow.SetActive(false);
			}
			// Every level object is hidden first, so only the one at count stays active.
			foreach (levelcontrol item in controller) {
				item.levelObject.SetActive(false);
			}
			controller [count].levelObject.SetActive (true);
		} 
	}

	public void ArrowPrev(){
		if (count > 0) {
			nextArrow.SetActive(true);
			count--;
			PlayerPrefs.SetInt ("LevelToLoad", count);
			Debug.Log ("Count Value in Prev  " + count);
			if (count == 0) {
				previousArrow.SetActive(false);
			}
			foreach (levelcontrol item in controller) {
				item.levelObject.SetActive(false);
			}
			controller [count].levelObject.SetActive (true);
		}
	}

	public void Next ()
	{
		// The index comes from LevelToLoad, so the lock check applies to whichever level the
		// arrows or a click chose last.
		if (!controller [PlayerPrefs.GetInt ("LevelToLoad", 0)].islock) {
			Debug.Log ("load the level : " + PlayerPrefs.GetInt ("LevelToLoad", 0));

			
			asyn = SceneManager.LoadSceneAsync (charSelectionSceneName);
			// Activation is held back so Update can drive barimage. While activation is off,
			// Unity's load progress stops at 0.9, and Update releases the scene at that value.
			asyn.allowSceneActivation = false;

			GameAnalytics.NewDesignEvent("UI_Navigation:Level_Selection_Screen:" + PlayerPrefs.GetInt ("LevelToLoad") + ":LevelSelected", 0f);
		} else {
			levelLockedPanel.SetActive(true);
		}

		// The interstitial is requested on both branches, locked or not.
		ConsoliAds.Instance.ShowInterstitial (2);
	}

	void Update (){

		if (asyn != null && !asyn.isDone) {
			
			float progress = Mathf.Clamp01(asyn.progress);
			barimage.fillAmount = progress;
			if(asyn.progress == 0.9F)
			{
				asyn.allowSceneActivation = true;
			}
		}

		// Checked every frame so the buttons disappear as soon as an unlock brings the count to 4.
		if (PlayerPrefs.GetInt ("unlocklevel") == 4) {
			foreach (GameObject item in unlockLevelsBtn) {
				item.SetActive(false);
			}
		}
	}

	public void Back() {
		Application.LoadLevel ("MainMenu");
	}


	public void OnLevelClick(int levelno)
	{
		counter = 1;
		Debug.Log (previous);
		// The old highlight is hidden before the new one is shown. previous starts at 0, so the
		// first click hides level 0's highlight.
		controller[previous].selectionImage.gameObject.SetActive (false);
		Debug.Log (levelno);
		controller[levelno].selectionImage.gameObject.SetActive (true);


		PlayerPrefs.SetInt("LevelToLoad",levelno);
		// Remembered so the next click can clear this highlight.
		previous = levelno;



	}
	public void OnBack()
	{
		counter = 0;
		Application.LoadLevel ("MainMenu");
		
	}


	public void OnMoreApps()
	{
		Application.OpenURL("market://search?q=pub:Example+Games");
	}
	public void OnNext()
	{
		if (!controller[PlayerPrefs.GetInt("LevelToLoad",0)].islock) {
			Debug.Log("load the level : " + PlayerPrefs.GetInt("LevelToLoad",0));
		}else {

			levelLockedPanel.SetActive(true);
		}
	}
	
	public void OnOK()
	{

		levelLockedPanel.SetActive (false);
	
	}

	public void UnlockLevels(string strUnlockLevels){
		
		if(IAPPlugin.instance){
			IAPPlugin.instance.BuyProductID(strUnlockLevels);
		}
	}

	public void UnlockLevel(){

		// Raises the count by one, for example from 1 to 2. The loop below then re-unlocks indices
		// 0 through 2.
		PlayerPrefs.SetInt ("unlocklevel", PlayerPrefs.GetInt ("unlocklevel") + 1);
		unlockNextLevelPanel.SetActive (false);

		for (int i = 0; i <= PlayerPrefs.GetInt ("unlocklevel"); i++)
		{
			controller[i].islock = false;
			controller[i].lockImage.enabled = false;
			controller[i].lockImage.gameObject.transform.parent.GetComponent<Button>().interactable = true;
		}

	}


	public void ShowUnlockLevelsRewarded(){
		
		if (ConsoliAds.Instance.IsRewardedVideoAvailable (6)) {
			ConsoliAds.Instance.ShowRewardedVideo (6);
			// The level is unlocked straight after the call that shows the video.
			UnlockLevel();

		}else{
			rewardedNotAvailablePanel.SetActive(true);
		}
	}




}

/*
 * Controls the in-game HUD and menus. ChangeUiState sets which gameplay panels are visible, the
 * mission complete and fail handlers show interstitial ads and panels, and pausing works through
 * Time.timeScale. Scene changes mostly go through LoadSceneAsync with activation held back; Update
 * fills the progress bar and lets the scene activate once loading reaches 0.9. The static
 * showEarnCoinPanel flag carries a request into the character selection scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class UiManager : MonoBehaviour
{

	public FadeInOut fader;

	private LevelManager levelmanager;
	public GameObject pausePannel;
	public GameObject missionCompletepannel;
	public GameObject missionFailpannel;
    public GameObject loadingPannel;
    public GameObject RewardPanel;
	public GameObject objectivePanel;
	public GameObject miniMap;
	public GameObject goToCharSelectionPanel;
	public GameObject levelAchivements;
    public GameObject pauseButton;
    public GameObject warningtext;
    public GameObject thirdPersonControlPanel;
    public GameObject rateUsPanel;
    private int textcount;
    public Text objectiveText;
    /// <summary>
    /// This flag is static, so it outlives the scene load that GoToCharSelection starts.
    /// </summary>
    public static bool showEarnCoinPanel;
    public enum UiStates
    {
        objectivestate,
        thirdPerson,
        reward,
        nothing
    };

    [Header("Scene Names")]
    public string mainMenuSceneName;
    public string levelSelectionSceneName;
    public string gamePlaySceneName;
    public string charselectionSceneName;

    AsyncOperation asyn;

    public Image barimage;
    bool pauseAdOnce = true;

    void Start()
    {
        // LevelManager is looked up only once. CompletePannel and OnResume dereference it, so the
        // scene must contain one.
        levelmanager = FindObjectOfType(typeof(LevelManager)) as LevelManager;
        ChangeUiState(UiStates.objectivestate);

        showEarnCoinPanel = false;
    }


    /// <summary>
    /// Each state sets only some panels. For example, objectivestate never touches RewardPanel, and
    /// no state hides objectivePanel; onOK does that.
    /// </summary>
    public void ChangeUiState(UiStates uistate)
    {
        switch (uistate)
        {
            case UiStates.objectivestate:
                thirdPersonControlPanel.SetActive(false);
                pauseButton.SetActive(false);
                objectivePanel.SetActive(true);
                miniMap.SetActive(false);
                break;
            case UiStates.thirdPerson:
                thirdPersonControlPanel.SetActive(true);
                pauseButton.SetActive(true);
                RewardPanel.SetActive(false);
                miniMap.SetActive(true);
                break;
            case UiStates.reward:
                pauseButton.SetActive(false);
                thirdPersonControlPanel.SetActive(false);
                RewardPanel.SetActive(true);
                miniMap.SetActive(false);
                break;
            case UiStates.nothing:
                thirdPersonControlPanel.SetActive(false);
                RewardPanel.SetActive(false);
                pauseButton.SetActive(false);
                miniMap.SetActive(false);
                break;
            default:
                break;
        }
    }


    public void CompletePannel()
    {
        ConsoliAds.Instance.ShowInterstitial(4);
        // When the level manager's ratepanel is set, the completion panel stays closed here, and
        // OnRateUs or OnNoThanks opens it later.
        if (!levelmanager.ratepanel)
        {
            missionCompletepannel.SetActive(true);
        }
    }

    IEnumerator LevelAchivementPanel()
    {
        // WaitForSeconds counts scaled time, so this wait never finishes if timeScale is already
        // 0.
        yield return new WaitForSeconds(2f);
        Time.timeScale = 0f;
        levelAchivements.SetActive(true);
    }

    public void FailPannel()
    {
        ConsoliAds.Instance.ShowInterstitial(5);
        missionFailpannel.SetActive(true);
    }

    IEnumerator GotoCharSelectionPanelDelay()
    {
        yield return new WaitForSeconds(2f);
        Time.timeScale = 0f;
        goToCharSelectionPanel.SetActive(true);
    }

    public void GoToCharSelection()
    {
        // timeScale carries across scene loads; a level left with time stopped must not freeze the
        // character selection scene.
        Time.timeScale = 1f;
        loadingPannel.SetActive(true);
        asyn =  SceneManager.LoadSceneAsync(charselectionSceneName);
        showEarnCoinPanel = true;
        // Holding activation lets Update drive the bar. Setting it right after the load starts, in
        // the same call, stops the scene from switching before then.
        asyn.allowSceneActivation = false;
    }

    public void BackToFailPanel()
    {
        missionFailpannel.SetActive(true);
        goToCharSelectionPanel.SetActive(false);
    }
    public void OnResume()
    {
        Debug.Log("UiManager OnResume Called");
        pauseButton.SetActive(true);
        pausePannel.SetActive(false);
        Time.timeScale = 1f;
        // Turning the train camera off and back on sends its components through OnDisable and
        // OnEnable again.
        if (levelmanager.trainCamera.activeInHierarchy)
        {
            levelmanager.trainCamera.SetActive(false);
            levelmanager.trainCamera.SetActive(true);

        }
    }

    public void OnPausePannel()
    {

        Debug.Log("uiManager OnpausePannel Called");
        ConsoliAds.Instance.ShowInterstitial(3);
        pauseButton.SetActive(false);
        pausePannel.SetActive(true);
        // With timeScale at 0, scaled-time updates and physics stop until OnResume sets it back to
        // 1.
        Time.timeScale = 0f;
    }

    public void MainMenu()
    {
        ConsoliAds.Instance.HideBanner();
        ConsoliAds.Instance.ShowInterstitial(3);
        loadingPannel.SetActive(true);
        asyn = SceneManager.LoadSceneAsync(mainMenuSceneName);
        asyn.allowSceneActivation = false;
    }

    private void Update()
    {
        if (asyn != null)
        {
            if (!asyn.isDone)
            {
                // While activation is held, Unity stops progress at 0.9, which makes the exact
                // comparison below reachable. The bar therefore fills to 0.9 (a fillAmount of 0.9)
                // before the scene takes over.
                float progress = Mathf.Clamp01(asyn.progress);
                barimage.fillAmount = progress;
                if (asyn.progress == 0.9f)
                    asyn.allowSceneActivation = true;
            }
        }
    }

    public void OnRestart()
    {
        ConsoliAds.Instance.ShowInterstitial(3);
        ConsoliAds.Instance.HideBanner();
        // timeScale is reset before reloading because it persists across scene loads.
        Time.timeScale = 1f;
        loadingPannel.SetActive(true);
        asyn =  SceneManager.LoadSceneAsync(gamePlaySceneName);
        asyn.allowSceneActivation = false;
    }
    public void onLevelSelection()
    {
        loadingPannel.SetActive(true);
        ConsoliAds.Instance.ShowInterstitial(2);
        ConsoliAds.Instance.HideBanner();
        // This path uses a synchronous load, so the progress bar is not driven here.
        Application.LoadLevel(levelSelectionSceneName);
    }
    public void onOK()
    {
        objectivePanel.SetActive(false);
    }

    public void planewarning()
    {
    	warningtext.SetActive(true);
    	// The coroutine is started by name so it can also be stopped by name. Calling this again
    	// while one is running starts a second timer.
    	StartCoroutine("disablewarning");

    }

    IEnumerator disablewarning()
    {
    	yield return new WaitForSeconds(2f);
    	warningtext.SetActive(false);
    	StopCoroutine("disablewarning");
    }
    /// <summary>
    /// Opens the store page, then closes the rating prompt and shows the completion panel that
    /// CompletePannel held back.
    /// </summary>
    public void OnRateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.traingame");
        rateUsPanel.SetActive(false);
        missionCompletepannel.SetActive(true);
    }

    public void OnNoThanks()
    {
        rateUsPanel.SetActive(false);
        missionCompletepannel.SetActive(true);
    }

    /// <summary>
    /// Indices 4 and 5, and any value outside 0 to 3, leave the current objective text unchanged.
    /// </summary>
    public void ObjectiveManager(int index)
    {
        switch (index)
        {
            case 0:
                objectiveText.text = "Your Mission is to deliver 3 cars and a container. Start loading on the train.";
                break;
            case 1:
                objectiveText.text = "Operate the train to the next station for your next objective.";
                break;
            case 2:
                objectiveText.text = "Unload the highlighted vehicles from the train. Also load the train with the vehicles on the station.";
                break;
            case 3:
                objectiveText.text = "Your Mission is to use the chopper to unload the tank";
                break;
            case 4:
                break;

            case 5:
                break;

        }
    }

    public void StartFade()
    {
        fader.start();
    }
}

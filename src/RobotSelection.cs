/*
 * Shows one robot model at a time, taken from the direct children, along with its matching specs
 * panel. It toggles buy, select, lock and watch-video buttons from the ownership PlayerPref
 * "Robot{n}Buy", where n is the index plus 1. Robots are bought with "totalCash" or unlocked by
 * video. The chosen index lives in a static field, which TrainRobotTextureChange reads in a later
 * scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RobotSelection : MonoBehaviour
{
	
	public List<GameObject> RobotModel;
	/// <summary>
	/// Static, so the choice persists across scene loads for the session and sets which robot
	/// appears first on the next visit.
	/// </summary>
	public static int SelectionIndex = 0;

	public GameObject[] robotSpecs;

	public int[] prices;
	public Text buyText;
	public GameObject BuyBtn;
	public GameObject SelectBtn;
	public GameObject LockedButton;
	public GameObject coinsRequiredToUnlock;
	public GameObject notEnoughCoinsPanel;

	public GameObject watchVideotoUnlockCharPanel;
	public GameObject watchVideoToUnlockCharBtn;

	public Texture robotBodyTextures;
	public Material robotBodyMaterial;


	void Start ()
	{
		RobotModel = new List<GameObject>();
		// Only direct children are added, in hierarchy order. That order must match robotSpecs and
		// prices.
		foreach(Transform robot in transform)
		{
			RobotModel.Add(robot.gameObject);
			robot.gameObject.SetActive(false);
		}

		
		RobotModel[SelectionIndex].SetActive(true);
		robotSpecs[SelectionIndex].SetActive(true);

		
		FirstPlayerUnlock ();
		robotBodyMaterial.mainTexture = robotBodyTextures;


	}

	public void FirstPlayerUnlock(){
		
		// The first robot is always marked as owned.
		PlayerPrefs.SetInt ("Robot1Buy",1);

		if (PlayerPrefs.GetInt ("Robot1Buy") == 1) {
			BuyBtn.SetActive (false);
			SelectBtn.SetActive (true);
			LockedButton.SetActive (false);
			watchVideoToUnlockCharBtn.SetActive (false);
			coinsRequiredToUnlock.SetActive (false);
		} 
			
		
		

	}
	
	public void Select (int index)
	{
		// Ignores a repeat selection and any index outside the model list.
		if (index == SelectionIndex)
			return;
		if (index < 0 || index >= RobotModel.Count)
			return;
		
		RobotModel[SelectionIndex].SetActive(false);
		robotSpecs[SelectionIndex].SetActive(false);
		
		SelectionIndex = index;
		
		
		RobotModel[SelectionIndex].SetActive(true);
		robotSpecs[SelectionIndex].SetActive(true);

		
		// For index 2 the key is "Robot3Buy". A key value other than 0 or 1 leaves the buttons as
		// they were.
		if (PlayerPrefs.GetInt ("Robot" + (SelectionIndex +1) + "Buy") == 0) {
			BuyBtn.SetActive (true);
			SelectBtn.SetActive (false);
			LockedButton.SetActive (true);
			watchVideoToUnlockCharBtn.SetActive (true);
			coinsRequiredToUnlock.SetActive (true);
			buyText.text = ""+prices[index];
		} else if(PlayerPrefs.GetInt("Robot"+(SelectionIndex +1) + "Buy") == 1){
			BuyBtn.SetActive (false);
			SelectBtn.SetActive (true);
			LockedButton.SetActive (false);
			watchVideoToUnlockCharBtn.SetActive (false);
			coinsRequiredToUnlock.SetActive (false);
			buyText.text = "Bought";
		}

	
		
	}

	public void RobotBuyButton(){
		// Index 0 is skipped because FirstPlayerUnlock already owns it.
		if (SelectionIndex > 0) {
			if (PlayerPrefs.GetInt ("totalCash") >= prices [SelectionIndex]) {
				PlayerPrefs.SetInt ("Robot" + (SelectionIndex + 1) + "Buy", 1);
				BuyBtn.SetActive (false);
				SelectBtn.SetActive (true);
				LockedButton.SetActive (false);
				watchVideoToUnlockCharBtn.SetActive (false);
				coinsRequiredToUnlock.SetActive (false);
				// Marks the robot as owned, then deducts its price. For example, 500 cash and a
				// price of 300 leaves 200.
				PlayerPrefs.SetInt ("totalCash", PlayerPrefs.GetInt ("totalCash") - prices [SelectionIndex]);
			} else {
				notEnoughCoinsPanel.SetActive (true);
			}
			
		}
	}

	/// <summary>
	/// Grants ownership at no cost and closes the watch-video panel.
	/// </summary>
	public void UnlockCharacter(){
		PlayerPrefs.SetInt ("Robot" + (SelectionIndex + 1) + "Buy", 1);
		BuyBtn.SetActive (false);
		SelectBtn.SetActive (true);
		LockedButton.SetActive (false);
		coinsRequiredToUnlock.SetActive (false);
		watchVideotoUnlockCharPanel.SetActive (false);
		watchVideoToUnlockCharBtn.SetActive (false);

	}
}

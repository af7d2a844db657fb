/*
 * Writes unlock flags to PlayerPrefs for a completed store purchase, chosen by product id, and
 * saves them at once. Awake must run first, since it sets the shared Instance. The level unlock
 * also opens buttons on the live LevelSelectionManager, so that manager must already exist.
 */
using UnityEngine;
using Invector.vCamera;
using Invector.vCharacterController;
using System;

public class InAppResults : MonoBehaviour
{
	public static InAppResults Instance;
	public Action<int> InAppFired;
	
	LevelSelectionManager lm;

	// Use this for initialization
	void Awake()
	{
		Instance = this;
		lm = LevelSelectionManager._instance;
	}

	public void onSuccess(UnityEngine.Purchasing.PurchaseEventArgs args)
	{
		Debug.Log("On Success Call");
		if(args.purchasedProduct.definition.id != null)
		{
			Debug.Log(args.purchasedProduct.definition.id + "???????????????????????");
		}
		// Product ids that match no case fall through and change nothing.
		switch (args.purchasedProduct.definition.id)
		{

			case "com.atdrtg.removeads":

				PlayerPrefs.SetInt("removeAds", 1);
				PlayerPrefs.Save();
				break;
			case "com.atdrtg.unlocklevels":
				PlayerPrefs.SetInt("unlocklevel", 4);
				LevelSelectionManager._instance.unlockcounter = PlayerPrefs.GetInt("unlocklevel", 0);

				// With unlocklevel at 4, the loop runs for i = 0 to 4 and opens five entries, so
				// controller needs at least five.
				for (int i = 0; i <= LevelSelectionManager._instance.unlockcounter; i++)
				{
					LevelSelectionManager._instance.controller[i].islock = false;
					LevelSelectionManager._instance.controller[i].lockImage.enabled = false;
					LevelSelectionManager._instance.controller[i].lockImage.gameObject.transform.parent.GetComponent<UnityEngine.UI.Button>().interactable = true;
				}
				PlayerPrefs.Save();
				break;
			case "com.atdrtg.unlockrobots":

				//R1
				PlayerPrefs.SetInt("Robot1Buy", 1);
				//R2
				PlayerPrefs.SetInt("Robot2Buy", 1);
				//R3
				PlayerPrefs.SetInt("Robot3Buy", 1);
				//R4
				PlayerPrefs.SetInt("Robot4Buy", 1);
				//R5
				PlayerPrefs.SetInt("Robot5Buy", 1);
				PlayerPrefs.SetInt("CharPurchased", 1);
				PlayerPrefs.Save();
				break;
			// Sets the flags of the three cases above plus its own, but refreshes no level buttons
			// on screen.
			case "com.atdrtg.unlockallgame":
				PlayerPrefs.SetInt("removeAds", 1);
				PlayerPrefs.SetInt("unlocklevel", 4);
				PlayerPrefs.SetInt("Robot1Buy", 1);
				PlayerPrefs.SetInt("Robot2Buy", 1);
				PlayerPrefs.SetInt("Robot3Buy", 1);
				PlayerPrefs.SetInt("Robot4Buy", 1);
				PlayerPrefs.SetInt("Robot5Buy", 1);
				PlayerPrefs.SetInt("unlockallgame", 1);
				PlayerPrefs.SetInt("CharPurchased", 1);
				PlayerPrefs.Save();
				break;
		}
	}

}

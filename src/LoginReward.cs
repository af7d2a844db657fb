/*
 * Plays a daily login reward: a coroutine counts the displayed amount up to rewardAmount, then
 * reveals the OK button. GiveCash adds the reward to "totalCash", sets "loginRewardGiven", which
 * MyMainMenu checks, and schedules a reminder notification. The first instance becomes the static
 * instance, and later ones destroy their own GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.UI;

public class LoginReward : MonoBehaviour
{
	public static LoginReward instance;
	public int rewardAmount;
	private int counter = 0;
	public float textCountDelay;
	public Text amountText;
	public GameObject okButton;


	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
		GiveReward();
	}

	public void GiveReward()
	{
		counter = 0;
		gameObject.SetActive(true);
		StartCoroutine(RewardCounter());
	}

	private IEnumerator RewardCounter()
	{
		// Counts up in steps of 20, so the display can pass the real amount. With rewardAmount 50
		// it shows X20, X40, X60 and then stops.
		while (counter < rewardAmount)
		{
			counter += 20;
			amountText.text = "X" + counter;
			yield return new WaitForSeconds(textCountDelay);
		}
		okButton.SetActive(true);
	}

	public void GiveCash()
	{

		PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + rewardAmount);
		PlayerPrefs.SetInt("loginRewardGiven",1);

		// Queues an Android notification one day after the claim.
		NotificationManager.SendWithAppIcon(TimeSpan.FromDays(1), "Your Daily Reward is ready", "Claim your reward", Color.green, Enums.NotificationIcon.Coin, false);

	}
}

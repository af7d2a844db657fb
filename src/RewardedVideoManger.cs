using UnityEngine;

/// <summary>
/// The reward offer on failing a level: it is made only while the rewarded slot 6 is loaded.
/// </summary>
public class RewardedVideoManger : MonoBehaviour
{
	public static RewardedVideoManger instance;

	void Awake()
	{
		instance = this;
	}

	public bool IsLoaded()
	{
		return ConsoliAds.Instance.IsRewardedVideoAvailable(6);
	}

	public void ShowPanel()
	{
		((LevelManager)FindObjectOfType(typeof(LevelManager))).forFailOrReward();
	}
}

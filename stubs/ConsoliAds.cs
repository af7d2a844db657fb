// Stands in for ConsoliAds, an ad service: no ad is fetched; each call prints what it would show.
// A rewarded slot is available once loaded and used up when shown.
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
	static ConsoliAds instance;
	readonly HashSet<int> loadedRewarded = new HashSet<int>();

	public static ConsoliAds Instance
	{
		get
		{
			if (!instance)
			{
				var holder = new GameObject("ConsoliAds");
				DontDestroyOnLoad(holder);
				instance = holder.AddComponent<ConsoliAds>();
			}
			return instance;
		}
	}

	public void ShowBanner(int sceneIndex) => Debug.Log("Ad: banner " + sceneIndex + " shown");
	public void HideBanner() => Debug.Log("Ad: banner hidden");
	public void ShowInterstitial(int sceneIndex) => Debug.Log("Ad: interstitial " + sceneIndex + " shown");

	public void LoadRewarded(int sceneIndex)
	{
		loadedRewarded.Add(sceneIndex);
		Debug.Log("Ad: rewarded " + sceneIndex + " loaded");
	}

	public bool IsRewardedVideoAvailable(int sceneIndex) => loadedRewarded.Contains(sceneIndex);

	public void ShowRewardedVideo(int sceneIndex)
	{
		if (loadedRewarded.Remove(sceneIndex))
			Debug.Log("Ad: rewarded video " + sceneIndex + " shown");
	}
}

// Stands in for the GameAnalytics SDK, an analytics service: a design event is printed, not sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName) => Debug.Log("Design event: " + eventName);
		public static void NewDesignEvent(string eventName, float eventValue) => Debug.Log("Design event: " + eventName + " = " + eventValue);
	}
}

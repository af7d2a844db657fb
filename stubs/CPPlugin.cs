// Stands in for CPPlugin, a cross-promotion ad: its button is printed, not shown.
using UnityEngine;

public class CPPlugin : MonoBehaviour
{
	public static CPPlugin instance;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void ShowAdButton() => Debug.Log("Cross-promotion: ad button shown");
}

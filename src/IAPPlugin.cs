using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases: one instance, kept across scenes. A paid purchase raises onSuccess, which the
/// scene wires to InAppResults.onSuccess; a failed one is only logged.
/// </summary>
public class IAPPlugin : MonoBehaviour
{
	public static IAPPlugin instance;
	public MyEvents onSuccess = new MyEvents();

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void BuyProductID(string productId)
	{
		Store.InitiatePurchase(productId, args => onSuccess.Invoke(args), reason => Debug.Log("Purchase of " + productId + " failed: " + reason));
	}
}

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen fade: start() takes the overlay to black over fadeTime and back again, so a camera swap
/// made half a second after the call happens behind the black.
/// </summary>
public class FadeInOut : MonoBehaviour
{
	public Image fadeImage;
	public float fadeTime = 0.5f;

	public void start()
	{
		StopCoroutine("Fade");
		StartCoroutine("Fade");
	}

	IEnumerator Fade()
	{
		fadeImage.enabled = true;
		for (float t = 0; t < fadeTime; t += Time.deltaTime)
		{
			fadeImage.color = new Color(0, 0, 0, t / fadeTime);
			yield return null;
		}
		for (float t = fadeTime; t > 0; t -= Time.deltaTime)
		{
			fadeImage.color = new Color(0, 0, 0, t / fadeTime);
			yield return null;
		}
		fadeImage.enabled = false;
	}
}

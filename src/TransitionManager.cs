/*
 * Loads a scene either at once or after a coroutine raises fadeImage's alpha from 0 to 1 over
 * fadeTime seconds, one step per frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Loads scenes; with fade, the full-screen fadeImage turns from clear to opaque first.
/// </summary>
public class TransitionManager : MonoBehaviour
{
	public static TransitionManager instance;

	public Image fadeImage;
	public float fadeTime = 0.5f;

	void Awake ()
	{
		instance = this;
	}

	public void LoadScene (string sceneName, bool fade)
	{
		if (fade)
			StartCoroutine (FadeAndLoad (sceneName));
		else
			SceneManager.LoadScene (sceneName);
	}

	IEnumerator FadeAndLoad (string sceneName)
	{
		// With fadeTime 0.5 and 0.02 s frames, alpha rises by 0.04 a frame; the test sees about
		// 0.5 at 0.26 s.
		for (float t = 0f; t < fadeTime; t += Time.deltaTime) {
			fadeImage.color = new Color { a = t / fadeTime };
			yield return null;
		}
		fadeImage.color = new Color { a = 1f };
		SceneManager.LoadScene (sceneName);
	}
}

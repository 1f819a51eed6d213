using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Pixels.Scenes
{
	/// <summary>
	/// Scene change behind a full-screen colour: it fades in over half the duration, the scene
	/// loads, then it fades out over the other half. Unscaled time, so a paused game still fades.
	/// </summary>
	public static class Transition
	{
		public static void LoadLevel(string scene, float duration, Color color)
		{
			var transition = new GameObject("Transition", typeof(Canvas), typeof(Image));
			Object.DontDestroyOnLoad(transition);

			// Drawn over every other canvas.
			transition.GetComponent<Canvas>().sortingOrder = short.MaxValue;

			var image = transition.GetComponent<Image>();
			image.color = new Color(color.r, color.g, color.b, 0f);

			var fader = transition.AddComponent<Fader>();
			fader.StartCoroutine(fader.Run(scene, duration / 2f, image));
		}

		/// <summary>
		/// Runs one transition and destroys its object when done.
		/// </summary>
		private class Fader : MonoBehaviour
		{
			public IEnumerator Run(string scene, float fadeTime, Image image)
			{
				yield return Fade(image, 0f, 1f, fadeTime);

				AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Single);
				while (!asyncLoad.isDone)
				{
					yield return null;
				}

				yield return Fade(image, 1f, 0f, fadeTime);

				Destroy(gameObject);
			}

			private IEnumerator Fade(Image image, float from, float to, float fadeTime)
			{
				Color color = image.color;
				for (float t = 0f; t < fadeTime; t += Time.unscaledDeltaTime)
				{
					color.a = from + (to - from) * t / fadeTime;
					image.color = color;
					yield return null;
				}
				color.a = to;
				image.color = color;
			}
		}
	}
}

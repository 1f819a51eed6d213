using UnityEngine;

namespace Pixels.Scenes
{
	/// <summary>
	/// Front-end for triggering a transition for a specific scene.
	/// </summary>
	public class SceneTransition : MonoBehaviour
	{
		/// <summary>
		/// The default text is not a real scene, so each instance needs a scene chosen in the
		/// Inspector.
		/// </summary>
		[SceneName, SerializeField] private string scene = "<Insert scene name>";
		[SerializeField] private float duration = 1f;
		[SerializeField] private Color color = Color.black;

		/// <summary>
		/// Triggers a transition to the Scene set in the Inspector.
		/// </summary>
		public void PerformTransition()
		{
			Transition.LoadLevel(scene, duration, color);
		}
	}
}

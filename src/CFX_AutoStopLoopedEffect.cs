using UnityEngine;

/// <summary>
// Automatically stops the attached particle system after a specified duration
/// </summary>
[RequireComponent( typeof( ParticleSystem ) )]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	/// <summary>
	// How long the system plays until it stops
	/// </summary>
	public float effectDuration = 2.5f;

	/// <summary>
	// Counts down until time to stop
	/// </summary>
	private float timeLeft;

	/// <summary>
	// When the script is enabled, startup the clock
	/// </summary>
	void OnEnable()
	{
		//The time remaining before the effect is stopped
		timeLeft = effectDuration;
	}

	/// <summary>
	/// Counts down the time remaining before the effect is stopped, then stops it.
	/// </summary>
	void Update()
	{
		// Once timeLeft reaches zero or below it is no longer updated. Re-enabling the component
		// restarts the countdown.
		if( timeLeft > 0 )
		{
			timeLeft -= Time.deltaTime;
			if( timeLeft <= 0 )
			{
				//Stop emitting new particles
				GetComponent<ParticleSystem>().Stop( true );

				//Disable the script that moves the effect forward
				CFX_Demo_Translate translator = gameObject.GetComponent<CFX_Demo_Translate>();
				if( translator != null )
					translator.enabled = false;
			}
		}
	}

}

using UnityEngine;
using UnityEngine.Events;

public class CheckPointTrigger : MonoBehaviour {
	[Header("EVENTS")]
	[SerializeField]	
	private UnityEvent OnCheckPoint;
	bool canTrigger = true;

    private void OnTriggerEnter(Collider other)
    {
        // The bike component is looked up on the collider's parent; a collider without one is no bike.
        Motorcycle_Controller bike = other.transform.parent?.GetComponent<Motorcycle_Controller>();
        if (bike && canTrigger)
        {
            bike.lastCheckPoint = transform;

            if (Singleton<MXA_GamePlaySetUp>.Instance.scriptableLocal.GameMode == GameMode.TOURNAMENT)
            {
                Singleton<TextTimer>.Instance.ResetTime();
            }

            // Latched, so each checkpoint counts only once and driving back through it does
            // nothing.
            canTrigger = false;

            OnCheckPoint.Invoke();
        }
    }
}

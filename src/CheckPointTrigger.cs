using UnityEngine;
using UnityEngine.Events;

public class CheckPointTrigger : MonoBehaviour {
	[Header("EVENTS")]
	[SerializeField]	
	private UnityEvent OnCheckPoint;
	bool canTrigger = true;

    private void OnTriggerEnter(Collider other)
    {
        // The collider must have a parent, because the bike component is looked up on that parent.
        Motorcycle_Controller bike = other.transform.parent.GetComponent<Motorcycle_Controller>();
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

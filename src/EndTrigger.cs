/*
 * Finishes a level the first time a bike enters: it raises the static OnCompleteLevel event, calls
 * the bike's Win, and fires the Inspector-wired OnEnd event.
 */
using UnityEngine;
using UnityEngine.Events;
 
public class EndTrigger : MonoBehaviour {
	
	[Header("EVENTS")]
	[SerializeField]	
	private UnityEvent OnEnd;
    public delegate void onCompleteLevel();
    public static event onCompleteLevel OnCompleteLevel;

    bool canTrigger = true;

    private void OnTriggerEnter(Collider other)
    {
        Motorcycle_Controller bike = other.transform.parent?.GetComponent<Motorcycle_Controller>();
        if (bike && canTrigger)
        {
            if (OnCompleteLevel != null)
                OnCompleteLevel();

			bike.Win();
			canTrigger = false;
            OnEnd.Invoke();
        }
    }
}

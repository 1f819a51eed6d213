/*
 * A one-time pickup. The first bike to enter adds a fixed 50 to the score and the Inspector-set
 * trick amount, fires OnHelmetPick, and destroys the pickup.
 */
using UnityEngine;
using UnityEngine.Events;

public class HelmetTrigger : MonoBehaviour
{

    [Header("EVENTS")]
    [SerializeField]
    private UnityEvent OnHelmetPick;

    int score = 50;
    [SerializeField]
    int trick = 200;
    bool canTrigger = true;

    private void OnTriggerEnter(Collider other)
    {
        Motorcycle_Controller bike = other.transform.parent?.GetComponent<Motorcycle_Controller>();
        if (bike && canTrigger)
        {
            // Cleared first, so a second enter can't count the pickup again before the Destroy
            // takes effect.
            canTrigger = false;
            Singleton<TextScore>.Instance.AddScore(score);
            Singleton<SliderTrick>.Instance.IncrementTrick(trick);
            OnHelmetPick.Invoke();
            Destroy(gameObject);
        }
    }
}

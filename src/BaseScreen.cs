/*
 * Base for full screens that ScreenManager instantiates under its screen holder. Awake runs the
 * show sequence: it sets the Animator's "Shown" flag when one exists, enables input, then calls
 * OnShow. Hide reverses that, calls OnHide, and destroys the object destructionTime seconds later
 * so an exit animation can play first. ScreenManager reads Background to choose a background fade.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class BaseScreen : MonoBehaviour
{
    public Sprite Background { get { return background; } }

    [SerializeField]
    protected Sprite background = null;

    [SerializeField]
    protected float destructionTime = 1f;

    protected Animator animator = null;
    protected CanvasGroup canvasGroup = null;

    protected virtual void Awake()
    {
        animator = GetComponent<Animator>();

        canvasGroup = GetComponent<CanvasGroup>();

        if (animator != null)
        {
            animator.SetBool("Shown", true);
        }

        canvasGroup.interactable = true;

        canvasGroup.blocksRaycasts = true;

        OnShow();
    }

    public void Hide()
    {
        if (animator != null)
        {
            animator.SetBool("Shown", false);
        }

        canvasGroup.interactable = false;

        canvasGroup.blocksRaycasts = false;

        OnHide();

        // The wait runs on this object's own coroutine, so if the object is deactivated before it
        // ends, the coroutine stops and no Destroy happens.
        StartCoroutine(StartAutoDestruction());
    }

    public virtual void OnHide() { }

    public virtual void OnShow() { }

    private IEnumerator StartAutoDestruction()
    {
        yield return new WaitForSeconds(destructionTime);

        Destroy(gameObject);
    }
}

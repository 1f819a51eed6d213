/*
 * Base for UI overlays that ScreenManager keeps beside its screens. Awake sets the Animator's
 * "Shown" flag when an Animator is present and opens the CanvasGroup to input. Hide clears that
 * flag and blocks input but leaves the object in place. Subclasses answer VisibleInScreen for a
 * screen's runtime type, and ScreenManager uses the answer during each switch.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public abstract class BaseDecoration : MonoBehaviour
{
    public bool Interactable
    {
        get { return canvasGroup.interactable; }
        set
        {
            // Fetching the CanvasGroup here lets the setter work even if it runs before Awake.
            if (canvasGroup == null)
            { canvasGroup = GetComponent<CanvasGroup>(); }

            canvasGroup.interactable = value;
        }
    }

    protected bool Shown
    {
        get { return animator.GetBool("Shown"); }
    }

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
    }

    public void Hide()
    {
        if (animator != null)
        {
            animator.SetBool("Shown", false);
        }

        canvasGroup.interactable = false;

        canvasGroup.blocksRaycasts = false;
    }

    public abstract bool VisibleInScreen(Type screenType);
}

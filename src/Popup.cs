/*
 * Base popup. Awake wires the optional accept and close buttons to Accept and Close. Accept runs
 * the AcceptingAction hook, raises OnPopupAccept, then closes when closeOnAccept is set. Close
 * runs ClosingAction, raises OnPopupClose, drops the "Shown" flag and input, and destroys the
 * object half a second later. Both events start with an empty handler, so raising them needs no
 * null check.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class Popup : MonoBehaviour
{
    public event Action OnPopupAccept = () => { };
    public event Action OnPopupClose = () => { };

    [SerializeField] protected Animator popupPanelAnimator = null;
    [SerializeField] protected Button acceptButton = null;
    [SerializeField] protected Button closeButton = null;

    protected CanvasGroup canvasGroup = null;

    [Header("Common elements")]
    [SerializeField] protected bool closeOnAccept = true;

    public bool Shown
    {
        get { return popupPanelAnimator.GetBool("Shown"); }
        set { SetOpenedState(value); }
    }

    protected virtual void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();

        if (acceptButton != null)
        {
            acceptButton.onClick.AddListener(Accept);
        }

        if (closeButton != null)
        {
            closeButton.onClick.AddListener(Close);
        }
    }

    /// <summary>
    /// The panel animator is optional, but canvasGroup must already be set by Awake.
    /// </summary>
    protected void SetOpenedState(bool opened)
    {
        if (popupPanelAnimator != null)
        {
            popupPanelAnimator.SetBool("Shown", opened);
        }

        canvasGroup.blocksRaycasts = opened;
        canvasGroup.interactable = opened;
    }

    protected virtual void ClosingAction() { }

    protected virtual void AcceptingAction() { }

    public void UpdateShopScreen()
    {
        if (ShopScreen.me != null)
        {
            ShopScreen.me.SetUp();
        }
    }

    protected void Accept()
    {
        AcceptingAction();

        // Subscribers see the accept before any close, so they can still read the popup's state.
        OnPopupAccept();

        if (closeOnAccept)
        {
            Close();
        }
    }

    protected void Close()
    {
        ClosingAction();

        OnPopupClose();

        SetOpenedState(false);

        // The 0.5 s delay leaves time for the closing animation. The popup stays in the hierarchy
        // until then.
        Destroy(gameObject, 0.5f);
    }
}

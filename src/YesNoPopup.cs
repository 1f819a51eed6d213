/*
 * Two-button confirmation popup with title, caption and button label properties.
 * AcceptButtonAction and CancelButtonAction raise their own event, then OnResponse with true or
 * false, then Popup.Close, which adds OnPopupClose. They do not go through Popup.Accept, so they
 * trigger neither AcceptingAction nor OnPopupAccept.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class YesNoPopup : Popup
{
    [SerializeField]
    private TextMeshProUGUI title;

    [SerializeField]
    private TextMeshProUGUI caption;

    [SerializeField]
    private TextMeshProUGUI acceptLabel;

    [SerializeField]
    private TextMeshProUGUI cancelLabel;

    public event Action OnNegativeResponse = () => { };

    public event Action OnPositiveResponse = () => { };

    public event Action<bool> OnResponse = (a) => { };

    public string TitleText
    {
        get { return title.text; }
        set { title.text = value; }
    }

    public string CaptionText
    {
        get { return caption.text; }
        set { caption.text = value; }
    }

    public string PositiveButtonText
    {
        get { return acceptLabel.text; }
        set { acceptLabel.text = value; }
    }

    public string NegativeButtonText
    {
        get { return cancelLabel.text; }
        set { cancelLabel.text = value; }
    }

    public void AcceptButtonAction()
    {
        OnPositiveResponse();

        OnResponse(true);

        // All handlers run before Close. The object is then destroyed half a second later.
        Close();
    }

    public void CancelButtonAction()
    {
        OnNegativeResponse();

        OnResponse(false);

        Close();
    }
}

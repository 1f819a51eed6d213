/*
 * Single-button message popup. Its title, caption and button label properties read and write the
 * serialized TextMeshPro texts directly, and accepting and closing are inherited from Popup.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MessageBoxPopup : Popup
{
    [SerializeField]
    private TextMeshProUGUI title;

    [SerializeField]
    private TextMeshProUGUI caption;

    [SerializeField]
    private TextMeshProUGUI buttonLabel;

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

    public string ButtonText
    {
        get { return buttonLabel.text; }
        set { buttonLabel.text = value; }
    }
}

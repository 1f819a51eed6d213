using UnityEngine;

/// <summary>
/// Base of the panels PanelOpener instantiates; every open makes a new instance, so Close
/// destroys it.
/// </summary>
public class Panel : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides at once and destroys after half a second, as Popup.Close does.
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);

        Destroy(gameObject, 0.5f);
    }
}

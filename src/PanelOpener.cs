using UnityEngine;

/// <summary>
/// Add this class on buttons for show panels
/// </summary>
public class PanelOpener : MonoBehaviour
{
    public GameObject popupPrefab;
    protected Canvas m_canvas;

    [HideInInspector]
    public GameObject popup;

    protected void Awake() {
        // The scene needs an object named "Canvas" with a Canvas component. Otherwise GetComponent
        // runs on null and throws.
        m_canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
    }

    /// <summary>
    /// Actions to open popup
    /// </summary>
    public virtual void OpenPopup()
    {
        // Each call makes a new instance, and popup keeps only the latest one for ClosePopup.
        popup = Instantiate(popupPrefab);

        popup.SetActive(true);
        // false keeps the prefab's local layout under the canvas.
        popup.transform.SetParent(m_canvas.transform, false);
        popup.GetComponent<Panel>().Open();
    }

    /// <summary>
    /// Actions to close popup
    /// </summary>
    public virtual void ClosePopup()
    {
        if(popup)
           popup.GetComponent<Panel>().Close();
    }

}

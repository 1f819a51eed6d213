/*
 * Creates popups from a serialized prefab list inside a child canvas. They can be chosen by list
 * index, by runtime Type or by generic type, and for the type lookups the first matching prefab in
 * list order wins. Each created popup is parented to the canvas and passed to OnPopupOpen.
 * HasPopup and GetPopup look for live instances under the canvas. ShowPopupOnce keys a PlayerPrefs
 * entry per identifier, so each identifier opens at most one popup while that entry is stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Prefab("Managers/PopupManager", true)]
public class PopupManager : Singleton<PopupManager>
{
    public event Action<Popup> OnPopupOpen = (a) => { };

    [SerializeField] private Canvas childCanvas = null;
    [SerializeField] private List<Popup> popupWindowPrefabs = new List<Popup>();

    public bool HasPopup<T>() where T : Popup
    {
        // Only active children are searched. A popup that is closing stays active until its
        // delayed Destroy, so it still counts for up to 0.5 s.
        return childCanvas.GetComponentInChildren<T>() != null;
    }

    public T GetPopup<T>() where T : Popup
    {
        T popup = childCanvas.GetComponentInChildren<T>();

        return popup != null ? popup : null;
    }

    public Popup ShowPopup(int popupIndex)
    {
        // The index is not checked here. An out-of-range value throws from the List indexer.
        var popup = Instantiate(popupWindowPrefabs[popupIndex]);

        // Passing false keeps the prefab's local layout instead of its world position under the
        // canvas.
        popup.transform.SetParent(childCanvas.transform, false);

        OnPopupOpen(popup);

        return popup;
    }

    public Popup ShowPopup(Type type)
    {
        for (int i = 0; i < popupWindowPrefabs.Count; i++)
        {
            var popuptype = popupWindowPrefabs[i].GetComponent(type);

            // GetComponent(type) can match any component type, and the Popup check keeps only
            // Popup-derived matches.
            if (popuptype != null && popuptype is Popup)
            {
                var popup = Instantiate(popupWindowPrefabs[i]);

                popup.transform.SetParent(childCanvas.transform, false);

                OnPopupOpen(popup);

                return popup;
            }
        }

        Debug.LogWarningFormat("Tried to open popup of type {0}, but the prefab was not found.", type.Name);

        return null;
    }

    public T ShowPopup<T>() where T : Popup
    {
        if (popupWindowPrefabs.Count > 0)
        {
            for (int i = 0; i < popupWindowPrefabs.Count; i++)
            {
                var castedPopup = popupWindowPrefabs[i].GetComponent<T>();

                if (castedPopup != null)
                {
                    var popup = Instantiate(popupWindowPrefabs[i]);

                    popup.transform.SetParent(childCanvas.transform, false);

                    OnPopupOpen(popup);
                    // The caller gets the T component of the clone, which can differ from the root
                    // Popup component that was instantiated.
                    return popup.GetComponent<T>();
                }
            }
        }

        Debug.LogWarningFormat("Tried to open popup of type {0}, but the prefab was not found.", typeof(T).Name);

        return null;
    }

    public T ShowPopupOnce<T>(string identifier) where T : Popup
    {
        // For identifier "intro", the key is "PopupManager.OneTimePopups.intro".
        string playerPrefsKey = "PopupManager.OneTimePopups." + identifier;

        if (!PlayerPrefs.HasKey(playerPrefsKey))
        {
            // The key is written before showing. If no prefab matches, this call returns null and
            // so does every later call with the same identifier.
            PlayerPrefs.SetInt(playerPrefsKey, 1);
            return ShowPopup<T>();
        }

        return null;
    }
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AldaRix;
public class PanelRate : Panel
{
    [Header("URI")]
    [SerializeField] private string iosGameURI;    //App Store URI for iOS game
    [SerializeField] private List<Image> starImageList;

    private int stars = 5;

    private void OpenGameURI()
    {

        //using Application.identifier to get bundle id for both iOS and Android
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void SetActiveStarCount(int starCount)
    {
        stars = starCount;
        // First darken every star, then light stars up to starCount.
        for (int i = 0; i < starImageList.Count; i++)
        {
            starImageList[i].color = Color.black;
        }
        for (int i = 0; i < starImageList.Count; i++)
        {
            // starCount 2 lights two stars. A negative or too large value lights them all.
            if (i == starCount) { break; }
            starImageList[i].color = Color.white;
        }
    }

    /// <summary>
    /// Rate acction
    /// </summary>

    public void Rate()
    {
        // Ratings under 3 do nothing, and RateMeShown is set only after the store page opens.
        if (stars >= 3)
        {
            OpenGameURI();
            PlayerPrefs.SetInt("RateMeShown", 1);
        }


    }
}

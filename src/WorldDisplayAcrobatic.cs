using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stage entry of the freestyle list. Its button's persistent listener calls OnClick, which
/// makes this stage the selected one.
/// </summary>
public class WorldDisplayAcrobatic : MonoBehaviour
{
    [SerializeField] private ScriptableUser scriptableUser;

    [SerializeField] private TextMeshProUGUI title;
    [SerializeField] private Image preview;
    [SerializeField] private GameObject lockedIcon;
    [SerializeField] private List<Image> starImageList;

    private string stageName;

    public string Title { get { return title.text; } set { title.text = value; } }

    /// <summary>
    /// The first stars of the list are lit, the rest darkened; showStars false hides them all.
    /// </summary>
    public void SetUp(bool locked, bool showStars, int stars, Sprite preview, string stageName)
    {
        this.stageName = stageName;
        lockedIcon.SetActive(locked);
        for (int i = 0; i < starImageList.Count; i++)
        {
            starImageList[i].gameObject.SetActive(showStars);
            starImageList[i].color = i < stars ? Color.white : Color.black;
        }
        this.preview.sprite = preview;
    }

    public void OnClick()
    {
        scriptableUser.WorldData.SelectedStage = stageName;
    }
}

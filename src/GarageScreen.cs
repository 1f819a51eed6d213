/*
 * Garage screen for picking a rider and browsing bikes. Helm buttons built from
 * scriptableLocal.Riders select owned riders or open a purchase popup. NextBike steps swap a 3D
 * bike under bikeHolder, while SetBikeStats fills the stat and upgrade panels. ShowBike sets
 * currentBike and currentBikeIndex, which NextBike, SelectBike, OnBuyBikeClick and OnUpgradeClick
 * read. SetBikeStats stores the shown bike's upgrade levels in the public level fields for
 * OnUpgradeClick. Start must build the helm buttons before selecting the saved rider, and a
 * successful upgrade redraws the bike through the UpgradePopup event.
 */
using System.Linq;
using AldaRix;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class GarageScreen : BaseScreen
{
    /// <summary>
    /// Set in Start.
    /// </summary>
    public static GarageScreen me;
    public ScriptableUser scriptableUser;
    public ScriptableLocal scriptableLocal;

    public GameObject bikeHolder;
    public StatsDisplay bikestats;
    public Transform helmsContainer;
    public HelmSelectionPrefab helmButtonPrefab;
    public GameObject riderPreview;
    public TextMeshProUGUI bikeName;
    public TextMeshProUGUI riderName;
    public TextMeshProUGUI riderSurname;

    public UpgradesDisplay upgradesPanel;

    [Header("PANELS")]
    public PanelOpener panelbuyupgrade;
    public PanelOpener panelbuyBike;

    public PanelOpener panelbuyrider;

    /// <summary>
    /// Upgrade levels of the bike on show, copied from the saved bike data by SetBikeStats (0 for
    /// unowned bikes) and read by OnUpgradeClick.
    /// </summary>
    public int accelerationLevels;
    public int speedLevels;
    public int brakeLevels;
    public int handlinglevels;
    [SerializeField]
    int currentBikeIndex;
    /// <summary>
    /// Instance of the shown bike's prefab; ShowBike and DestroyItems destroy it before it is
    /// replaced or the screen is left.
    /// </summary>
    GameObject currentBike;
    public string greenColor = "#0CF552FF";
    void Start()
    {
        me = this;
        // The handler is removed in OnDestroy, since the static event would otherwise keep holding
        // and invoking this screen after it is destroyed.
        UpgradePopup.onUpgradeSuccess += ShowBikes;
        // SetSelectedRider looks helm buttons up by child name, so they must exist first.
        SetUpHelmsSelection();
        SetSelectedRider(scriptableUser.CustomizeData.SelectedRider);
        ShowBike(scriptableUser.CustomizeData.SelectedBike);
    }

    void OnDestroy() {
        UpgradePopup.onUpgradeSuccess -= ShowBikes;
    }

    void ShowBikes(string bike) { ShowBike(bike); }

    public void OnHelmButtonClick(string riderId)
    {
        // Buttons are named after their rider at creation, so Find maps the id to its button; a
        // visible lock icon means the rider is not among the user's riders.
        if (helmsContainer.Find(riderId).GetComponent<HelmSelectionPrefab>().lockedIcon.gameObject.activeSelf)
        {
            panelbuyrider.OpenPopup();
            panelbuyrider.popup.GetComponent<BuyRiderPopup>().SetUp(riderId);
        }
        else
        {
            SetSelectedRider(riderId);
        }
    }
    public void SetSelectedRider(string riderId)
    {
        // All helm fills go back to white and only the chosen one turns green, even if no rider
        // with this id exists in scriptableLocal.Riders.
        for (int i = 0; i < helmsContainer.childCount; i++)
        {
            helmsContainer.GetChild(i).GetComponent<HelmSelectionPrefab>().colorFill.color = Color.white;
        }
        helmsContainer.Find(riderId).GetComponent<HelmSelectionPrefab>().colorFill.color = Color.green;

        MXA_Rider rider = scriptableLocal.Riders.FirstOrDefault(r => r._name == riderId);
        if (rider != null)
        {
            scriptableUser.CustomizeData.SelectedRider = riderId;
            riderPreview.GetComponent<SkinnedMeshRenderer>().sharedMaterial = rider._material;
            // The rider name must have at least two space-separated words: the first is shown as
            // the name and the second as the surname, so any third word is not shown.
            riderName.text = rider._name.Split(' ')[0];
            riderSurname.text = rider._name.Split(' ')[1];
        }
    }
    public void SetUpHelmsSelection()
    {
        foreach (MXA_Rider rider in scriptableLocal.Riders)
        {
            var button = Instantiate(helmButtonPrefab, helmsContainer);
            button.helmImage.sprite = rider._potrait;
            button.riderIndex = rider._name;
            button.name = rider._name;
            // The lambda captures this iteration's button, so each click passes its own
            // riderIndex.
            button.GetComponent<Button>().onClick.AddListener(() => OnHelmButtonClick(button.riderIndex));
            // A rider counts as owned when MyRiders has an entry with the same RiderId; otherwise
            // the lock icon is shown.
            var riderData = scriptableUser.CustomizeData.MyRiders.FirstOrDefault(r => r.RiderId == rider._name);
            if(riderData != null) {
                button.lockedIcon.gameObject.SetActive(false);
            }
            else {
                button.lockedIcon.gameObject.SetActive(true);
            }
        }
    }
    public void NextBike(int index)
    {
        // A positive index steps backwards. Any result below 0 wraps to the last bike and any
        // result past the end wraps to the first. With 5 bikes, from bike 0 with index 1 the
        // result −1 shows bike 4, and from bike 4 with index −1 the result 5 shows bike 0.
        int show = currentBikeIndex - index;
        if (show < 0)
        {
            show = scriptableLocal.Bikes.Count - 1;
        }
        else if (show > scriptableLocal.Bikes.Count - 1)
        {
            show = 0;
        }
        ShowBike(scriptableLocal.Bikes.ElementAtOrDefault(show)._name);
    }

    public void ShowBike(string bikeId)
    {
        // The old model is destroyed even when bikeId matches no bike; in that case nothing is
        // shown, and currentBikeIndex and the stats stay as before.
        if (currentBike != null)
        {
            Destroy(currentBike);
        }
        MXA_Bike bike = scriptableLocal.Bikes.FirstOrDefault(b => b._name == bikeId);
        if (bike != null)
        {
            // The instance is reset to the holder's origin, rotation and unit scale, and the
            // bike's material goes onto every MeshRenderer, inactive children included.
            currentBike = Instantiate(bike._prefab, bikeHolder.transform);
            currentBike.transform.localPosition = Vector3.zero;
            currentBike.transform.localRotation = Quaternion.identity;
            currentBike.transform.localScale = Vector3.one;

            MeshRenderer[] renders = currentBike.GetComponentsInChildren<MeshRenderer>(true);
            for (int g = 0; g < renders.Length; g++)
            {
                renders[g].sharedMaterial = bike._material;
            }
            currentBikeIndex = scriptableLocal.Bikes.IndexOf(bike);
            SetBikeStats(bike);
        }
    }
    public void SelectBike()
    {
        // Only the label changes here; button colour and interactivity follow on the next
        // SetBikeStats call.
        LocalizedText text = bikestats.actionText1.GetComponent<LocalizedText>();
        text.ApplyTranslation("SELECTED");

        scriptableUser.CustomizeData.SelectedBike = scriptableLocal.Bikes.ElementAtOrDefault(currentBikeIndex)._name;
        scriptableUser.Save();
    }
    /// <summary>
    /// Fills the stats and upgrade panels for one bike in one of three states. If currently
    /// selected, the label reads SELECTED and the button is disabled. If owned, it reads SELECT and
    /// the button is enabled. If locked, the UNLOCK box is shown and the upgrade buttons are
    /// hidden.
    /// </summary>
    public void SetBikeStats(MXA_Bike bike)
    {
        bool isLocked = false;
        bikeName.text = bike._name;
        bikestats.bikePotrait.sprite = bike._potrait;
        bikestats.bikeSoftCost.text = bike._softCost.ToString();
        bikestats.bikeHardCost.text = bike._hardCost.ToString();

        LocalizedText txt1 = bikestats.actionText1.GetComponent<LocalizedText>();
        LocalizedText txt2 = bikestats.actionText2.GetComponent<LocalizedText>();

        if (scriptableUser.CustomizeData.SelectedBike == bike._name)
        {
            bikestats.actionBox1.gameObject.SetActive(true);
            bikestats.actionBox2.gameObject.SetActive(false);

            txt1.ApplyTranslation("SELECTED");
            bikestats.actionBox1.color = Color.white;
            bikestats.actionText1.color = Color.black;
            bikestats.actionBox1.GetComponent<Button>().interactable = false;


        }
        else if (scriptableUser.CustomizeData.MyBikes.FirstOrDefault(b => b.BikeId == bike._name) != null)
        {
            bikestats.actionBox1.gameObject.SetActive(true);
            bikestats.actionBox2.gameObject.SetActive(false);

            txt1.ApplyTranslation("SELECT");
            bikestats.actionBox1.GetComponent<Button>().interactable = true;
            bikestats.actionText1.color = Color.black;
        }
        else
        {
            bikestats.actionBox1.gameObject.SetActive(false);
            bikestats.actionBox2.gameObject.SetActive(true);
            txt2.ApplyTranslation("UNLOCK");
            isLocked = true;
        }

        bikestats.accelerationBar.value = bike._bikeAttributes.acceleration;
        bikestats.speedBar.value = bike._bikeAttributes.speed;
        bikestats.weightBar.value = bike._bikeAttributes.weight;
        bikestats.steerBar.value = bike._bikeAttributes.steer;

        // Unowned bikes have every level at 0.
        var bikeData = scriptableUser.CustomizeData.MyBikes.FirstOrDefault(b => b.BikeId == bike._name);
        if (bikeData != null)
        {
            accelerationLevels = bikeData.AccelerationLevel;
            speedLevels = bikeData.SpeedLevel;
            brakeLevels = bikeData.BrakeLevel;
            handlinglevels = bikeData.HandlingLevel;
        }
        else
        {
            accelerationLevels = 0;
            speedLevels = 0;
            brakeLevels = 0;
            handlinglevels = 0;
        }

        // The extra bar is 0 at level 0. Otherwise it is the base plus 0.02 per acceleration
        // level, or 0.033 per level for the other parts, so a speed base of 0.5 at level 3 shows
        // 0.599. brakeLevels drives the weight bars and weight prices.
        bikestats.accelerationAdd.value = accelerationLevels == 0 ? 0 : bikestats.accelerationBar.value + (0.02f * accelerationLevels);
        bikestats.speedBarAdd.value = speedLevels == 0 ? 0 : bikestats.speedBar.value + (0.033f * speedLevels);
        bikestats.weightAdd.value = brakeLevels == 0 ? 0 : bikestats.weightBar.value + (0.033f * brakeLevels);
        bikestats.steerAdd.value = handlinglevels == 0 ? 0 : bikestats.steerBar.value + (0.033f * handlinglevels);

        string prefix = "LV.";
        // Levels are stored from 0 but shown from 1, so level 0 reads LV.1.
        upgradesPanel.accelerationLevel.text = prefix + (accelerationLevels + 1);
        upgradesPanel.speedLevel.text = prefix + (speedLevels + 1);
        upgradesPanel.weightLevel.text = prefix + (brakeLevels + 1);
        upgradesPanel.steerLevel.text = prefix + (handlinglevels + 1);

        if (!isLocked)
        {
            // Upgrade buttons are hidden at level 9 or above.
            upgradesPanel.speedUpgradeButton.SetActive(speedLevels >= 9 ? false : true);
            upgradesPanel.accelerationUpgradeButton.SetActive(accelerationLevels >= 9 ? false : true);
            upgradesPanel.weightUpgradeButton.SetActive(brakeLevels >= 9 ? false : true);
            upgradesPanel.steerUpgradeButton.SetActive(handlinglevels >= 9 ? false : true);
        }
        else
        {
            upgradesPanel.speedUpgradeButton.SetActive(false);
            upgradesPanel.accelerationUpgradeButton.SetActive(false);
            upgradesPanel.weightUpgradeButton.SetActive(false);
            upgradesPanel.steerUpgradeButton.SetActive(false);
        }

        // The upgrade bar fills 0.1 per level and the extra bar one step further, clamped at 1, so
        // level 9 shows 0.9 and 1.0.
        upgradesPanel.speedBar.value = 0.1f * speedLevels;
        upgradesPanel.speedBarAdd.value = Mathf.Clamp(upgradesPanel.speedBar.value + 0.1f, 0, 1);
        // Price lists are indexed by current level; past the last entry (a maxed part) no price
        // is shown.
        upgradesPanel.speedSoftCost.text = bike.speedPrices.ElementAtOrDefault(speedLevels)?._softCost.ToString();
        upgradesPanel.speedHardCost.text = bike.speedPrices.ElementAtOrDefault(speedLevels)?._hardCost.ToString();

        upgradesPanel.accelerationBar.value = 0.1f * accelerationLevels;
        upgradesPanel.accelerationAdd.value = Mathf.Clamp(upgradesPanel.accelerationBar.value + 0.1f, 0, 1);
        upgradesPanel.accelerationSoftCost.text = bike.accelerationPrices.ElementAtOrDefault(accelerationLevels)?._softCost.ToString();
        upgradesPanel.accelerationHardCost.text = bike.accelerationPrices.ElementAtOrDefault(accelerationLevels)?._hardCost.ToString();

        upgradesPanel.weightBar.value = 0.1f * brakeLevels;
        upgradesPanel.weightAdd.value = Mathf.Clamp(upgradesPanel.weightBar.value + 0.1f, 0, 1);
        upgradesPanel.weightSoftCost.text = bike.weightPrices.ElementAtOrDefault(brakeLevels)?._softCost.ToString();
        upgradesPanel.weightHardCost.text = bike.weightPrices.ElementAtOrDefault(brakeLevels)?._hardCost.ToString();

        upgradesPanel.steerBar.value = 0.1f * handlinglevels;
        upgradesPanel.steerAdd.value = Mathf.Clamp(upgradesPanel.steerBar.value + 0.1f, 0, 1);
        upgradesPanel.steerSoftCost.text = bike.steerPrices.ElementAtOrDefault(handlinglevels)?._softCost.ToString();
        upgradesPanel.steerHardCost.text = bike.steerPrices.ElementAtOrDefault(handlinglevels)?._hardCost.ToString();

    }
    public void OnBuyBikeClick()
    {
        panelbuyBike.OpenPopup();
        // Opens the purchase popup for the bike currently on show.
        panelbuyBike.popup.GetComponent<BuyBikePopup>().SetUp(scriptableLocal.Bikes.ElementAtOrDefault(currentBikeIndex)._name);
    }
    public void OnUpgradeClick(int upgradeId)
    {
        // Ids 1 to 4 pick the speed, acceleration, handling and brake levels; any other id passes
        // level 0. The same int is cast to BikeParts, so the popup receives the part id together
        // with the level picked here.
        int lvl = 0;
        switch (upgradeId)
        {
            case 2:
                lvl = accelerationLevels;
                break;
            case 1:
                lvl = speedLevels;
                break;
            case 3:
                lvl = handlinglevels;
                break;
            case 4:
                lvl = brakeLevels;
                break;
            default:
                break;
        }
        panelbuyupgrade.OpenPopup();
        panelbuyupgrade.popup.GetComponent<UpgradePopup>().SetUp((BikeParts)upgradeId, scriptableLocal.Bikes.ElementAtOrDefault(currentBikeIndex)._name, lvl);
    }
    public void OnBackButtonClicked()
    {
        // Destroys the bike and the rider preview before switching to MainScreen.
        DestroyItems();
        ScreenManager.Instance.ShowScreen<MainScreen>();
    }
    /// <summary>
    /// Removes the shown bike instance and the rider preview object.
    /// </summary>
    public void DestroyItems()
    {
        // Object to be Destroyed
        if (currentBike != null)
        {
            Destroy(currentBike);
        }
        Destroy(riderPreview.gameObject);

    }
}

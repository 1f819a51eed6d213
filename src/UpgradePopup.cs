using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Popup offering the next level of one part of the bike named in SetUp for coins (soft) or golds
/// (hard).
/// </summary>
public class UpgradePopup : Panel
{
    /// <summary>
    /// Raised with the bike name after a bought upgrade is saved.
    /// </summary>
    public static event Action<string> onUpgradeSuccess = (a) => { };

    public ScriptableLocal scriptableLocal;
    public ScriptableUser scriptableUser;

    private BikeParts part;
    private string bikeIdToUpgrade;
    private MXA_BikeAttributesPrices price;

    public TextMeshProUGUI title;
    public TextMeshProUGUI caption;
    public TextMeshProUGUI softCost;
    public TextMeshProUGUI hardCost;

    [Header("EVENTS")]
    [SerializeField]
    UnityEvent onNoCurrencies;

    /// <summary>
    /// The price lists are indexed by the current level, as the garage shows them.
    /// </summary>
    public void SetUp(BikeParts part, string bikeIdToUpgrade, int level)
    {
        this.part = part;
        this.bikeIdToUpgrade = bikeIdToUpgrade;

        caption.text = bikeIdToUpgrade;

        MXA_Bike bike = scriptableLocal.Bikes.FirstOrDefault(b => b._name == bikeIdToUpgrade);
        price = Prices(bike).ElementAtOrDefault(level);

        softCost.text = price._softCost.ToString();
        hardCost.text = price._hardCost.ToString();
    }

    public void OnClickBuyHard()
    {
        if (scriptableUser.Currencies.Golds >= price._hardCost)
        {
            LevelUp();
            scriptableUser.Currencies.Golds -= price._hardCost;
            scriptableUser.Save();
            onUpgradeSuccess(bikeIdToUpgrade);
        }
        else
        {
            onNoCurrencies.Invoke();
        }
        Close();
    }

    public void OnClickBuySoft()
    {
        if (scriptableUser.Currencies.Coins >= price._softCost)
        {
            LevelUp();
            scriptableUser.Currencies.Coins -= price._softCost;
            scriptableUser.Save();
            onUpgradeSuccess(bikeIdToUpgrade);
        }
        else
        {
            onNoCurrencies.Invoke();
        }
        Close();
    }

    /// <summary>
    /// Handling is priced by steerPrices and brake by weightPrices.
    /// </summary>
    private List<MXA_BikeAttributesPrices> Prices(MXA_Bike bike)
    {
        switch (part)
        {
            case BikeParts.acceleration:
                return bike.accelerationPrices;
            case BikeParts.handling:
                return bike.steerPrices;
            case BikeParts.brake:
                return bike.weightPrices;
            default:
                return bike.speedPrices;
        }
    }

    private void LevelUp()
    {
        BikeData bike = scriptableUser.CustomizeData.MyBikes.FirstOrDefault(b => b.BikeId == bikeIdToUpgrade);
        switch (part)
        {
            case BikeParts.speed:
                bike.SpeedLevel++;
                break;
            case BikeParts.acceleration:
                bike.AccelerationLevel++;
                break;
            case BikeParts.handling:
                bike.HandlingLevel++;
                break;
            case BikeParts.brake:
                bike.BrakeLevel++;
                break;
        }
    }
}

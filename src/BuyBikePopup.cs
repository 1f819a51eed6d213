/*
 * Popup for buying a bike, which is looked up by name in the local catalogue and paid for from the
 * user's gold or coins. SetUp has to run before either buy handler, because it stores the id and
 * resolves the bike that both handlers check. A purchase the user can afford records the bike as
 * owned, updates the garage screen if there is one, deducts the cost and saves. One the user
 * cannot afford raises onNoCurrencies instead, and the popup closes in both cases.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;


public class BuyBikePopup : Panel
{
    public ScriptableLocal scriptableLocal;
    public ScriptableUser scriptableUser;

    private string bikeIdToBuy;

    public TextMeshProUGUI title;
    public TextMeshProUGUI caption;
    public TextMeshProUGUI softCost;
    public TextMeshProUGUI hardCost;

    [SerializeField]
    MXA_Bike bike;

    [Header("EVENTS")]
    [SerializeField]
    UnityEvent onNoCurrencies;

    public void OnBackButtonClicked()
    {
        ScreenManager.Instance.ShowPreviousScreen();
    }

    /// <summary>
    /// The id is matched against _name and shown raw as the caption.
    /// </summary>
    public void SetUp(string bikeIdToBuy)
    {
        this.bikeIdToBuy = bikeIdToBuy;
        caption.text = bikeIdToBuy;

        // FirstOrDefault leaves bike null when no name matches; no costs are shown then, and the
        // buy handlers return without closing.
        bike = scriptableLocal.Bikes.FirstOrDefault(b => b._name == bikeIdToBuy);

        softCost.text = bike?._softCost.ToString();
        hardCost.text = bike?._hardCost.ToString();
    }

    public void OnClickBuyHard()
    {
        if (bike != null)
        {
            // Because the check is >=, an exact balance is enough: 500 gold buys a 500-gold bike
            // and leaves 0.
            if (scriptableUser.Currencies.Golds >= bike._hardCost)
            {
                // The bike is added before the garage calls, so SelectBike and SetBikeStats run
                // with it already in MyBikes.
                scriptableUser.CustomizeData.MyBikes.Add(new BikeData(bikeIdToBuy));

                if (GarageScreen.me != null)
                {
                    GarageScreen.me.SelectBike();
                    GarageScreen.me.SetBikeStats(bike);
                }
                // The deduction comes after the garage update, and Save runs last so the stored
                // data holds both the new bike and the lower balance.
                scriptableUser.Currencies.Golds -= bike._hardCost;
                scriptableUser.Save();
            }
            else
            {
                onNoCurrencies.Invoke();
            }
            Close();
        }

    }

    public void OnClickBuySoft()
    {
        if (bike != null)
        {
            // Follows the same steps as the gold path, but checks and deducts Coins against the
            // soft cost.
            if (scriptableUser.Currencies.Coins >= bike._softCost)
            {
                scriptableUser.CustomizeData.MyBikes.Add(new BikeData(bikeIdToBuy));

                if (GarageScreen.me != null)
                {
                    GarageScreen.me.SelectBike();
                    GarageScreen.me.SetBikeStats(bike);
                }
                scriptableUser.Currencies.Coins -= bike._softCost;
                scriptableUser.Save();
            }
            else
            {
                onNoCurrencies.Invoke();
            }
            Close();
        }

    }
}

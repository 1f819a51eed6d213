/*
 * Popup for buying a rider, which is found by name in the local rider list and paid for with the
 * user's gold or coins. SetUp stores the id and resolves the rider, and it has to come before the
 * buy handlers, which do nothing while the rider is null. A purchase the user can afford adds the
 * rider to the owned list, hides its locked icon in the garage's helm list if a garage screen
 * exists, deducts the cost and saves. Otherwise onNoCurrencies fires, and the popup closes either
 * way.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
 

public class BuyRiderPopup : Panel
{
    public ScriptableLocal scriptableLocal;
    public ScriptableUser scriptableUser;

    public TextMeshProUGUI title;
    public TextMeshProUGUI caption;
    public TextMeshProUGUI softCost;
    public TextMeshProUGUI hardCost;

    string riderIdToBuy;

    [SerializeField]
    MXA_Rider rider;

    [Header("EVENTS")]
    [SerializeField]
    UnityEvent onNoCurrencies;

    public void OnBackButtonClicked()
    {
        ScreenManager.Instance.ShowPreviousScreen();
    }

    public void SetUp( string riderIdToBuy)
    {
        this.riderIdToBuy  = riderIdToBuy;
        caption.text = riderIdToBuy;

        // Null when no rider has that name; no costs are shown then, and the buy handlers return
        // without closing.
        rider = scriptableLocal.Riders.FirstOrDefault(b => b._name == riderIdToBuy);

        softCost.text = rider?._softCost.ToString();
        hardCost.text = rider?._hardCost.ToString();
    }

    public void OnClickBuyHard()
    {
        if (rider != null)
        {
            // Because the check is >=, a balance exactly equal to the hard cost is enough.
            if (scriptableUser.Currencies.Golds >= rider._hardCost)
            {
                scriptableUser.CustomizeData.MyRiders.Add(new RiderData(riderIdToBuy));

                if (GarageScreen.me != null)
                {                  
                    // Transform.Find looks for a direct child named exactly like the rider id, so
                    // this relies on the helm entries being named after riders.
                    GarageScreen.me.helmsContainer.Find(riderIdToBuy).GetComponent<HelmSelectionPrefab>().lockedIcon.gameObject.SetActive(false);
                }
                scriptableUser.Currencies.Golds -= rider._hardCost;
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
        if (rider != null)
        {
            // Follows the same steps as the gold path, but uses Coins and the soft cost.
            if (scriptableUser.Currencies.Coins >= rider._softCost)
            {
                scriptableUser.CustomizeData.MyRiders.Add(new RiderData(riderIdToBuy));

                if (GarageScreen.me != null)
                {
                    GarageScreen.me.helmsContainer.Find(riderIdToBuy).GetComponent<HelmSelectionPrefab>().lockedIcon.gameObject.SetActive(false);
                }
                scriptableUser.Currencies.Coins -= rider._softCost;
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

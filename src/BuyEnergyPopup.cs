/*
 * Popup that sells energy for either currency, with the amount and prices passed in through SetUp
 * and the balances kept in OWDataStorage's saved data. Each buy handler adds energy and deducts
 * the cost only when the balance covers it. Either way it then refreshes the shop screen and
 * closes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BuyEnergyPopup : Popup
{
    public int quantity,softC,hardC;

    public TextMeshProUGUI title;
    public TextMeshProUGUI caption;
    public TextMeshProUGUI softCost;
    public TextMeshProUGUI hardCost;

    public void OnBackButtonClicked()
    {
        ScreenManager.Instance.ShowPreviousScreen();
    }

    public void SetUp(int quantity, int softC, int hardC)
    {
        this.quantity = quantity; this.softC = softC; this.hardC = hardC;
        // Only the exact code "es" gets the Spanish title and every other value gets English; with
        // quantity 5 the English title reads "Buy5X of energy".
        title.text = OWDataStorage.Instance.SavedData.language == "es" ? "Comprar" + quantity + "X energía" : "Buy" + quantity + "X of energy";
        caption.text = string.Empty;

        softCost.text = softC.ToString();
        hardCost.text = hardC.ToString();
    }

    public void OnClickBuyHard()
    {
        if (OWDataStorage.Instance.SavedData.hardCurrency >= hardC)
        {
            OWDataStorage.Instance.SavedData.energy += quantity;
            OWDataStorage.Instance.SavedData.hardCurrency -= hardC; 
        }
        UpdateShopScreen();
        Close();
    }

    public void OnClickBuySoft()
    {
        if (OWDataStorage.Instance.SavedData.softCurrency >= softC)
        {
            OWDataStorage.Instance.SavedData.energy += quantity;
            OWDataStorage.Instance.SavedData.softCurrency -= softC;
        }
        UpdateShopScreen();
        Close();
    }
}

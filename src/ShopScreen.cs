using TMPro;
using UnityEngine;

/// <summary>
/// Shop: shows the OWDataStorage wallet and sells the energy pack set on the screen through
/// BuyEnergyPopup, which refreshes this screen through me.
/// </summary>
public class ShopScreen : BaseScreen
{
    public static ShopScreen me;

    [SerializeField] private TextMeshProUGUI energyText;
    [SerializeField] private TextMeshProUGUI softCurrencyText;
    [SerializeField] private TextMeshProUGUI hardCurrencyText;

    [Header("ENERGY PACK")]
    [SerializeField] private int energyQuantity;
    [SerializeField] private int energySoftCost;
    [SerializeField] private int energyHardCost;

    void Start()
    {
        me = this;
        SetUp();
    }

    public void SetUp()
    {
        energyText.text = OWDataStorage.Instance.SavedData.energy.ToString();
        softCurrencyText.text = OWDataStorage.Instance.SavedData.softCurrency.ToString();
        hardCurrencyText.text = OWDataStorage.Instance.SavedData.hardCurrency.ToString();
    }

    public void OnBuyEnergyButtonClicked()
    {
        PopupManager.Instance.ShowPopup<BuyEnergyPopup>().SetUp(energyQuantity, energySoftCost, energyHardCost);
    }
}

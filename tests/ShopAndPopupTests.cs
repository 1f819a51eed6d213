/*
 * Tests the shop's energy purchases against a stored wallet, and the popup manager's ways of
 * opening, reporting on and closing popups. Saved state is seeded through PlayerPrefs before
 * StartGame and read back with OnDisk. Screen text comes from the strings that Run and Report
 * return.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShopAndPopupTests : GameTest
{
    [Fact]
    public void ShopShowsStoredWallet_BuyEnergySoftAndHard_SpanishTitle_Refreshes()
    {
        // Seeding before StartGame makes the shop open with 1 energy, 600 coins, 7 golds and
        // Spanish text.
        PlayerPrefs.SetString("OW_DATA", "{\"language\":\"es\",\"hardCurrency\":7,\"softCurrency\":600,\"energy\":1}");
        StartGame();
        Assert.Contains("Energy: 1\nShopCoins: 600\nShopGolds: 7\n", Run("click Shop", "wait 1"));
        Assert.Contains("EnergyTitle: Comprar5X energía\n", Run("click BuyEnergy"));
        // Soft purchase: 5 energy for 500 coins, giving 1 + 5 = 6 energy and 600 - 500 = 100
        // coins.
        Assert.Contains("Energy: 6\nShopCoins: 100\nShopGolds: 7\n", Run("click BuySoft"));
        // Hard purchase: 5 energy for 5 golds, giving 6 + 5 = 11 energy and 7 - 5 = 2 golds.
        Assert.Contains("Energy: 11\nShopCoins: 100\nShopGolds: 2\n", Run("click BuyEnergy", "click BuyHard"));
        Assert.Contains("Energy: 11\nShopCoins: 100\nShopGolds: 2\n", Run("click BuyEnergy", "click BuyHard")); // too little: nothing
        Run("wait 0.6");
        Assert.Null(Find<BuyEnergyPopup>());
        // Pausing the app writes the wallet back to OW_DATA.
        Host.SendToAll("OnApplicationPause", true);
        Assert.Contains("\"energy\":11", OnDisk("OW_DATA"));
        Clean();
    }

    [Fact]
    public void PopupsByIndexTypeGeneric_Texts_Responses_Events_DestroyedOnClose()
    {
        StartGame();
        var popups = PopupManager.Instance;
        // Index 2 opens the message box, and the manager then returns that same popup by type.
        var box = (MessageBoxPopup)popups.ShowPopup(2);
        box.TitleText = "Saved";
        var events = new List<string>();
        box.OnPopupAccept += () => events.Add("accept");
        box.OnPopupClose += () => events.Add("close");
        Assert.Same(box, popups.GetPopup<MessageBoxPopup>());
        Assert.Contains("MessageTitle: Saved\n", Report());
        Run("click OK");
        ((YesNoPopup)popups.ShowPopup(typeof(YesNoPopup))).OnResponse += a => events.Add(a ? "yes" : "no");
        Run("click No");
        popups.ShowPopup<YesNoPopup>().OnResponse += a => events.Add(a ? "yes" : "no");
        Run("click Yes", "wait 0.6");
        // OK fires accept and then close, and each yes/no popup reports its answer in the order
        // clicked.
        Assert.Equal(new[] { "accept", "close", "no", "yes" }, events);
        Assert.False(popups.HasPopup<MessageBoxPopup>() || popups.HasPopup<YesNoPopup>()); // destroyed
        Clean();
    }

    [Fact]
    public void ShowPopupOnce_SecondCallGivesNull_KeyPersistsAcrossRuns()
    {
        StartGame();
        Assert.NotNull(PopupManager.Instance.ShowPopupOnce<SettingsPopup>("welcome"));
        Assert.Null(PopupManager.Instance.ShowPopupOnce<SettingsPopup>("welcome"));
        // The shown key is stored as "1" under a prefixed name that outlasts Host.Reset, so after
        // a restart "welcome" stays blocked while a new key still shows.
        Assert.Equal("1", OnDisk("PopupManager.OneTimePopups.welcome"));
        Host.Reset();
        Scenes.Register();
        StartGame();
        Assert.Null(PopupManager.Instance.ShowPopupOnce<SettingsPopup>("welcome"));
        Assert.NotNull(PopupManager.Instance.ShowPopupOnce<SettingsPopup>("other"));
        Clean();
    }
}

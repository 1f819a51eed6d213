/*
 * Covers the garage screen reached from the main menu: the stats page with levels, bars and
 * upgrade prices, paging and selecting bikes, and buying bikes, riders and upgrades with coins or
 * golds. Each purchase is checked in three places: the wallet, the owned lists and the JSON saved
 * under DATA. A refused purchase must change nothing and send the player to the shop.
 */
using System.Linq;
using AldaRix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    static GarageScreen Garage => GarageScreen.me;

    [Fact]
    public void GarageShowsBikeStatsLevelsPrices_BoxStates_NextWraps_SelectSaves()
    {
        StartGame();
        // Owning a second bike at speed level 2 gives Next a bike that is owned but not selected.
        User.CustomizeData.MyBikes.Add(new BikeData("Viper 450") { SpeedLevel = 2 });
        var lines = ToGarage();
        Assert.Contains("BikeName: Falcon 250\n", lines);
        Assert.Contains("SelectLabel: SELECTED\n", lines);
        Assert.Contains("SpeedSoft: 100\n", lines);
        Assert.Equal((0.45f, 0.5f), (Garage.bikestats.speedBar.value, Garage.bikestats.accelerationBar.value));
        // The first action box cannot be pressed for the bike that is already selected.
        Assert.False(Garage.bikestats.actionBox1.GetComponent<Button>().interactable);
        lines = Run("click Next");
        Assert.Contains("SelectLabel: SELECT\n", lines); // owned, not selected
        // Levels show one higher than stored, so stored level 2 reads LV.3, and the price shown is
        // the one at index 2.
        Assert.Contains("SpeedLevel: LV.3\n", lines);
        Assert.Contains("SpeedSoft: 600\n", lines); // the price of level 2
        Assert.Equal(0.2f, Garage.upgradesPanel.speedBar.value, 3);
        Assert.Contains("BikeName: Falcon 250\n", Run("click Next")); // wraps
        Run("click Prev", "click Select");
        Assert.Contains("\"selectedBike\":\"Viper 450\"", OnDisk("DATA"));
        LanguageManager.ActiveLanguage = SystemLanguage.Spanish;
        Assert.Contains("SelectLabel: SELECCIONADA", Texts());
        // With the tenth price removed, nine are left, so stored level 9 has no price and shows as
        // the top level, LV.10.
        Local.Bikes[0].speedPrices.RemoveAt(9); // a price for each level that can be bought
        User.CustomizeData.MyBikes[0].SpeedLevel = 9;
        Assert.Contains("SpeedLevel: LV.10\n", Run("click Next")); // maxed: no price
        Clean();
    }

    [Fact]
    public void HelmetPerRider_LockedOpensBuyRider_OwnedSelectsWithNames()
    {
        StartGame();
        ToGarage();
        var helmets = Garage.helmsContainer.GetComponentsInChildren<HelmSelectionPrefab>();
        // Helmets are named after the riders in this order. Only the unowned rider is locked, and
        // the selected one has a green fill.
        Assert.Equal(new[] { "Jack Stone", "Maria Cruz" }, helmets.Select(h => h.name));
        Assert.Equal(new[] { false, true }, helmets.Select(h => h.lockedIcon.gameObject.activeSelf));
        Assert.Equal(Color.green, helmets[0].colorFill.color);
        Assert.Contains("BuyRiderPopupCaption: Maria Cruz\n", Run("click Maria Cruz"));
        // Leaving the garage lets ToGarage rebuild it after the rider is added, so the helmet
        // reflects ownership.
        Run("click Close", "click Back", "wait 1");
        User.CustomizeData.MyRiders.Add(new RiderData("Maria Cruz"));
        ToGarage();
        var lines = Run("click Maria Cruz");
        // Selecting an owned rider splits the full name into first name and surname, saves the
        // choice and swaps the preview's material.
        Assert.Contains("RiderName: Maria\nRiderSurname: Cruz\n", lines);
        Assert.Equal("Maria Cruz", User.CustomizeData.SelectedRider);
        Assert.Equal("Maria Cruz Suit", Garage.riderPreview.GetComponent<SkinnedMeshRenderer>().sharedMaterial.name);
        Clean();
    }

    [Fact]
    public void BuyBikeWithCoins_OwnedPaidSelectedSaved()
    {
        StartGame();
        ToGarage();
        // The second bike costs 2000 coins or 50 golds.
        Assert.Contains("SoftCost: 2000\nHardCost: 50\n", Run("click Next", "click Unlock"));
        var lines = Run("click BuySoft");
        // 3000 coins minus 2000 leaves 1000, and the bike becomes selected as soon as it is
        // bought.
        Assert.Contains("Coins: 1000\n", lines);
        Assert.Contains("SelectLabel: SELECTED\n", lines);
        Assert.Contains(User.CustomizeData.MyBikes, b => b.BikeId == "Viper 450");
        Assert.Contains("\"coins\":1000", OnDisk("DATA"));
        Assert.Contains("{\"bikeId\":\"Viper 450\"", OnDisk("DATA"));
        Clean();
    }

    [Fact]
    public void BuyRiderWithGolds_OwnedPaidSaved_HelmetUnlocks()
    {
        StartGame();
        User.Currencies.Golds = 40;
        ToGarage();
        Run("click Maria Cruz", "click BuyHard");
        // 40 golds minus the rider's price of 30 leaves 10, the helmet unlocks and the popup
        // closes.
        Assert.Equal(10, User.Currencies.Golds);
        Assert.False(Garage.helmsContainer.Find("Maria Cruz").GetComponent<HelmSelectionPrefab>().lockedIcon.gameObject.activeSelf);
        Assert.Contains("{\"riderId\":\"Maria Cruz\"}", OnDisk("DATA"));
        Assert.Null(Find<BuyRiderPopup>());
        Clean();
    }

    [Fact]
    public void UpgradeShowsNextPrice_BoughtLevelsUpPaysSavesRedraws()
    {
        StartGame();
        ToGarage();
        Assert.Contains("SoftCost: 100\nHardCost: 1\n", Run("click SpeedUpgrade"));
        var lines = Run("click BuySoft");
        // Paying 100 of 3000 coins leaves 2900 and stores speed level 1, shown as LV.2 with the
        // next price of 200.
        Assert.Contains("SpeedLevel: LV.2\n", lines);
        Assert.Contains("SpeedSoft: 200\n", lines);
        Assert.Contains("Coins: 2900\n", lines);
        Assert.Contains("\"speedLevel\":1", OnDisk("DATA"));
        Assert.Contains("SoftCost: 90\nHardCost: 1\n", Run("click SteerUpgrade")); // handling: steer prices
        Run("click BuyHard");
        // Paying the 1-gold price takes golds from 20 to 19 and raises handling to level 1.
        Assert.Equal((1, 19), (User.CustomizeData.MyBikes[0].HandlingLevel, User.Currencies.Golds));
        Assert.Contains("SoftCost: 80\n", Run("click WeightUpgrade")); // brake: weight prices
        Clean();
    }

    [Fact]
    public void TooLittleCurrency_BikeRiderUpgradeBuyNothing_AndGoToShop()
    {
        StartGame();
        // 50 coins and 0 golds are below every price these steps meet.
        User.Currencies.Coins = 50;
        User.Currencies.Golds = 0;
        ToGarage();
        Assert.Contains("== Menu | screen ShopScreen", Run("click Next", "click Unlock", "click BuySoft", "wait 1"));
        Assert.Single(User.CustomizeData.MyBikes);
        ToGarageFromShop();
        Assert.Contains("== Menu | screen ShopScreen", Run("click Maria Cruz", "click BuyHard", "wait 1"));
        Assert.Single(User.CustomizeData.MyRiders);
        ToGarageFromShop();
        Assert.Contains("== Menu | screen ShopScreen", Run("click SpeedUpgrade", "click BuySoft", "wait 1"));
        // After three refused purchases, the level, coins and golds are unchanged, and no panel is
        // left open.
        Assert.Equal((0, 50, 0), (User.CustomizeData.MyBikes[0].SpeedLevel, User.Currencies.Coins, User.Currencies.Golds));
        Assert.Null(Find<Panel>());
        Clean();
    }

    /// <summary>
    /// Back from the shop must land on the garage again, so each refused purchase starts from the
    /// garage.
    /// </summary>
    static void ToGarageFromShop() => Assert.Contains("== Menu | screen GarageScreen", Run("click Back", "wait 1"));
}

/*
 * Checks the main menu's shop against the test server. OpenShop builds the menu with a chosen coin
 * balance, opens the shop and waits for StorePopUp. Server state is read through Me, the player
 * under DeviceId; Powers gives coins, green, blue, red and hint1 to hint3 in that order, and Edits
 * counts /editpowers.php requests. A paid channel order is played out by sending PayResult with
 * Paid to the shop object, and a store purchase through StandInStoreController.CompletePurchase.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static ShopScene;

/// <summary>Jobs 11 (coin shop) and 12 (real-money purchases, answered unpaid) in the main menu's shop.</summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// The PayResult payload that the paid-order tests send.
    /// </summary>
    const string Paid = "{\"result\":\"0\",\"data\":\"order 1\"}";
    GameServer.Player Me => server.Players[DeviceId];
    int Edits => server.Requests.Count(r => r.StartsWith("/editpowers.php"));
    (int, int, int, int, int, int, int) Powers => (Me.Coins, Me.Green, Me.Blue, Me.Red, Me.Hint1, Me.Hint2, Me.Hint3);

    void OpenShop(int coins = 0)
    {
        var menu = Menu(server, p => p.Coins = coins);
        menu.menu.OpenShop();
        Assert.True(Host.RunUntil(() => Shop != null));
        Host.Step(2);
    }

    /// <summary>
    /// Calls a public ShopScript method that takes no parameters by name, through reflection, on
    /// the open shop.
    /// </summary>
    static void Press(string method) => typeof(ShopScript).GetMethod(method).Invoke(Shop, null);

    [Fact]
    public void Job11_BuyAGreenGloveForCoinsStoredOnTheServer()
    {
        // With 1500 coins the green glove button F4 is enabled.
        OpenShop(1500);
        Assert.Equal("1500", TextOf("StoreCoins"));
        Assert.True(ButtonOf("F4").interactable);
        Assert.Equal(("Fake title for blueglove", "$0.01"), (TextOf("BlueProp"), TextOf("BluePrice")));
        Assert.Equal("gain a blue glove to resist damage 3 extra times", TextOf("BlueDescription"));
        Assert.Equal("resist damage 1 extra time.", TextOf("GreenPowerDescription"));

        GameObject.Find("BuyPopUp").GetComponent<ReviewScript>().SaaOstaa();
        Settle();
        // The purchase costs 1000 coins, leaving 1500 − 1000 = 500 and one green glove, and F4
        // turns off afterwards.
        Assert.Equal((500, 1, 0, 0, 0, 0, 0), Powers);
        Assert.Equal("500", TextOf("StoreCoins"));
        Assert.False(ButtonOf("F4").interactable);
        Assert.Equal("Green glove", TextOf("PowerUpNimike"));
        Assert.Empty(Host.Exceptions);
    }

    [Theory]
    [InlineData(1, 999, false)]
    [InlineData(0, 999, false)]
    [InlineData(0, 1000, true)]
    public void ACoinPurchaseNeedsAThousandCoins(int glove, int coins, bool bought)
    {
        OpenShop(coins);
        var popup = GameObject.Find("BuyPopUp").GetComponent<ReviewScript>();
        // ContiButS is enabled from 1000 coins; at 999 nothing is bought whichever Hanska is set.
        Assert.Equal(bought, ButtonOf("ContiButS").interactable);
        popup.Hanska = glove;
        popup.SaaOstaa();
        Settle();
        Host.RunFor(1);
        // With Hanska 0 and 1000 coins the purchase gives one hint1 and leaves 0 coins, costing
        // one edit request.
        Assert.Equal(bought ? (0, 0, 0, 0, 1, 0, 0) : (coins, 0, 0, 0, 0, 0, 0), Powers);
        Assert.Equal(bought ? 1 : 0, Edits);
        Assert.Equal(bought, GameObject.Find("SuccessPopUp") != null);
    }

    [Fact]
    public void Job12_PricesComeFromTheStoreAndEveryPurchaseEndsUnpaid()
    {
        OpenShop(100);
        // The price shown comes from Purchaser.s, and the Ads pref starts at 1.
        Assert.Equal("$0.01", GameObject.Find("Ads").GetComponent<Purchaser>().s[1]);
        Assert.Equal(1, PlayerPrefs.GetInt("Ads"));

        GameObject.Find("Ads").GetComponent<Purchaser>().BuyNoAds();   // Unity IAP
        // BuyNoAds sends exactly one "noads" purchase request to the store controller.
        Assert.Equal("noads", StandInStoreController.Current.PurchaseRequests.Single());
        foreach (var b in new[] { "BuyRemoveAds", "BuyDeluxe", "BuyStamina", "BuyBlue" }) Press(b);   // channel SDK
        // No PayResult is sent, so none of these channel orders completes: Ads stays 1, stamina
        // 50, coins 100, and nothing is sent to the server.
        Host.RunFor(2);
        Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
        Assert.Equal(50, Free.stamina);
        Assert.Equal((100, 0, 0, 0, 0, 0, 0), Powers);
        Assert.Equal(0, Edits);
        Assert.Null(GameObject.Find("SuccessPopUp"));
        Assert.Empty(Host.Exceptions);
    }

    // A paid channel order: the channel SDK answers PayResult with result "0" (sent by the test). Pack n is one-time.
    [Theory]
    [InlineData("BuyBlue", "blueglove", 0, 0, 1, 0, 0, 0, 0, 0, 0)]
    [InlineData("BuyNoob", "noobpack", 2000, 0, 2, 0, 0, 0, 0, 50, 1)]
    [InlineData("BuyEconomic", "economypack", 2000, 0, 0, 1, 0, 2, 1, 0, 2)]
    [InlineData("BuyDeluxe", "deluxepack", 0, 0, 0, 1, 0, 2, 0, 100, 5)]
    [InlineData("BuyStamina", "staminaplus", 0, 0, 0, 0, 0, 0, 0, 50, 0)]
    public void APaidChannelOrderGrantsWhatThePackSays(string button, string product, int coins, int g, int b, int r, int h1, int h2, int h3, int stamina, int pack)
    {
        OpenShop();
        Press(button);
        // One frame runs between the press and the payment answer.
        Host.Step();
        Shop.gameObject.SendMessage("PayResult", Paid);
        Settle();
        Assert.Equal((coins, g, b, r, h1, h2, h3), Powers);
        // Stamina starts at 50, so the deluxe row expects 50 + 100 = 150.
        Assert.Equal(50 + stamina, Free.stamina);
        Assert.Equal("Fake title for " + product, TextOf("PowerUpNimike"));
        // Only the one-time pack's timer is removed and only its PackBoolean is set; pack 0 means
        // none, so BuyNoob (pack 1) removes Pack1Timer and sets FirstPackBoolean.
        for (int n = 1; n <= 5; n++) Assert.Equal(n != pack, GameObject.Find("Pack" + n + "Timer") != null);
        string[] packs = { "First", "Second", "Third", "Fourth", "Fifth" };
        Assert.Equal(packs.Select((p, i) => i + 1 == pack ? 1 : 0), packs.Select(p => PlayerPrefs.GetInt(p + "PackBoolean")));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PaidNoAdsFromTheChannelOrTheStoreTurnsAdsOff()
    {
        OpenShop();
        Press("BuyRemoveAds");
        Shop.gameObject.SendMessage("PayResult", Paid);
        Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
        Assert.Equal("Fake title for noads", TextOf("PowerUpNimike"));

        // Ads is set back to 1 so that the store path is checked on its own.
        PlayerPrefs.SetInt("Ads", 1);
        StandInStoreController.CompletePurchase("economypack3");
        Settle();
        Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
        // Through the store, economypack3 gives 2000 coins, one blue glove and one hint2, and uses
        // up pack 4.
        Assert.Equal((2000, 0, 1, 0, 0, 1, 0), Powers);
        Assert.Equal(1, PlayerPrefs.GetInt("FourthPackBoolean"));
        Assert.Null(GameObject.Find("Pack4Timer"));
    }

    [Theory]
    [InlineData("AdGlove", 1, 0)]
    [InlineData("AdHint", 0, 1)]
    public void AWatchedAdInTheShopGivesAFreeGloveOrHint(string button, int green, int hint)
    {
        OpenShop(300);
        Press(button);
        Settle();
        // Coins stay at 300 because the reward is free.
        Assert.Equal((300, green, 0, 0, hint, 0, 0), Powers);
        Assert.NotNull(GameObject.Find("SuccessPopUp"));
        Assert.Empty(Host.Exceptions);
    }

    // Sale pack 2 lasts 24 h from the account's activation (the server time at the first run).
    [Theory]
    [InlineData(310, "05:09:", true)]
    [InlineData(350, "05:49:", true)]
    [InlineData(420, "06:59:", false)]
    [InlineData(20, "00:19:", true)]
    public void ASalePackCountsDownFromTheActivationTime(int minutesLeft, string shown, bool red)
    {
        // The server clock is set back so that the activation lies 24 h minus minutesLeft ago: 310
        // minutes left shows "05:09:" and then the seconds.
        server.Clock = () => DateTime.Now.AddMinutes(minutesLeft - 24 * 60);
        OpenShop();
        var timer = GameObject.Find("Pack2Timer").GetComponent<Text>();
        Assert.StartsWith(shown, timer.text);
        // In these rows the text is red at 350 minutes left and below, but not at 420.
        Assert.Equal(red, timer.color == (Color)new Color32(255, 0, 86, 255));
    }

    [Fact]
    public void AnExpiredSalePackLeavesTheShop()
    {
        // Two hours after activation pack1 has expired: it is marked and its buttons and tuttivalo
        // are gone, pack2 has moved up to pack1's y of 5, and pack2's own timer is still running.
        server.Clock = () => DateTime.Now.AddHours(-2);
        OpenShop();
        Assert.Equal(1, PlayerPrefs.GetInt("FirstPackBoolean"));
        Assert.Null(GameObject.Find("F1"));
        Assert.Null(GameObject.Find("tuttivalo"));
        Assert.Equal(5, Shop.pack2.transform.position.y);
        Assert.NotNull(GameObject.Find("Pack2Timer"));
        Assert.Equal(0, PlayerPrefs.GetInt("SecondPackBoolean"));
    }

    // After a level's scoreboard, every third time, the sale pop-up offers the first one-time pack not yet bought or expired.
    [Theory]
    [InlineData(0, "SaleText90", "90%off", "gain 2000 coins and 2 blue gloves. +50 stamina boost. Huge discount!")]
    [InlineData(1, "SaleText70", "70%off", "get 2000 coins, 1 red glove, 2 medium clues and 1 complete clue. Huge discount!")]
    [InlineData(4, "SaleText20", "20%off", "get 1 red glove, 2 medium clues and extra boost to your stamina (+100 stamina!)")]
    public void TheSalePopUpOffersTheFirstPackNotYetBought(int gone, string sale, string off, string description)
    {
        Prefabs();
        LevelScene.AfterMenu(server, "123456789");
        // The first gone packs are marked as bought, so the offer is pack gone+1: 0 gives the 90%
        // pack, 1 the 70% pack and 4 the fifth pack at 20%.
        foreach (var pack in new[] { "First", "Second", "Third", "Fourth" }.Take(gone)) PlayerPrefs.SetInt(pack + "PackBoolean", 1);
        // Set to 2 so that this scoreboard is the one that shows the popup, after which the count
        // goes back to 0, as checked at the end.
        PlayerPrefs.SetInt("ShowSalesInt", 2);
        var l = LevelScene.Play("Baby1", LevelExtras);
        l.StartPlaying();
        Host.RunFor(1);
        LevelScene.Touch(l.Bottle);
        // Touching the bottle leads through to the point where the popup appears; the wait lasts
        // up to 1500.
        Assert.True(Host.RunUntil(() => GameObject.Find("SalePopUp") != null, 1500));
        Host.Step(2);
        var popup = GameObject.Find("SalePopUp").GetComponent<ReviewScript>();
        Assert.Equal("$0.01", popup.price.text);
        Assert.Equal(description, popup.description.text);
        Assert.Equal((sale, off), (popup.salepercent.name, popup.salepercent.GetComponent<Text>().text));
        Assert.Equal(0, PlayerPrefs.GetInt("ShowSalesInt"));
        Assert.Empty(Host.Exceptions);
    }
}

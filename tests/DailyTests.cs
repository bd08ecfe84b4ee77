using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ShopScene;

/// <summary>Job 14: the daily bonus card (DailyScript), synced with the server.</summary>
public class DailyTests : GameTest
{
    /// <summary>
    /// Reads the server's own record of this device's player, not the client's copy.
    /// </summary>
    GameServer.Player Me => server.Players[DeviceId];
    static DailyScript Card => GameObject.Find("DailyBonusKortti").GetComponent<DailyScript>();

    static void OpenCard(MenuScene menu)
    {
        menu.menu.DailyBonus();
        Settle();
        Host.RunFor(4);
        Settle();
    }

    [Fact]
    public void Job14_OneBonusADayCountedOnTheServer()
    {
        var menu = Menu(server, p => p.Coins = 20);
        OpenCard(menu);
        Assert.Equal(120, Me.Coins);
        Assert.Equal("120", menu.coins.text);
        Assert.Equal("100 coins", Card.bonusteksti.text);
        Assert.Equal(1, PlayerPrefs.GetInt("PaivaLaskuri"));
        Assert.True(ButtonOf("TakasBut").interactable);

        // A second opening on the same day must leave coins and gloves unchanged and keep the
        // DailyBonus button enabled.
        OpenCard(menu);                                 // again the same day: nothing
        Assert.Equal((120, 0), (Me.Coins, Me.Green));
        Assert.True(ButtonOf("DailyBonus").enabled);

        // Only the server's clock moves forward a day here. 120 plus the day-two reward of 150
        // gives the expected 270 coins.
        server.Clock = () => DateTime.Now.AddDays(1);   // the next day by the server's clock
        OpenCard(menu);
        Assert.Equal((270, 1, 1), (Me.Coins, Me.Green, Me.Hint1));
        Assert.Equal("270", menu.coins.text);
        Assert.Equal("150 coins, 1 Green glove, 1 Small clue", Card.bonusteksti.text);
        Assert.Equal(2, PlayerPrefs.GetInt("PaivaLaskuri"));
        Assert.Empty(Host.Exceptions);
    }

    // The streak counts the days since the last bonus: coins grow 50 a day, gloves and clues by tier, day 30 ends the card.
    [Theory]
    [InlineData(5, 3, 450, 0, 1, 0, 0, 1, 0, "450 coins, 1 Blue glove, 1 Medium clue", 8)]
    [InlineData(10, 1, 600, 0, 0, 0, 0, 0, 0, "600 coins", 11)] // an ordinary day: coins only
    [InlineData(13, 1, 750, 0, 0, 1, 0, 0, 1, "750 coins, 1 Red glove, 1 Complete clue", 14)]
    [InlineData(29, 1, 0, 0, 0, 2, 0, 0, 2, "2 Red glove, 2 Complete clue", 30)]
    public void EachDayOfTheStreakGivesItsReward(int day, int daysGone, int coins, int g, int b, int r, int h1, int h2, int h3, string shown, int counted)
    {
        PlayerPrefs.SetInt("PaivaLaskuri", day);
        // The counted value is day + daysGone. For example, day 5 with the last bonus 3 days ago
        // gives 8, and day 29 plus 1 gives 30.
        PlayerPrefs.SetString("DailyDay", DateTime.Today.AddDays(-daysGone).ToString());
        var menu = Menu(server);
        OpenCard(menu);
        Assert.Equal((coins, g, b, r, h1, h2, h3), (Me.Coins, Me.Green, Me.Blue, Me.Red, Me.Hint1, Me.Hint2, Me.Hint3));
        Assert.Equal(shown, Card.bonusteksti.text);
        Assert.Equal(counted, PlayerPrefs.GetInt("PaivaLaskuri"));
        Card.GoDown();
        // GoDown keeps the counter unless it reached 30, in which case the counter is reset to 0.
        Assert.Equal(counted == 30 ? 0 : counted, PlayerPrefs.GetInt("PaivaLaskuri"));
    }
}

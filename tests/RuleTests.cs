/*
 * Checks the refusal and threshold branches behind the jobs through the same Play helpers. A
 * refusal is counted by the "sound: noBtn" lines it prints.
 */
using UnityEngine;
using Xunit;

// The branches that the jobs rest on.
public class RuleTests : Play
{
    [Fact]
    public void ShortBalancesAndEmptySlotsAreRefusedAndNothingIsTaken()
    {
        // Each balance is one short: 10000 coins, 1400 gems, 10000 coins for 80 gems, 140000
        // coins, 1200 gems and 10000 gems are all out of reach. The six buys plus four sells from
        // empty slots make 10 refusals.
        Load(("coins", 9999), ("gems", 1199));
        Press("StartScroll 10000", "StartScrollGems 1400", "buy80Gems", "buy1200Gems", "buy100000Coins", "buyDoubleCoins");
        Press("SellAllcards 1", "SellAllcards 2", "SellAllcards 3", "SellAllcards 4");
        Assert.Equal(10, Refusals());
        Assert.Equal((9999, 1199), (game.coins, game.gems));
        Assert.False(game.scrolPanel.activeSelf);
    }

    [Fact]
    public void DoubleCoinsIsRefusedOnceBought()
    {
        Load(("coins", 50000), ("gems", 20000));
        Press("buyDoubleCoins", "buyDoubleCoins");
        Assert.Equal(1, Refusals());
        Assert.Equal((100000, 10000), (game.coins, game.gems));
    }

    [Fact]
    public void StartScrollReloadsTheSavedCoinsButStartScrollGemsUsesTheGemsInHand()
    {
        Load();
        // The saves change after loading, so the gems in hand stay 0 and the gem spin is refused,
        // while the coin spin reads the saved 1000 and goes ahead.
        PlayerPrefs.SetInt("coins", 1000);
        PlayerPrefs.SetInt("gems", 120);
        Press("StartScrollGems 120");
        Assert.Equal(1, Refusals());
        Press("StartScroll 1000");
        Assert.Equal(1, Refusals());
        Assert.True(game.scrolPanel.activeSelf);
    }

    [Fact]
    public void SellIsHiddenOnlyWhenTenOfTheWonRarityAreKept()
    {
        // With ten commons kept, Sell is hidden only for a common win.
        Load(("com", 10));
        do Press("StartScroll 0", "wait 20"); while (Won != "Commons");
        Assert.False(game.buttonSell.activeSelf);
        do Press("StartScroll 0", "wait 20"); while (Won == "Commons");
        Assert.True(game.buttonSell.activeSelf);
    }

    [Fact]
    public void QuestRowsBecomeClaimableAtTheirGoals()
    {
        // Quest0 at 99 reaches 100 with one more spin, and with com at 9, saving a common brings
        // it to ten.
        Load(("quest0", 99), ("epic", 10), ("rare", 10), ("com", 9));
        do Press("StartScroll 0", "wait 20", "SaveCard"); while (Won != "Commons");
        Assert.Equal(("100/100", true), (game.texts[0].text, game.Buttons[0].activeSelf));
        Assert.Equal(("1/1", true), (game.texts[4].text, game.Buttons[4].activeSelf));
    }
}

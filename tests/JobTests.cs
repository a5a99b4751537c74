/*
 * Plays each job through the example Scene as a player would, with typed lines passed to Press,
 * then checks the fields of functions, the saved PlayerPrefs and what was printed. Play empties
 * PlayerPrefs before each test, and Load saves the given values before building the Scene, so each
 * test starts from a known balance. "wait" lines move game time forward in 0.02 s steps, which
 * lets a spin end, a delayed payment land or a label catch up; most spins here are followed by
 * "wait 20" before their result is handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/jobs.md.
public class JobTests : Play
{
    [Fact]
    public void StartUpShowsANewPlayerAndASecondStartReloadsWhatWasSaved()
    {
        Load();
        Assert.Contains("ads: initialised", Printed);
        // With nothing saved, the balance line reads zero and no reel is spinning.
        Assert.Equal("coins 0, gems 0", scene.View().Split('\n')[0]);
        Assert.Equal(new[] { "0/100", "0/10", "0/1", "0/1", "0/1", "0/100" }, game.texts.Select(t => t.text));
        Assert.All(game.cardsTextCountText, t => Assert.Equal("0/10", t.text));
        Assert.All(game.imagesGem, gem => Assert.True(gem.activeSelf));

        Press("getFreeCoin", "getReward 3", "getSubscribe 2", "wait 6", "StartScroll 0", "wait 20", "SaveCard");
        string saved = scene.View();
        // A new Scene has only PlayerPrefs to go on, so an identical view shows that everything in
        // it was saved.
        scene = new Scene();
        Assert.Equal(saved, scene.View());
        // The 135 gems are 120 for claiming quest three plus 15 for one social page, the amounts
        // that the quest and social tests check.
        Assert.Contains("coins 12000, gems 135", saved);
        Assert.Contains("quests: 1/100 | ", saved);
        Assert.Contains("Completed! | 0/1 | 0/1; points 20/100", saved);
        Assert.Contains("[gem] | Subscribe | [gem]", saved);
        // The single saved card is the only one counted.
        Assert.Equal(1, game.cardsCount.Sum());
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1000)]
    [InlineData(5000)]
    [InlineData(8000)]
    [InlineData(10000)]
    [InlineData(15000)]
    [InlineData(20000)]
    public void CoinChestTakesItsPriceAndSpins(int price)
    {
        // With 20000 coins, every price up to and including 20000 is affordable; price 0 leaves
        // the balance unchanged.
        Load(("coins", 20000));
        Press("StartScroll " + price);
        Assert.Equal((20000 - price).ToString(), game.CoinsText.text);
        Assert.Equal(20000 - price, PlayerPrefs.GetInt("coins"));
        Assert.True(game.scrolPanel.activeSelf);
    }

    [Theory]
    [InlineData(120)]
    [InlineData(500)]
    [InlineData(1400)]
    public void GemChestTakesItsPriceAndSpins(int price)
    {
        Load(("gems", 1400));
        Press("StartScrollGems " + price);
        Assert.Equal((1400 - price).ToString(), game.GemsText.text);
        Assert.True(game.scrolPanel.activeSelf);
    }

    [Fact]
    public void SpinResultPaysBuchetsAndSellsCardsAtTheirPrice()
    {
        // The label shows dots between thousands, for example "5.000" for 5000 coins.
        Dictionary<string, (string text, int coins)> prices = new Dictionary<string, (string, int)>
        {
            ["Commons"] = ("500", 500), ["Rares"] = ("1.000", 1000), ["Epics"] = ("5.000", 5000), ["Legendars"] = ("20.000", 20000),
        };
        HashSet<string> seen = new HashSet<string>();
        int spins = 0, legends = 0;
        Load(("gems", 1000000));
        // Keeps spinning until all nine outcomes (five Buchets and four rarities) have turned up,
        // with a cap of 600 spins. At 120 gems each, that uses at most 72000 of the million gems.
        while (seen.Count < 9 && spins < 600)
        {
            Press("StartScrollGems 120");
            // Read right after the chest opens, before the wait lets the reel stop and pay.
            string result = game.ScrollEndCard.sprite.name;
            // The balances before the payout, so each payment can be checked as a difference.
            int coins = game.coins, gems = game.gems;
            Press("wait 20");
            spins++;
            if (Payouts.TryGetValue(result, out var pay))
            {
                seen.Add(result);
                Assert.Equal((coins + pay.coins, gems + pay.gems), (game.coins, game.gems));
                continue;
            }
            seen.Add(Won);
            legends += Won == "Legendars" ? 1 : 0;
            Assert.Equal(result, game.endCard.sprite.name);
            Assert.Equal(prices[Won].text, game.priceText.text);
            Assert.Equal(Won == "Legendars", game.legendPanels.activeSelf);
            Press("Sell sellSound");
            // The coins value includes the price at once, even though the label catches up later.
            Assert.Equal(coins + prices[Won].coins, game.coins);
        }
        Assert.Equal(9, seen.Count);
        // Quest row 0 counts every spin and row 1 every legendary win, capped at 100 and 10.
        Assert.Equal(Math.Min(spins, 100) + "/100", game.texts[0].text);
        Assert.Equal(Math.Min(legends, 10) + "/10", game.texts[1].text);
    }

    [Fact]
    public void SaveCardKeepsTheCardInItsRarity()
    {
        Load();
        Press("StartScroll 0", "wait 20", "SaveCard");
        // The slot order runs from legendary to common, matching the PlayerPrefs keys below.
        int slot = Array.IndexOf(new[] { "Legendars", "Epics", "Rares", "Commons" }, Won);
        Assert.Equal("1/10", game.cardsTextCountText[slot].text);
        Assert.Equal(1, PlayerPrefs.GetInt(new[] { "legs", "epic", "rare", "com" }[slot]));
        Assert.False(game.ScrollEnd.activeSelf);
    }

    [Fact]
    public void SellAddsTheShownPriceAndTheLabelFollows()
    {
        Load();
        Press("StartScroll 0", "wait 20");
        // "1.000" becomes 1000 once the dots are removed.
        int price = int.Parse(game.priceText.text.Replace(".", ""));
        Press("Sell sellSound");
        Assert.Equal(price, PlayerPrefs.GetInt("coins"));
        // Right after Sell, the label still shows 0; 1.3 s (65 steps) later it shows the saved
        // value.
        Assert.Equal("0", game.CoinsText.text);
        Press("wait 1.3");
        Assert.Equal(price.ToString(), game.CoinsText.text);
        Assert.Contains("sound: sellSound", Printed);
    }

    [Fact]
    public void SellAllcardsSellsAWholeSlot()
    {
        Load(("legs", 1), ("epic", 2), ("rare", 3), ("com", 4));
        Press("SellAllcards 1", "SellAllcards 2", "SellAllcards 3", "SellAllcards 4");
        // 20000 + 10000 + 3000 + 2000 = 35000, the slots holding 1, 2, 3 and 4 cards in that
        // order.
        Assert.Equal((20000 + 2 * 5000 + 3 * 1000 + 4 * 500).ToString(), game.CoinsText.text);
        Assert.All(game.cardsTextCountText, t => Assert.Equal("0/10", t.text));
        Assert.Equal(0, PlayerPrefs.GetInt("com"));
    }

    [Fact]
    public void ExchangeTradesCoinsAndGems()
    {
        // 150000 minus 10000 for 80 gems leaves 140000. That pays for 1200 gems, giving 1280 gems.
        // 1200 of those buy 100000 coins, leaving 80 gems.
        Load(("coins", 150000));
        Press("buy80Gems");
        Assert.Equal((140000, 80), (game.coins, game.gems));
        Press("buy1200Gems");
        Assert.Equal((0, 1280), (game.coins, game.gems));
        Press("buy100000Coins");
        Assert.Equal((100000, 80), (game.coins, game.gems));
        Assert.Equal("80", game.GemsText.text);
    }

    [Fact]
    public void DoubleCoinsDoublesOnceForTenThousandGems()
    {
        Load(("coins", 50000), ("gems", 10000));
        // 50000 coins become 100000, and all 10000 gems are spent.
        Press("buyDoubleCoins");
        Assert.Equal((100000, 0), (game.coins, game.gems));
        Assert.True(game.Buttons[3].activeSelf);
        Assert.Equal("1/1", game.texts[3].text);
    }

    [Fact]
    public void ClaimingEveryQuestGivesGemsAndPointsUpToTheChampionsChest()
    {
        Load();
        // Each row pays gems and points. Only after the fifth claim do the points reach 100 and
        // show the champion's chest.
        int[] gems = { 5000, 3000, 120, 6000, 1400 };
        int[] points = { 10, 30, 20, 30, 10 };
        for (int row = 0; row < 5; row++)
        {
            Press("getReward " + (row + 1));
            Assert.Equal(gems.Take(row + 1).Sum(), game.gems);
            Assert.Equal(points.Take(row + 1).Sum() + "/100", game.texts[5].text);
            Assert.Equal("Completed!", game.texts[row].text);
            Assert.Equal(row == 4, game.championsChestBtn.activeSelf);
        }
    }

    [Fact]
    public void ChampionsChestPaysABuchetAndCloses()
    {
        Load();
        // Works from an empty save. The chest's own label changes at once, and the drawn Buchets
        // result is paid onto zero balances when the reel stops.
        Press("StartScrollChampion");
        Assert.Equal("The chest was open!", game.texts[5].text);
        Assert.False(game.championsChestBtn.activeSelf);
        var pay = Payouts[game.ScrollEndCard.sprite.name];
        Press("wait 20");
        Assert.Equal(pay, (game.coins, game.gems));
        Assert.False(game.scrolPanel.activeSelf);
    }

    [Theory]
    [InlineData("wait 1200")]
    [InlineData("StartScroll 0", "wait 1200")]
    public void TwentyMinutesOfPlayMakeQuestThreeClaimable(params string[] lines)
    {
        // 1200 s is 60000 steps; the second case has a spin running during them.
        Load();
        Press(lines);
        Assert.Equal("1/1", game.texts[2].text);
        Assert.True(game.Buttons[2].activeSelf);
    }

    [Fact]
    public void RewardedVideosPay()
    {
        Load();
        // Four videos together pay 17000 coins and 110 gems.
        Press("getFreeCoin", "getFreeGems", "getSmallCoin", "getSmallGem");
        Assert.Equal((17000, 110), (game.coins, game.gems));
        // This spin costs nothing, and once it stops it counts toward quest row 0.
        Press("openChestVideo");
        Assert.True(game.scrolPanel.activeSelf);
        Assert.Equal("17000", game.CoinsText.text);
        Press("wait 20");
        Assert.Equal("1/100", game.texts[0].text);
    }

    [Fact]
    public void SocialPageGivesGemsOnlyTheFirstTime()
    {
        Load();
        // The page opens at once, but the 15 gems arrive only after the wait. A second visit to
        // the same page pays nothing, and pages 2 and 3 pay 15 each, for 45 in all.
        Press("getSubscribe 1");
        Assert.Contains("open: https://vk.example/examplestudio", Printed);
        Press("wait 6");
        Assert.Equal(15, game.gems);
        Assert.False(game.imagesGem[0].activeSelf);
        Assert.Equal("Subscribe", game.subsText[0].text);
        Press("getSubscribe 1", "wait 6");
        Assert.Equal(15, game.gems);
        Press("getSubscribe 2", "getSubscribe 3", "wait 6");
        Assert.Equal(45, game.gems);
    }

    [Fact]
    public void PanelsShowAndHideAndLinksOpen()
    {
        Load();
        Press("ShowPanel shop");
        Assert.Contains("open: shop", scene.View());
        Press("HidePanel shop", "OpenUrl https://example.org");
        Assert.DoesNotContain("open: shop", scene.View());
        Assert.Contains("open: https://example.org", Printed);
        // Exactly three "sound: Button" lines are expected, one for each of the three presses.
        Assert.Equal(3, Printed.Split("sound: Button").Length - 1);
    }
}

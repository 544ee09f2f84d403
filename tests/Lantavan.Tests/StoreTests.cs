/*
 * Store, lives and offer tests that mix UI taps through the Game harness with direct calls into
 * Bank, LifeTracker, ProductList, ProductSorter, DailyDeals and LoseOfferProduct. Landing reaches
 * the landing screen and closes its two arrival popups. NewProcessDeals clears the deal statics,
 * so ProductList loads deals from the save folder again as a new process would. Real-money
 * purchases go through UnityPurchasing, whose ApprovePurchases flag is only switched on inside
 * try/finally. Info, Discountable, Products and Contents build or describe the test products.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LANTAVAN.Server;
using LANTAVAN.Server.Core.LocalData;
using Purchasing;
using UnityEngine;
using UserInterface.States;
using UserInterface.System;
using Xunit;
using FileIO = LANTAVAN.Utilities.FileIO;
using Purchase = UnityEngine.Purchasing.UnityPurchasing;

public class StoreTests
{
    private static void Landing()
    {
        Game.ToLanding();
        Game.Do("tap Close", "wait 1", "tap Close", "wait 1");
    }

    private static void SpendAllLives()
    {
        // AttemptTakeLife returns false once no life can be taken, so this empty loop uses up
        // every life.
        while (LifeTracker.Instance.AttemptTakeLife())
        {
        }
    }

    /// <summary>
    /// A new player process has no deal in memory yet (ProductList keeps it in statics).
    /// </summary>
    private static void NewProcessDeals()
    {
        typeof(ProductList).GetField("_deals", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(ProductList).GetField("_currentDeal", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    private static string Contents(GroupedProduct product)
    {
        return string.Join(" ", product.products.Select(p => p.Id));
    }

    [Fact]
    public void GetLifeShowsTimerAndSellsRefillOrUnlimitedForDiamondsAndAsksFriends()
    {
        Landing();
        SpendAllLives();
        // With no lives left, tapping Play opens the get-life popup and the game stays on the
        // landing screen.
        Game.Do("tap TapPlay", "wait 1", "tap TapPlay", "wait 1");
        Assert.IsType<LandingState>(StateMachine.State);
        string look = Game.Look();
        Assert.Contains("Ui_GetLife(Clone)/Title: Out of lives!", look);
        // The pattern accepts 30:00 or 29:5x, because a few seconds may pass before Look runs.
        Assert.Matches("Timer: (30:00|29:5\\d)", look);
        Assert.Contains("RefillSlide/RefillPrice: 12", look);
        Assert.Contains("UnlimitedPrice: 40", look);

        // With no diamonds, the refill sends the player to the diamond store, which asks for the
        // 12 needed.
        Game.Do("tap TapRefill", "wait 1");
        Assert.Contains("Ui_DiamondStore(Clone)/Required: You need 12 diamonds", Game.Look());

        // 52 diamonds pay the 12-diamond refill and leave 40, exactly the unlimited price, so the
        // balance ends at 0.
        Bank.CreditCurrency(Currency.Premium, 52);
        Game.Do("tap Ui_DiamondStore(Clone).Close", "wait 1", "tap TapRefill", "wait 1");
        look = Game.Look();
        Assert.Contains("CurrencyBar/Lives: 5", look);
        Assert.DoesNotContain("Ui_GetLife", look);

        // After unlimited lives are bought, the bar shows infinity; a life can still be taken but
        // the count stays at 5.
        Game.Do("tap TapLives", "wait 1", "tap TapUnlimited", "wait 1", "tap TapLives", "wait 1");
        look = Game.Look();
        Assert.Contains("CurrencyBar/Lives: \u221e", look);
        Assert.Contains("hours left", look);
        Assert.Equal(0, Bank.Amount(Currency.Premium));
        Assert.True(LifeTracker.Instance.AttemptTakeLife());
        Assert.Equal(5, LifeTracker.Instance.Life);

        // While logged out, the notification toggle and ask-friends both log events, the latter
        // with the Bot suffix.
        string output = Game.Output(() => Game.Do("tap TapNotification", "tap TapAskFriends", "wait 1"));
        Assert.Contains("GA NewDesignEvent Notifications:Life:SetTo", output);
        Assert.Contains("GA NewDesignEvent Social:AskForLivesPressed:Bot", output);
        Assert.Contains("Popup: Ui_SendLifeRequest", Game.Look());
    }

    [Fact]
    public void LivesComeBackOnePerHalfHourUpToTheMaximum()
    {
        Game.Start();
        int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        PlayerPrefs.SetInt("lives", 0);
        // Lives arrive every 1800 seconds starting at livesNextAt. Starting from now-3601, lives
        // come at now-3601, now-1801 and now-1, which gives 3, and the next one is due in about
        // 1799 seconds.
        PlayerPrefs.SetInt("livesNextAt", now - 3601);
        Assert.Equal(3, LifeTracker.Instance.Life);
        Assert.InRange(LifeTracker.Instance.GetRemaining().TotalSeconds, 1790, 1800);

        // A whole day in the past caps the count at the maximum of 5 and leaves no time remaining.
        PlayerPrefs.SetInt("livesNextAt", now - 24 * 3600);
        Assert.Equal(5, LifeTracker.Instance.Life);
        Assert.Equal(TimeSpan.Zero, LifeTracker.Instance.GetRemaining());
    }

    [Fact]
    public void CurrencyBarShowsBalancesAndRealMoneyPurchaseIsDeclined()
    {
        Landing();
        Bank.CreditCurrency(Currency.Premium, 30);
        Bank.CreditCurrency(Currency.Standard, 75);
        string output = Game.Output(() => Game.Do("wait 3", "tap TapDiamonds", "wait 1"));
        Assert.Contains("GA NewDesignEvent General:Buttons:OpenedPremium", output);
        string look = Game.Look();
        Assert.Contains("CurrencyBar/Diamonds: 30", look);
        Assert.Contains("CurrencyBar/Coins: 75", look);
        Assert.Contains("Packs/hb.diamond.50: 50 Diamonds 99", look);

        // Without approval the store declines the purchase.
        Game.Do("tap hb.diamond.50.Tap", "wait 1");
        look = Game.Look();
        Assert.Contains("Ui_Generic(Clone)/Body: The purchase did not go through: PaymentDeclined", look);
        // With ApprovePurchases on, the store accepts but validation fails, so neither the balance
        // nor the receipts change; the flag is reset in finally.
        Purchase.ApprovePurchases = true;
        try
        {
            Game.Do("tap Ui_Generic(Clone).Close", "wait 1", "tap hb.diamond.50.Tap", "wait 1");
        }
        finally
        {
            Purchase.ApprovePurchases = false;
        }
        Assert.Contains("Body: The purchase did not go through: Purchase not valid", Game.Look());
        Assert.Equal(30, Bank.Amount(Currency.Premium));
        Assert.Empty(WalletAssistant.FiatReceipts);
    }

    [Fact]
    public void VirtualPaymentDebitsAndRecordsOrAnswersCantAfford()
    {
        Game.Start();
        var contract = new PurchaseContract();
        PurchaseResult result = PurchaseResult.Failed;
        int receipts = UserAssistant.User.Wallet.VirtualReceipts.Count;
        Bank.CreditCurrency(Currency.Standard, 150);
        // 150 minus the table price of 100 leaves 50 and adds one virtual receipt; the sink event
        // logs the currency, price, product type and id.
        string output = Game.Output(() => contract.GetTransaction(Currency.Standard, ProductList.GetProduct("hb.r.tbl.fr.t1")).Purchase((r, rc) => result = r));
        Assert.Equal(PurchaseResult.Success, result);
        Assert.Contains("GA NewResourceEvent Sink | Standard | 100 | RestaurantTableProduct | hb.r.tbl.fr.t1", output);
        Assert.Equal(50, Bank.Amount(Currency.Standard));
        Assert.Equal(receipts + 1, UserAssistant.User.Wallet.VirtualReceipts.Count);

        // The prop costs more than the 50 that remain, so the result is CantAfford and nothing is
        // debited.
        contract.GetTransaction(Currency.Standard, ProductList.GetProduct("hb.r.prp.md.t1.a")).Purchase((r, rc) => result = r);
        Assert.Equal(PurchaseResult.CantAfford, result);
        Assert.Equal(50, Bank.Amount(Currency.Standard));
    }

    /// <summary>
    /// Wraps one server ProductInfo that has a single price and a single store. A null storeId
    /// leaves StoreIds null; otherwise it holds that one id.
    /// </summary>
    private static ConsumableProductInfo Info(string id, string price, string store, string storeId = null)
    {
        var info = new LANTAVAN.Server.Core.ServerData.ProductInfo { ProductId = id, Name = id, Prices = new List<string> { price }, Stores = new List<string> { store } };
        info.StoreIds = storeId == null ? null : new List<string> { storeId };
        return new ConsumableProductInfo(info);
    }

    [Fact]
    public void SorterBuildsProductsGroupsAndBillingDefinitionsFromInfos()
    {
        var sorter = new ProductSorter();
        sorter.CreateProducts(new List<ConsumableProductInfo>
        {
            Info("hb.diamond.150", "Fiat:299", "Diamond", "store.d150"), Info("hb.diamond.50", "Fiat:99", "Diamond"),
            Info("hb.lives.infinite.6", "Premium:40", "Lives"), Info("hb.booster.pot.3", "Premium:20", "PotB"),
        }, new ConsumableProductCreator());

        // Products are fetched by store name, and Numerical sorting puts the 50-diamond pack
        // before the 150 one.
        Assert.Equal(new[] { "hb.diamond.50", "hb.diamond.150" }, sorter.GetProductsList<PremiumCurrencyProduct>("Diamond", SortMode.Numerical).Select(p => p.Id));
        Assert.Equal(6, ((LifeProduct)sorter.AllProducts["hb.lives.infinite.6"]).Hours);
        // A definition uses the store id when one is given and the product id otherwise. Only the
        // two Fiat-priced products get definitions here.
        Assert.Equal(new[] { "store.d150", "hb.diamond.50" }, sorter.Definitions.Select(d => d.storeId));
    }

    [Fact]
    public void DealIsPickedKeptSavedAndShownOnTheDealPanel()
    {
        string save = Game.ToLanding();
        // Deals are reset so that the level-leaderboard popup picks a deal from the save state.
        NewProcessDeals();
        Mediators.ProgressionMediator.CompleteLevel(0, 2000, 2);
        PopupMachine.Spawn(new LevelLeaderboardPopup(0), true);
        Game.Do("wait 1");
        Assert.Contains("Deal/hb.comp.christmassmall_Icon(Clone)/_nameText: Christmas deal", Game.Look());
        // Repeated calls return the same instance, the pick is written to the Deals file and
        // dealsShown counts it once.
        Assert.Same(ProductList.GetCurrentDeal(), ProductList.GetCurrentDeal());
        Assert.Contains("hb.comp.christmassmall", File.ReadAllText(Path.Combine(save, "Deals")));
        Assert.Equal(1, PlayerPrefs.GetInt("dealsShown"));

        Game.Do("tap hb.comp.christmassmall_Icon(Clone).TapDeal", "wait 1");
        Assert.Contains("Ui_DealConfirmation(Clone)/Price: 199", Game.Look());
        Game.Do("tap TapBuy", "wait 1");
        // Buying the deal with real money fails, because purchases are not approved.
        Assert.Contains("Purchase failed", Game.Look());
    }

    [Fact]
    public void SavedDealResumesAfterRestartAndAnExpiredOneGivesWayToTheNextPool()
    {
        string save = Game.Start();
        NewProcessDeals();
        Assert.Equal("hb.comp.christmassmall", ProductList.GetCurrentDeal().Id);

        Game.Start(save);
        NewProcessDeals();
        GroupedProduct christmas = ProductList.GetCurrentDeal();
        Assert.Equal("hb.comp.christmassmall", christmas.Id);

        // The expiry is set one minute in the past before SetDealExpired, so the deal really
        // counts as expired.
        christmas.ExpirationDate = DateTime.UtcNow.AddMinutes(-1);
        ProductList.SetDealExpired(christmas);
        GroupedProduct small = ProductList.GetCurrentDeal();
        Assert.Contains(small, ProductList.SmallDeals);
        Assert.NotEqual("hb.comp.christmassmall", small.Id);

        Game.Start(save);
        NewProcessDeals();
        // After a relaunch the same small deal is returned, and dealsShown has grown to 2.
        Assert.Same(small, ProductList.GetCurrentDeal());
        Assert.Equal(2, PlayerPrefs.GetInt("dealsShown"));

        small.ExpirationDate = DateTime.UtcNow.AddMinutes(-1);
        ProductList.SetDealExpired(small);
        // When the small deal expires as well, the large pool takes over with hb.comp.large.1.
        Assert.Equal("hb.comp.large.1", ProductList.GetCurrentDeal().Id);
    }

    [Fact]
    public void PurchasedDealIsReplacedAndShownDealsReturnByEarliestExpiry()
    {
        Game.Start();
        NewProcessDeals();
        // The shown-deals file lists times 3, 2 and 1 hours ago. The expected pick is
        // hb.comp.small.1, and once it is owned, hb.comp.small.2 replaces it.
        var shown = new Dictionary<string, DateTime> { { "hb.comp.small.1", DateTime.UtcNow.AddHours(-2) }, { "hb.comp.small.2", DateTime.UtcNow.AddHours(-1) }, { "hb.comp.christmassmall", DateTime.UtcNow.AddHours(-3) } };
        FileIO.WriteToDisk(FileIO.SerializeToString(shown), "Deals", string.Empty);
        Assert.Equal("hb.comp.small.1", ProductList.GetCurrentDeal().Id);

        WalletAssistant.AddDurablePurchase("hb.comp.small.1");
        Assert.Equal("hb.comp.small.2", ProductList.GetCurrentDeal().Id);
    }

    /// <summary>
    /// Minimal IDiscountable: a negative Discount means not on sale, and ApplyDiscount records the
    /// rate and end time for the assertions.
    /// </summary>
    private class Discountable : DailyDeals.IDiscountable
    {
        public string id { get; set; }
        public float Discount = -1f;
        public DateTime End;
        public bool OnSale() { return Discount >= 0f; }
        public void ApplyDiscount(float discount, DateTime saleEndDate) { Discount = discount; End = saleEndDate; }
        public int GetDiscountTarget() { return 1; }
    }

    private static List<DailyDeals.IDiscountable> Products(int count)
    {
        // Creates count items with ids p0, p1 and so on, none of them on sale.
        return Enumerable.Range(0, count).Select(i => (DailyDeals.IDiscountable)new Discountable { id = "p" + i }).ToList();
    }

    [Fact]
    public void DailyDiscountsPutThreeProductsOnSaleTheSameWayAllDay()
    {
        List<DailyDeals.IDiscountable> first = Products(8), second = Products(8);
        // Two separate lists with the same eight ids get identical sales, so the choice can be
        // repeated within a day.
        DailyDeals.ApplyDailyDiscounts(first);
        DailyDeals.ApplyDailyDiscounts(second);
        Assert.Equal(3, first.Count(p => p.OnSale()));
        Assert.Equal(first.Select(p => p.OnSale()), second.Select(p => p.OnSale()));
        foreach (Discountable p in first.Where(p => p.OnSale()))
        {
            // Every sale is half price and ends at the next local midnight.
            Assert.Equal(0.5f, p.Discount);
            Assert.Equal(DateTime.Today.AddDays(1), p.End);
        }

        // A list with one item already on sale is topped up to three, and applying the discounts
        // again to a list with three on sale keeps three.
        List<DailyDeals.IDiscountable> topUp = Products(8);
        topUp[0].ApplyDiscount(0.1f, DateTime.Today);
        DailyDeals.ApplyDailyDiscounts(topUp);
        Assert.Equal(3, topUp.Count(p => p.OnSale()));
        DailyDeals.ApplyDailyDiscounts(first);
        Assert.Equal(3, first.Count(p => p.OnSale()));
    }

    [Fact]
    public void BoosterPurchasePopupSellsAPackOrSendsToTheDiamondStore()
    {
        Landing();
        Game.Do("tap TapPlay", "wait 1", "tap Firework.OpenProducts", "wait 1");
        string look = Game.Look();
        Assert.Contains("Ui_BoosterPurchase(Clone)/Name: Firework", look);
        Assert.Contains("Packs/hb.booster.firework.10: 10 Fireworks 55", look);

        // The 3-pack costs 20 diamonds. With none, the diamond store opens; after exactly 20 are
        // credited the purchase succeeds and closes the popup.
        Game.Do("tap hb.booster.firework.3.Tap", "wait 1");
        Assert.Contains("Required: You need 20 diamonds", Game.Look());

        Bank.CreditCurrency(Currency.Premium, 20);
        Game.Do("tap Ui_DiamondStore(Clone).Close", "wait 1", "tap hb.booster.firework.3.Tap", "wait 1");
        Assert.DoesNotContain("Ui_BoosterPurchase", Game.Look());
        Assert.Equal(3, GameStateAssistant.GetBoosterCount(BoosterType.Firework));
    }

    [Fact]
    public void OutOfMovesOffersMovesForDiamondsAndBuyingContinuesTheLevel()
    {
        Landing();
        Game.Do("tap TapPlay", "wait 1", "tap TapPlay");
        // Setting the moves to 0 and waiting brings up the lose offer once the tip is closed.
        MatchTurns.MovesRemaining = 0;
        Game.Do("wait 3", "tap Ui_Tip_1(Clone).Close", "wait 1");
        string look = Game.Look();
        Assert.Contains("Ui_LoseOffer(Clone)/Title: Out of moves!", look);
        Assert.Contains("Icons/hb.extend.moves.5(Clone)/Name: +5 Moves", look);
        Assert.Contains("Ui_LoseOffer(Clone)/Price: 10", look);
        Assert.Contains("Buttons/loseOfferBuy: Continue", look);

        // 10 diamonds pay the 10-diamond offer exactly, and the offer adds 5 moves.
        Bank.CreditCurrency(Currency.Premium, 10);
        Game.Do("tap loseOfferBuy.Tap", "wait 1");
        Assert.Equal(5, MatchTurns.MovesRemaining);
        Assert.Equal(0, Bank.Amount(Currency.Premium));
        Assert.DoesNotContain("loseOfferBuy", Game.Look());
    }

    [Fact]
    public void LoseOfferContentsAndPriceFollowOfferNumberProfileAndState()
    {
        Landing();
        Game.Do("tap TapPlay", "wait 1", "tap TapPlay");
        MatchTurns.MovesRemaining = 20;
        // The argument is the offer number. With 20 moves left, offer 0 contains nothing but is
        // still priced at 10.
        LoseOfferProduct offer = LoseOfferProduct.CreateProduct(0);
        Assert.Equal("", Contents(offer));
        Assert.Equal(10, offer.Price(Currency.Premium));
        // With 3 moves left, later offers add more moves and power-ups; offer 9 has four items and
        // costs 38.
        MatchTurns.MovesRemaining = 3;
        Assert.Equal("hb.extend.moves.15 hb.powerup.line.1 hb.powerup.matchbox.1", Contents(LoseOfferProduct.CreateProduct(6)));
        offer = LoseOfferProduct.CreateProduct(9);
        Assert.Equal("hb.extend.moves.50 hb.powerup.pot.1 hb.powerup.multi.1 hb.powerup.firework.1", Contents(offer));
        Assert.Equal(38, offer.Price(Currency.Premium));

        MatchMediator.LoadLevelResource("Level8");
        // On Level8, with 10 seconds left, the offer extends time instead of moves and costs 9.
        SessionAssistant.main.timeLeft = 10f;
        offer = LoseOfferProduct.CreateProduct(0);
        Assert.Equal("hb.extend.time.15", Contents(offer));
        Assert.Equal(9, offer.Price(Currency.Premium));

        MatchMediator.LoadLevelResource("Level3");
        // On Level3, offer 6 includes the firework and costs 39.
        offer = LoseOfferProduct.CreateProduct(6);
        Assert.Contains("hb.powerup.firework.1", Contents(offer));
        Assert.Equal(39, offer.Price(Currency.Premium));

        MatchMediator.LoadLevelResource("Level30");
        Assert.Equal(35, LoseOfferProduct.CreateProduct(4).Price(Currency.Premium));

        // On Level7 the burner extension appears only at offer 6, not at offer 0.
        MatchMediator.LoadLevelResource("Level7");
        Assert.DoesNotContain("burner", Contents(LoseOfferProduct.CreateProduct(0)));
        Assert.Contains("hb.extend.burner.15", Contents(LoseOfferProduct.CreateProduct(6)));
    }
}

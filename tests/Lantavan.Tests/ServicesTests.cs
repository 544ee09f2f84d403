/*
 * Integration tests that drive the running game through the Game harness and check saved state,
 * analytics log lines, asset bundle downloads, bundle deprecation and language switching. Most
 * tests begin with Fresh, which clears the analytics statics through Restart and starts a new
 * save. They then capture the log with Game.Output and search it or count lines in it. Restart can
 * reopen an existing save folder, so a second Game.Start acts like a relaunch of the same install;
 * this is how once-per-install events and saved values are checked. Download swaps in its own
 * AssetMetaData.json for one AssetDownloader run and always puts the original back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using LANTAVAN.AssetLibrary;
using LANTAVAN.Localization;
using LANTAVAN.Server;
using LANTAVAN.Utilities;
using Purchasing;
using RestaurantBuilding;
using UnityEngine;
using Xunit;

public class ServicesTests
{
    [Fact]
    public void SavingKeepsWalletStateAndProgressAcrossRestart()
    {
        // Fresh returns the save folder so that Restart further down can reopen the same data.
        string save = Fresh();
        Game.Do("tap TapStart", "wait 2");
        Bank.CreditCurrency(Currency.Standard, 120);
        Bank.CreditCurrency(Currency.Premium, 50);
        // The receipt text is stored as given; after the restart the test only checks that the id
        // prefix is still there.
        WalletAssistant.AddFiatReceipt("id:hb.diamond.50,date:1/1/2017,err:,store:");
        WalletAssistant.AddDurablePurchase("hb.r.tbl.fr.t1");
        RestaurantData restaurant = RestaurantStateAssistant.Load();
        // Slot 4 is assigned and then saved explicitly, so reading it back after the restart shows
        // that Save wrote it to disk.
        restaurant.activeProducts[4] = ProductList.GetProduct<RestaurantProduct>("hb.r.tbl.fr.t1");
        RestaurantStateAssistant.Save(restaurant, null);
        GameStateAssistant.UpdateVirtualGoods(BoosterType.Firework, 2);
        GameStateAssistant.AddTootShown(5001);
        GameStateAssistant.SetLevelProgress(0, 900, 2);

        // Restart clears the analytics statics before Game.Start, so every value read after this
        // line must come from the save folder, not from memory.
        Restart(save);
        Game.Do("wait 2");
        string look = Game.Look();
        // Look returns the UI as "path: text" lines, so the balances are checked as the currency
        // bar shows them after the reload.
        Assert.Contains("CurrencyBar/Coins: 120", look);
        Assert.Contains("CurrencyBar/Diamonds: 50", look);
        Assert.Contains("hb.r.tbl.fr.t1", WalletAssistant.DurablePurchases);
        Assert.StartsWith("id:hb.diamond.50,", Assert.Single(WalletAssistant.FiatReceipts));
        Assert.Equal("hb.r.tbl.fr.t1", RestaurantStateAssistant.Load().activeProducts[4].Id);
        Assert.Equal(2, GameStateAssistant.GetBoosterCount(BoosterType.Firework));
        Assert.Contains(5001, GameStateAssistant.TootsShown);
        Assert.Equal(900, GameStateAssistant.LevelScores[0]);
        Assert.Equal(1, GameStateAssistant.LinearTuteIndex);
    }

    [Fact]
    public void AnalyticsFanOutAndIndicatorsFireOncePerInstall()
    {
        string save = null;
        // save is assigned inside the lambda because Output captures the log of the whole start-up
        // sequence.
        string first = Game.Output(() => save = Fresh());
        Assert.Contains("GA NewDesignEvent Indicator:FirstPlay", first);
        Assert.Contains("AppsFlyer trackRichEvent indicator-FirstPlay", first);

        // The store is opened twice. Each indicator must appear once, while the plain
        // OpenedPremium button event appears for both taps, so it is the per-install flag that
        // stops the second indicator.
        string opened = Game.Output(() => Game.Do("tap Diamonds.OpenCurrency", "tap Diamonds.OpenCurrency"));
        Assert.Equal(1, Count(opened, "GA NewDesignEvent Indicator:OpenedDiamondStore"));
        Assert.Equal(1, Count(opened, "AppsFlyer trackRichEvent indicator-OpenedDiamondStore"));
        Assert.Equal(2, Count(opened, "General:Buttons:OpenedPremium"));

        // The raw AnalyticStorage bytes must not contain the flag name as plain UTF-8 text; only
        // the decoded bytes show the JSON with the flag set to true.
        byte[] file = File.ReadAllBytes(Path.Combine(save, "AnalyticStorage"));
        Assert.DoesNotContain("openedStoreIndicatorSent", Encoding.UTF8.GetString(file));
        Assert.Contains("\"openedStoreIndicatorSent\":true", Encoding.UTF8.GetString(Obfuscator.DeObfuscate(file)));

        // After a relaunch on the same save, the app-open event fires once more but neither
        // indicator repeats, which shows the flags are read back from storage.
        string again = Game.Output(() => { Restart(save); Game.Do("wait 2", "tap Diamonds.OpenCurrency"); });
        Assert.Equal(1, Count(again, "GA NewDesignEvent General:OpenedApp"));
        Assert.DoesNotContain("Indicator:FirstPlay", again);
        Assert.DoesNotContain("Indicator:OpenedDiamondStore", again);
    }

    [Fact]
    public void FirstPurchaseFiresItsEventsOnce()
    {
        Fresh();
        string output = Game.Output(() =>
        {
            // These are two purchases in a row. Only the first one produces FirstPurchase events.
            // The price string "2.99" appears as 299 in the resource line, so prices are logged in
            // hundredths.
            AnalyticsMediator.FirePurchaseEvent("hb.diamond.50", "AUD", "receipt", "sig", "0.99", "Store", true);
            AnalyticsMediator.FirePurchaseEvent("hb.diamond.150", "AUD", "receipt", "sig", "2.99", "Store", true);
        });
        Assert.Equal(1, Count(output, "GA NewDesignEvent Indicator:FirstPurchase"));
        Assert.Contains(" | 299 | Purchase | hb.diamond.150 | Store", output);
        // TimeAfter is expected to be 0 when the purchase comes right after a fresh start.
        Assert.Contains("GA NewDesignEvent Purchase:FirstPurchase:TimeAfter | 0", output);
        Assert.Contains("GA NewDesignEvent Purchase:FirstPurchase:hb.diamond.50", output);
        Assert.DoesNotContain("Purchase:FirstPurchase:hb.diamond.150", output);
    }

    [Fact]
    public void RetriedPuzzleFiresOnlyForTheLastFailedLevelAndOnce()
    {
        Fresh();
        // The first three calls must produce no RetriedPuzzle event, and the next three must
        // produce exactly one; together these sequences fix which fail-then-complete orders count.
        string output = Game.Output(() => { AnalyticsMediator.FireLevelFailed(4); AnalyticsMediator.FireLevelFailed(2); AnalyticsMediator.FireLevelComplete(2, 100); });
        Assert.DoesNotContain("RetriedPuzzle", output);
        output = Game.Output(() => { AnalyticsMediator.FireLevelComplete(4, 100); AnalyticsMediator.FireLevelFailed(5); AnalyticsMediator.FireLevelComplete(5, 100); });
        Assert.Equal(1, Count(output, "GA NewDesignEvent Indicator:RetriedPuzzle"));
    }

    [Fact]
    public void DimensionsGroupPurchasedDiamondsAndOnlyRaiseTheSocialLevel()
    {
        // A new install without a social login reports custom dimension 01 as NonFacebookUser.
        string output = Game.Output(() => Fresh());
        Assert.Contains("GA SetCustomDimension01 NonFacebookUser", output);
        WalletAssistant.AddFiatReceipt("id:hb.diamond.150,date:1/1/2017,err:,store:");
        // Resetting TotalPurchasedCurrency to -1 makes SetupDimensions work the total out again
        // from the receipts, so the single 150-diamond receipt falls in the "101 - 150" bucket.
        AnalyticsMediator.TotalPurchasedCurrency = -1;
        output = Game.Output(AnalyticsMediator.SetupDimensions);
        Assert.Contains("GA SetCustomDimension02 Purchased 101 - 150", output);
        Assert.Contains("GA SetCustomDimension03 RLevel ", output);

        output = Game.Output(() =>
        {
            // Only the IAP credit counts towards the purchased total: 150 + 50 = 200 gives "151 -
            // 200". The 500-diamond reward is left out, and dimension 02 is sent only once.
            AnalyticsMediator.FireReceivedCurrency("Premium", 50, "hb.diamond.50", "IAP");
            AnalyticsMediator.FireReceivedCurrency("Premium", 500, string.Empty, "Reward");
            // The repeated login sets LoggedInUser only once. The later request raises the level
            // to MessageUser, and the level is never lowered.
            AnalyticsMediator.FireSocialLogin("Facebook", "Options");
            AnalyticsMediator.FireSocialLogin("Facebook", "Options");
            AnalyticsMediator.FireSocialRequest("Lives", "Options");
        });
        Assert.Equal(1, Count(output, "SetCustomDimension02"));
        Assert.Contains("GA SetCustomDimension02 Purchased 151 - 200", output);
        Assert.Equal(1, Count(output, "SetCustomDimension01 LoggedInUser"));
        Assert.Contains("GA SetCustomDimension01 MessageUser", output);
    }

    [Fact]
    public void AssetDownloaderFetchesNeededBundlesAndRecordsTheirContents()
    {
        string save = null;
        string output = Game.Output(() => save = Fresh());
        // A fresh start downloads the theme and common bundles. It records each bundle name in
        // BundleCatalogue and maps each asset name to its bundle in AssetCatalogue.
        Assert.Contains("AssetDownloader - Downloaded Asset bundle = hb.r.thm.fr.t1", output);
        Assert.Contains("AssetDownloader - Downloaded Asset bundle = hb.r.common", output);
        Assert.Equal("hb.r.common", AssetLibraryAssistant.AssetCatalogue["hb.r.common_sign"]);
        Assert.Contains("hb.r.thm.fr.t1", AssetLibraryAssistant.BundleCatalogue);
        // Loading by asset name goes through AssetCatalogue to the bundle and must return a prefab
        // that has a SpriteRenderer.
        Assert.NotNull(AssetLibraryAssistant.Load<GameObject>("hb.r.common_sign").GetComponent<SpriteRenderer>());

        output = Game.Output(() => { Restart(save); Game.Do("wait 2"); });
        // On relaunch the bundles are already recorded, so nothing is downloaded again.
        Assert.DoesNotContain("Downloaded Asset bundle", output);
    }

    [Fact]
    public void UpdatesAreQueuedByCatalogueDatePlatformAndVersion()
    {
        Fresh();
        DateTime afterBuild = new DateTime(2018, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // The entries differ by platform tag. Plain Standalone and Standalone:1.0.0 are
        // downloaded, while Standalone:9.0.0 and Android are skipped, so a version suffix has to
        // match the running build.
        string[] meta =
        {
            Meta("hb.r.common", DateTime.UtcNow, "Standalone"),
            Meta("hb.r.thm.fr.t1", afterBuild, "Standalone:1.0.0"),
            Meta("hb.r.flr.fr.t1", afterBuild, "Standalone:9.0.0"),
            Meta("hb.r.wndw.fr.t1", afterBuild, "Android"),
        };
        string output = Game.Output(() => Download(meta));
        Assert.Contains("Downloaded Asset bundle = hb.r.common", output);
        Assert.Contains("Downloaded Asset bundle = hb.r.thm.fr.t1", output);
        Assert.DoesNotContain("hb.r.flr.fr.t1", output);
        Assert.DoesNotContain("hb.r.wndw.fr.t1", output);

        // A second run with the same metadata downloads nothing, so bundles that were already
        // fetched, with unchanged entries, are not queued again.
        Assert.DoesNotContain("Downloaded Asset bundle", Game.Output(() => Download(meta)));
    }

    [Fact]
    public void FailedBundleIsQueuedAgainOnTheNextCheck()
    {
        Fresh();
        // The theme bundle file is moved aside so that its download fails; the finally block moves
        // it back so later tests see the server folder unchanged.
        string bundle = Path.Combine(Path.GetDirectoryName(Game.Folder), "stubs", "Server", "Bundles", "Standalone", "hb.r.thm.fr.t1.unity3d");
        string[] meta = { Meta("hb.r.thm.fr.t1", DateTime.UtcNow, "Standalone"), Meta("hb.r.common", DateTime.UtcNow, "Standalone") };
        string output;
        File.Move(bundle, bundle + ".away");
        try
        {
            output = Game.Output(() => Download(meta));
        }
        finally
        {
            File.Move(bundle + ".away", bundle);
        }
        // One failed bundle does not stop the others: common still downloads in the same run.
        Assert.Contains("Error loading asset bundle: hb.r.thm.fr.t1", output);
        Assert.Contains("Downloaded Asset bundle = hb.r.common", output);

        // On the next check only the failed bundle is queued, because the first run recorded
        // common.
        output = Game.Output(() => Download(meta));
        Assert.Contains("Downloaded Asset bundle = hb.r.thm.fr.t1", output);
        Assert.DoesNotContain("hb.r.common", output);
    }

    [Fact]
    public void BundlesNeededLaterAreQueuedWithTheirDependencies()
    {
        Fresh();
        DateTime updated = new DateTime(2018, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        AssetDownloader downloader = null;
        // The table bundle depends on hb.r.missing. Nothing is downloaded at this point, because
        // nothing needs the table yet.
        string output = Game.Output(() => downloader = Download(
            Meta("hb.r.tbl.fr.t1", updated, "Standalone", "hb.r.missing"),
            Meta("hb.r.missing", updated, "Standalone")));
        Assert.DoesNotContain("Downloaded Asset bundle", output);

        // Owning the table makes it Required, and the queue lists the table before its dependency.
        WalletAssistant.AddDurablePurchase("hb.r.tbl.fr.t1");
        Assert.Equal(AssetTrigger.TriggerCondition.Required, downloader.CheckForDownloads()["hb.r.tbl.fr.t1"]);
        Assert.Equal(new[] { "hb.r.tbl.fr.t1", "hb.r.missing" }, downloader.AssetDownloadQueue.ConvertAll(m => m.Name));
        // InitDownload(null) runs the queue. Download never creates a file for hb.r.missing, so
        // that entry fails while the table succeeds, and the queue is empty afterwards either way.
        output = Game.Output(() => { downloader.InitDownload(null); Game.Do("wait 1"); });
        Assert.Contains("Downloaded Asset bundle = hb.r.tbl.fr.t1", output);
        Assert.Contains("Error loading asset bundle: hb.r.missing", output);
        Assert.Contains("hb.r.tbl.fr.t1", AssetLibraryAssistant.BundleCatalogue);
        Assert.DoesNotContain("hb.r.missing", AssetLibraryAssistant.BundleCatalogue);
        Assert.Empty(downloader.AssetDownloadQueue);
    }

    [Fact]
    public void DeprecationClearsRetiredBundlesStillOnDisk()
    {
        string save = Fresh();
        // A record holding retired.prefab maps the asset name "retired", without its extension, to
        // its bundle.
        AssetLibraryAssistant.RecordAssetBundle(new KeyValuePair<string, string[]>(string.Empty, new[] { "retired.prefab" }));
        // While no bundle file for that record exists on disk, CheckBundles leaves the entry in
        // place.
        AssetDeprecation.CheckBundles();
        Assert.Equal(string.Empty, AssetLibraryAssistant.AssetCatalogue["retired"]);

        // Once a .unity3d file exists in the save folder, CheckBundles deletes it and removes the
        // retired entries from both catalogues, while the assets of hb.r.common stay.
        File.WriteAllText(Path.Combine(save, ".unity3d"), "retired");
        AssetDeprecation.CheckBundles();
        Assert.False(File.Exists(Path.Combine(save, ".unity3d")));
        Assert.False(AssetLibraryAssistant.AssetCatalogue.ContainsKey("retired"));
        Assert.DoesNotContain(string.Empty, AssetLibraryAssistant.BundleCatalogue);
        Assert.Equal("hb.r.common", AssetLibraryAssistant.AssetCatalogue["hb.r.common_sign"]);
    }

    [Fact]
    public void ChangingLanguageUpdatesOpenTexts()
    {
        // The language table is edited to add a French column with two translated keys. The
        // finally block restores the file and resets the selected language for later tests.
        string table = Path.Combine(Game.Folder, "Resources", "I2Languages.csv");
        string original = File.ReadAllText(table);
        try
        {
            File.WriteAllText(table, original.Replace("key,English\n", "key,English,French\n")
                .Replace("optionsTitle,Options\n", "optionsTitle,Options,Réglages\n")
                .Replace("optionsUser,User\n", "optionsUser,User,Joueur\n"));
            Fresh();
            Game.Do("tap TapStart", "wait 2", "tap TapOptions", "wait 1");
            string look = Game.Look();
            Assert.Contains("Ui_Options(Clone)/Title: Options", look);
            // The User row shows the translated label followed by the player name.
            Assert.Contains("Ui_Options(Clone)/User: User Player", look);

            // Tapping the language button must update texts that are already open, without
            // reopening the popup.
            Game.Do("tap French.Tap");
            look = Game.Look();
            Assert.Contains("Ui_Options(Clone)/Title: Réglages", look);
            Assert.Contains("Ui_Options(Clone)/User: Joueur Player", look);
        }
        finally
        {
            File.WriteAllText(table, original);
            LanguageGlobal.SetLanguage(null);
        }
    }

    /// <summary>
    /// Starts a new save with clean analytics statics and lets start-up run for two seconds, so
    /// start-up downloads and events are finished before the test goes on.
    /// </summary>
    private static string Fresh()
    {
        string save = Restart(null);
        Game.Do("wait 2");
        return save;
    }

    /// <summary>
    /// A new process would start without the analytics statics that Game.Start keeps (cached storage, services).
    /// </summary>
    private static string Restart(string save)
    {
        Type mediator = typeof(AnalyticsMediator);
        // Nulling _storage, clearing _services and resetting TotalPurchasedCurrency make the next
        // start load analytics state again; passing null as save starts a new install.
        mediator.GetField("_storage", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ((IList)mediator.GetField("_services", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        AnalyticsMediator.TotalPurchasedCurrency = -1;
        return Game.Start(save);
    }

    /// <summary>
    /// Builds one metadata entry as JSON text. An empty dependency gives an empty Dependencies
    /// array, and Name must stay the first property for Download to read it back.
    /// </summary>
    private static string Meta(string name, DateTime updated, string platform, string dependency = "")
    {
        return "{\"Name\":\"" + name + "\",\"UpdatedAt\":\"" + updated.ToString("o") + "\",\"Dependencies\":["
            + (dependency == "" ? "" : "\"" + dependency + "\"") + "],\"Platforms\":[\"" + platform + "\"]}";
    }

    /// <summary>
    /// Puts the given entries in place of the server metadata for one downloader run and returns
    /// the downloader so tests can inspect its queue.
    /// </summary>
    private static AssetDownloader Download(params string[] meta)
    {
        string server = Path.Combine(Path.GetDirectoryName(Game.Folder), "stubs", "Server");
        string file = Path.Combine(server, "AssetMetaData.json");
        string original = File.ReadAllText(file);
        try
        {
            File.WriteAllText(file, "[" + string.Join(",", meta) + "]");
            foreach (string entry in meta)
            {
                // Splitting on quote marks puts the name fourth. For example, {"Name":"a",...
                // splits into "{", "Name", ":", "a", so index 3 is "a".
                string name = entry.Split('"')[3];
                string bundle = Path.Combine(server, "Bundles", "Standalone", name + ".unity3d");
                // Every name except hb.r.missing gets an empty zip if it has no bundle file. A
                // file parked with the .away suffix counts as present, so the failed-download test
                // keeps its gap.
                if (name != "hb.r.missing" && !File.Exists(bundle) && !File.Exists(bundle + ".away"))
                    ZipFile.Open(bundle, ZipArchiveMode.Create).Dispose();
            }
            // Waiting one second lets the downloads finish before finally puts the original
            // metadata back.
            AssetDownloader downloader = new GameObject("Downloader").AddComponent<AssetDownloader>();
            downloader.InitDownload(null);
            Game.Do("wait 1");
            return downloader;
        }
        finally
        {
            File.WriteAllText(file, original);
        }
    }

    private static int Count(string text, string part)
    {
        // The result is one less than the number of pieces. For example, "a|b|c" split on "|"
        // gives 3 pieces, so 2 matches; matches that overlap are not counted.
        return text.Split(new[] { part }, StringSplitOptions.None).Length - 1;
    }
}

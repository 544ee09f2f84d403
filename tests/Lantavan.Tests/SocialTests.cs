/*
 * Tests for social login, friends and requests, achievements, purchase validation and ads, driven
 * through the Game harness. Request and post results are checked in the server folder's
 * facebook.json, which records what the game sends. Dispose logs out after every test, and most
 * tests reach the landing screen through LandingLoggedOut. Achievement tests sign in to the game
 * service with a new random id each time, so progress left by other tests never clashes. Helpers
 * read state back from the platform Social API, from active scene objects and from the request
 * log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Ads;
using Purchasing;
using SocialModule;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class SocialTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test and disposes it afterwards, so every test ends
    /// logged out.
    /// </summary>
    public void Dispose()
    {
        SocialMediator.Logout(result => { });
    }

    [Fact]
    public void LeaderboardsLoginPicturesAndInviteGoThroughFacebook()
    {
        LandingLoggedOut();
        Game.Do("tap TapLeaderboards", "wait 0.5");
        // Before login, no leaderboard panel has a profile picture.
        Assert.All(Panels(), panel => Assert.Null(panel.userProfileImage.sprite));
        // Connecting logs in, refills the panels with friends and their pictures, and the invite
        // button then sends one request to the friends who can be invited.
        string output = Game.Output(() => Game.Do("tap FacebookConnect", "wait 1", "tap InviteFriendsPanel(Clone).InviteFriends", "wait 0.5"));
        Assert.True(SocialMediator.LoggedInToFb());
        Assert.Equal(new[] { "Robin Hart", "Casey Lee", "Morgan Diaz" }, Panels().Select(panel => panel.userName.text));
        Assert.All(Panels(), panel => Assert.NotNull(panel.userProfileImage.sprite));
        Assert.Contains("Social:Invite:Ranks-Succeeded", output);
        // LastOf reads the newest request written to facebook.json.
        JsonNode request = LastOf("Requests");
        Assert.Equal("Come and cook with me!", (string)request["Title"]);
        Assert.Equal(new[] { "100005", "100006" }, request["To"].AsArray().Select(id => (string)id));
    }

    [Fact]
    public void LifeRequestAsksFriendsOnlyWhenLoggedIn()
    {
        LandingLoggedOut();
        // The request count is taken first so the test can show that sending while logged out adds
        // nothing.
        int before = Facebook()["Requests"].AsArray().Count;
        Game.Do("tap TapLives", "wait 0.5", "tap TapAskFriends", "wait 0.5", "tap TapSend", "wait 0.5");
        Assert.Equal(before, Facebook()["Requests"].AsArray().Count);
        // The test logs in directly, not through the UI, then repeats the send; this records a
        // request to three friends and closes the popup.
        SocialMediator.Login(result => { });
        Game.Do("tap TapAskFriends", "wait 0.5", "tap TapSend", "wait 0.5");
        Assert.DoesNotContain("Ui_SendLifeRequest", Game.Look());
        JsonNode request = LastOf("Requests");
        Assert.Equal("Help!", (string)request["Title"]);
        Assert.Equal(new[] { "100002", "100003", "100004" }, request["To"].AsArray().Select(id => (string)id));
    }

    [Fact]
    public void SocialModuleDemoWorksButtonByButton()
    {
        // scene loads a demo scene instead of the game. Each tap presses one demo button in order,
        // with a short wait before the request.
        Game.Start(scene: "SocialModuleDemo");
        string output = Game.Output(() => Game.Do("tap SocialModuleDemo.Init", "tap SocialModuleDemo.LogIn", "tap SocialModuleDemo.FetchFriends",
            "tap SocialModuleDemo.FetchInvFriends", "tap SocialModuleDemo.ProfilePic", "tap SocialModuleDemo.Post", "tap SocialModuleDemo.PostPhoto",
            "wait 0.2", "tap SocialModuleDemo.Request"));
        string look = Game.Look();
        Assert.Contains("SocialModuleDemo/init: init: True", look);
        Assert.Contains("SocialModuleDemo/loggedIn: True", look);
        Assert.Contains("SocialModuleDemo/userInfo: user info: 100001 Alex Baker", look);
        Assert.Contains("SocialModuleDemo/friend: Friend: 100002 Robin Hart", look);
        Assert.Contains("SocialModuleDemo/invFriend: Friend: 100005 Jordan Reed https://www.facebook.example/100005", look);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<SocialModuleDemo>().image.sprite);
        Assert.Contains("result: sent: True", output);
        JsonArray posts = Facebook()["Posts"].AsArray();
        // The last two posts are the message and then the photo, in that order.
        Assert.Equal("doot doot", (string)posts[posts.Count - 2]["Message"]);
        Assert.Equal("screenie", (string)posts[posts.Count - 1]["Photo"]);
        Assert.Equal("100002", (string)LastOf("Requests")["To"][0]);
    }

    [Fact]
    public void LoggedOutLeaderboardShowsServerPlayersAsBotsByWorth()
    {
        LandingLoggedOut();
        Game.Do("tap TapLeaderboards", "wait 0.5");
        // When logged out, the leaderboard still lists the server's players and shows them by
        // worth. The connect button stays visible and there is no invite panel.
        Assert.Equal(new[] { "Robin Hart", "Casey Lee", "Morgan Diaz" }, Panels().Select(panel => panel.userName.text));
        Assert.Contains("Popups/Ui_Leaderboards(Clone)/List/LeaderboardPanel(Clone)/Worth: Level 1", Game.Look());
        Assert.True(GameObject.Find("Facebook").activeSelf);
        Assert.Null(GameObject.Find("InviteFriendsPanel(Clone)"));
    }

    [Fact]
    public void FriendsByScoreRankMissingScoresLast()
    {
        LandingLoggedOut();
        List<SocialPlayer> players = null;
        // The list is copied inside the callback, and the wait lets that callback run before the
        // assertions read it.
        FriendMediator.RetrieveFriendsOrderedByScore(2, (result, list) => players = list.ToList());
        Game.Do("wait 0.5");
        Assert.Equal(new[] { "Robin Hart", "Casey Lee", "Morgan Diaz" }, players.Select(player => player.User.Name));
        Assert.All(players, player => Assert.Equal(string.Empty, player.User.Link));
    }

    [Fact]
    public void AchievementEarnedAfterSignInShowsInGameService()
    {
        LandingLoggedOut();
        // The sequence opens the game-service option, connects, visits a friend's restaurant and
        // comes back, then opens the option again. Together these steps must earn and report
        // JustPoppingBy.
        string output = Game.Output(() => Game.Do("tap TapOptions", "wait 0.5", "tap TapSocialService", "tap Close", "wait 0.5",
            "tap TapLeaderboards", "wait 0.5", "tap FacebookConnect", "wait 1", "tap LeaderboardPanel(Clone).GoToRestaurant", "wait 1",
            "tap TapBack", "wait 1", "tap TapOptions", "wait 0.5", "tap TapSocialService"));
        Assert.True(SocialMediator.GameService.IsLoggedIn);
        Assert.Contains("Achievement JustPoppingBy 100%", output);
        Assert.True(Achievements.GetAchievementStatus("JustPoppingBy"));
        Assert.Equal(100, Achievements.GetPercentComplete("JustPoppingBy"));
    }

    [Fact]
    public void AchievementProgressIsLoadedThenAddedToUntilComplete()
    {
        string id = SignedIn();
        // Progress reported straight to the platform is what Init loads into the cache.
        Social.ReportProgress(id, 40, null);
        Achievements.Init();
        Assert.Equal(40, Achievements.GetPercentComplete(id));
        Assert.False(Achievements.GetAchievementStatus(id));
        // UpdateAchievement adds to the cached value: 40 + 25 = 65, then 65 + 35 = 100. After a
        // reload the achievement counts as complete, and a further 10 leaves it at 100.
        Achievements.UpdateAchievement(id, 25);
        Assert.Equal(65, ServiceProgress(id));
        Achievements.UpdateAchievement(id, 35);
        Assert.Equal(100, ServiceProgress(id));
        Achievements.Init();
        Assert.True(Achievements.GetAchievementStatus(id));
        Achievements.UpdateAchievement(id, 10);
        Assert.Equal(100, ServiceProgress(id));
    }

    [Fact]
    public void NewAchievementIsReportedAndCached()
    {
        string id = SignedIn();
        // An id with no earlier progress is sent to the service and cached at the same value.
        Achievements.UpdateAchievement(id, 30);
        Assert.Equal(30, ServiceProgress(id));
        Assert.Equal(30, Achievements.GetPercentComplete(id));
    }

    [Fact]
    public void AchievementsDoNothingWhenNotSignedIn()
    {
        string id = SignedIn();
        // The authenticated property is set to false by reflection and set back to true in
        // finally, so later tests stay signed in.
        AuthenticatedProperty().SetValue(Social.localUser, false);
        try
        {
            Achievements.UpdateAchievement(id, 50);
            // While not signed in, the update is dropped: the cache answers -1 and the service has
            // no entry for the id.
            Assert.Equal(-1, Achievements.GetPercentComplete(id));
            Assert.False(Achievements.GetAchievementStatus(id));
            Assert.Null(ServiceProgress(id));
        }
        finally
        {
            AuthenticatedProperty().SetValue(Social.localUser, true);
        }
    }

    [Fact]
    public void AppsFlyerDemoValidatesReceiptAsUnconfirmed()
    {
        Game.Start(scene: "AppsFlyerDemo");
        // Look shows the demo's GUI buttons as text, and the taps name them by their labels.
        Assert.Contains("GUI: 0/12 | Init Services | Validate Receipt | heck Deeplink", Game.Look());
        string output = Game.Output(() => Game.Do("tap Init Services", "tap Validate Receipt"));
        Assert.Contains("AppsFlyer setAppsFlyerKey YOUR_APPSFLYER_DEV_KEY", output);
        Assert.Contains("AppsFlyer validateReceipt pelrilor.product 0.99 AUD", output);
        Assert.Contains("Unconfirmed error: Receipt validation failed", output);
    }

    [Fact]
    public void UnconfirmedPurchaseIsRecordedButNotTracked()
    {
        Game.Start();
        Game.Do("wait 0.5");
        // The unvalidated purchase is logged as Unconfirmed and no purchase event is tracked.
        string output = Game.Output(() => AnalyticsMediator.FirePurchaseEvent("hb.diamond.50", "AUD", "receipt", "sig", "0.99", "Store", true));
        Assert.Contains("Purchase:Appsflyer:Unconfirmed", output);
        Assert.DoesNotContain("af_purchase", output);
        PurchaseIntegrity answer = PurchaseIntegrity.Confirmed;
        string error = null;
        // A new wrapper that was never initialised answers Unconfirmed with the message "Not
        // Initialised" through its callback.
        new AppsFlyerWrapper().ValidatePurchase("hb.diamond.50", "AUD", "receipt", "sig", "0.99", (result, message) => { answer = result; error = message; });
        Assert.Equal(PurchaseIntegrity.Unconfirmed, answer);
        Assert.Equal("Not Initialised", error);
    }

    [Fact]
    public void AdDemoFindsNoAds()
    {
        Game.Start(scene: "Demo");
        Assert.Contains("GUI: Mediation | Interstitial: False | VideoIncentivised: Fetch", Game.Look());
        // With no ads loaded, the interstitial reports Failed.
        string output = Game.Output(() => Game.Do("tap Mediation", "tap Interstitial: False", "tap VideoIncentivised: Fetch"));
        Assert.Contains("HeyzapAds ShowMediationTestSuite", output);
        Assert.Contains("Interst: Failed", Game.Look());
    }

    [Fact]
    public void WinOffersNoAdWhenNoneAvailableAndShowAdFails()
    {
        LandingLoggedOut();
        Assert.True(MatchMediator.LoadLevel(4));
        string output = Game.Output(() =>
        {
            // A win popup is spawned directly on level 4. Tapping ShowAd with no rewarded video
            // loaded logs a click and a failure but never a shown ad.
            UserInterface.System.PopupMachine.Spawn(new WinPopup(3, 0, 5000));
            Game.Do("wait 0.5", "tap ShowAd");
        });
        Assert.False(AdVendor.IncentivisedAvailable());
        Assert.DoesNotContain("Ads:Shown", output);
        Assert.Contains("Ads:Clicked", output);
        Assert.Contains("Ads:Failed", output);
    }

    [Fact]
    public void WinOffersALoadedAdAndWatchingItPaysTheLevelCoinsAgain()
    {
        LandingLoggedOut();
        Assert.True(MatchMediator.LoadLevel(4));
        // RewardedVideoLoaded is forced on for this test and reset in finally, so other tests see
        // no ad.
        Heyzap.HeyzapAds.RewardedVideoLoaded = true;
        string output;
        try
        {
            output = Game.Output(() =>
            {
                UserInterface.System.PopupMachine.Spawn(new WinPopup(3, 0, 5000));
                Game.Do("wait 0.5", "tap ShowAd", "wait 6");
            });
        }
        finally
        {
            Heyzap.HeyzapAds.RewardedVideoLoaded = false;
        }
        Assert.Contains("Ads:Shown", output);
        Assert.Contains("Ads:IncentiviedComplete", output);
        // Reads the level's coin total from the Total row, using the last word after a space. For
        // example, ".../Total: 250" gives 250.
        int total = int.Parse(Game.Look().Split('\n').First(l => l.Contains("/Total: ")).Split(' ').Last());
        int coins = Bank.Amount(Currency.Standard);
        Game.Do("tap TapNext", "wait 2");
        Assert.Contains("Popup: Ui_AdReward(Clone)", Game.Look());
        Game.Do("tap TapClaim", "wait 1");
        // Claiming the ad reward pays the level total again on top of the balance taken before
        // tapping Next.
        Assert.Equal(coins + total, Bank.Amount(Currency.Standard));
    }

    /// <summary>
    /// Logs out, goes to the landing screen and closes the two popups shown on arrival.
    /// </summary>
    private static void LandingLoggedOut()
    {
        SocialMediator.Logout(result => { });
        Game.ToLanding();
        Game.Do("tap Close", "wait 0.5", "tap Close", "wait 0.5");
    }

    /// <summary>
    /// Signs in to the game service and returns a new achievement id with a random hex suffix, so
    /// no earlier progress exists for it.
    /// </summary>
    private static string SignedIn()
    {
        SocialMediator.GameService.Login(result => { });
        return "TE." + Guid.NewGuid().ToString("N");
    }

    private static System.Reflection.PropertyInfo AuthenticatedProperty()
    {
        return Social.localUser.GetType().GetProperty("authenticated");
    }

    /// <summary>
    /// Returns the service's percentage for id, or null if the service has no entry. loaded is read
    /// straight after the call, so the callback must run before LoadAchievements returns.
    /// </summary>
    private static double? ServiceProgress(string id)
    {
        IAchievement[] loaded = null;
        Social.LoadAchievements(achievements => loaded = achievements);
        IAchievement found = loaded.FirstOrDefault(achievement => achievement.id == id);
        return found == null ? null : found.percentCompleted;
    }

    private static List<LeaderboardPanel> Panels()
    {
        // Collects active LeaderboardPanel clones from every object the engine loop tracks,
        // skipping objects that compare equal to null.
        return EngineLoop.AllObjects.Where(go => go != null && go.activeInHierarchy && go.name == "LeaderboardPanel(Clone)")
            .Select(go => go.GetComponent<LeaderboardPanel>()).ToList();
    }

    private static JsonObject Facebook()
    {
        // Parses the log file again on every call, so it includes writes made since the last read.
        return JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(Game.Folder), "stubs", "Server", "facebook.json"))).AsObject();
    }

    private static JsonNode LastOf(string key)
    {
        JsonArray entries = Facebook()[key].AsArray();
        return entries[entries.Count - 1];
    }
}

/*
 * Checks the services around the game against a local GameServer: ad routing and callbacks, score
 * board and ads HTTP calls, first-run and login counts, the rate popup, cross promotion,
 * screenshots, icon caching, event helpers and logging. Tests that need the scene call
 * Play.NewRun, which points the client at Play's shared server made with 0 and 3, the ads mode and
 * rate it reports; one test starts a server with other numbers, and one a stopped server with
 * nothing behind its address. Ad events are counted through AdsController's static events, and
 * coroutine replies are awaited by stepping frames with Play.Until.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.Json;
using CommonWorkFlow;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// Most seconds of frames Play.Until steps while waiting for a reply or coroutine; Until fails
    /// the test when time runs out.
    /// </summary>
    const float Net = 30;

    /// <summary>
    /// Counters for the ad events; xUnit makes a new instance of the class for each test, so every
    /// test starts them at 0.
    /// </summary>
    int opened;
    int closed;
    int completed;
    int failed;

    void Opened()
    {
        opened++;
    }

    void Closed()
    {
        closed++;
    }

    void Completed()
    {
        completed++;
    }

    void Failed()
    {
        failed++;
    }

    /// <summary>
    /// The events are static, so a handler added here stays until removed; each test pairs
    /// Listen(true) with Listen(false) in finally.
    /// </summary>
    void Listen(bool on)
    {
        if (on)
        {
            AdsController.OnInterstitialOpening += Opened;
            AdsController.OnInterstitialClosed += Closed;
            AdsController.OnRewardedVideoComplete += Completed;
            AdsController.OnRewardedVideoFailed += Failed;
        }
        else
        {
            AdsController.OnInterstitialOpening -= Opened;
            AdsController.OnInterstitialClosed -= Closed;
            AdsController.OnRewardedVideoComplete -= Completed;
            AdsController.OnRewardedVideoFailed -= Failed;
        }
    }

    /// <summary>
    /// Waits until BeginScenceController has no running routines, so what it began at start is done
    /// before ads are driven.
    /// </summary>
    static void Settle()
    {
        Play.Until(() => BeginScenceController._instance.routines.Count == 0, Net);
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter while the action runs and puts the old writer back in
    /// finally, even if the action throws; tests read log lines and Open URL lines from the result.
    /// </summary>
    static string Capture(Action action)
    {
        TextWriter _old = Console.Out;
        StringWriter _out = new StringWriter();
        Console.SetOut(_out);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(_old);
        }
        return _out.ToString();
    }

    /// <summary>
    /// Turns a coroutine that reports through a callback into a return value: the lambda stores the
    /// reply and sets a flag, the coroutine runs on BaseService's instance, and frames are stepped
    /// until the flag is set.
    /// </summary>
    static string Get(Func<Action<string>, IEnumerator> call)
    {
        bool _done = false;
        string _text = null;
        BaseService._instance.StartCoroutine(call(r =>
        {
            _text = r;
            _done = true;
        }));
        Play.Until(() => _done, Net);
        return _text;
    }

    /// <summary>
    /// Takes the data array of the reply's first element and returns the one row flagged me; Single
    /// throws when none or several are flagged.
    /// </summary>
    static JsonElement Mine(string topScore)
    {
        JsonElement _data = JsonDocument.Parse(topScore).RootElement[0].GetProperty("data");
        return _data.EnumerateArray().Single(row => row.GetProperty("me").GetBoolean());
    }

    /// <summary>
    /// Stores a fresh random device id and returns it, so the server sees a new player that earlier
    /// runs cannot collide with.
    /// </summary>
    static string NewDevice()
    {
        return HTTPControllerScript.deviceID = "svc-" + Guid.NewGuid().ToString("N");
    }

    [Fact]
    public void AdxModeFromServerShowsAdxBannerUsesServerRateAndRewardsVideo()
    {
        // Own server reporting mode 2 and rate 4, unlike Play's shared one; only it is stopped at
        // the end.
        GameServer.Server _server = new GameServer.Server(2, 4);
        _server.Start();
        Listen(true);
        try
        {
            Play.NewRun(null, _server.Url);
            Settle();
            BaseService._instance.ShowAds(true, true);
            EngineHost.Step(1f / 60);
            Assert.True(AdsController.instance.isShowBannerAdx);
            Assert.False(AdsController.instance.isShowBannerAdmob);
            Assert.Equal(4, BeginScenceController._instance.GetCurrentAdsRate());
            // In this mode the rewarded video completes within the call.
            BaseService._instance.ShowRewardVideo();
            Assert.Equal(1, completed);
            Assert.Equal(0, failed);
        }
        finally
        {
            Listen(false);
            _server.Stop();
        }
    }

    /// <summary>
    /// Modes 0 and 1 both show the Admob banner; 2 shows Adx and 3 Iron.
    /// </summary>
    [Theory]
    [InlineData(0, "isShowBannerAdmob")]
    [InlineData(1, "isShowBannerAdmob")]
    [InlineData(2, "isShowBannerAdx")]
    [InlineData(3, "isShowBannerIron")]
    public void EachModeRoutesBannerAndInterstitialToItsNetwork(int mode, string flag)
    {
        string[] _flags = { "isShowBannerAdmob", "isShowBannerFAN", "isShowBannerAdx", "isShowBannerIron" };
        Play.NewRun();
        Settle();
        AdsController _ads = AdsController.instance;
        Listen(true);
        try
        {
            _ads.SetModeActive(mode);
            _ads.ShowBanner();
            EngineHost.Step(1f / 60);
            Assert.True(_ads.isShowBanner);
            // Exactly the named banner flag, read by reflection, is on.
            Assert.All(_flags, f => Assert.Equal(f == flag, (bool)Play.Field(_ads, f)));
            _ads.HideBanner();
            Assert.False(_ads.isShowBanner);
            _ads.LoadInterstitial();
            EngineHost.Step(1f / 60);
            Assert.True(_ads.isLoadedInterstitial);
            Assert.Equal(0, opened);
            // Cleared first, so the check below shows that showing the interstitial sets it.
            BeginScenceController.isViewedAds = false;
            _ads.ShowInterstitial();
            Assert.True(opened > 0 && closed > 0);
            Assert.True(BeginScenceController.isViewedAds);
        }
        finally
        {
            Listen(false);
        }
    }

    [Fact]
    public void ShowAdsHidesBannerAndShowsInterstitialOnLoadOnlyWhenAsked()
    {
        Play.NewRun();
        Settle();
        Listen(true);
        try
        {
            BaseService._instance.ShowAds(true, true);
            EngineHost.Step(1f / 60);
            Assert.True(AdsController.instance.isShowBannerAdmob);
            // ShowAds(true, false) hides the banner.
            BaseService._instance.ShowAds(true, false);
            Assert.False(AdsController.instance.isShowBanner || AdsController.instance.isShowBannerAdmob);
            // With the third argument false the interstitial is only loaded; passing true shows it
            // once loaded, raising opening and closing once each.
            BaseService._instance.ShowAds(false, false);
            EngineHost.Step(1f / 60);
            Assert.True(AdsController.instance.isLoadedInterstitial);
            Assert.Equal(0, opened);
            BaseService._instance.ShowAds(false, false, true);
            EngineHost.Step(1f / 60);
            Assert.Equal(1, opened);
            Assert.Equal(1, closed);
            // Mode 1 with FAN and Admob both loaded: FAN alone is shown.
            AdsController.instance.SetModeActive(1);
            AdsFANScript.instance.isLoadedInterstitial = true;
            BaseService._instance.ShowAds(false, false, true);
            EngineHost.Step(1f / 60);
            // Showing FAN does not raise OnInterstitialOpening, so the count stays 1, and the
            // unused Admob interstitial stays loaded.
            Assert.Equal(1, opened);
            Assert.True(AdsAdmobScript.instance.isLoadedInterstitial);
        }
        finally
        {
            Listen(false);
        }
    }

    /// <summary>
    /// Only Finished counts as complete; Skipped and Failed both raise the failed event. The
    /// private callback is called directly, so no ad plays.
    /// </summary>
    [Theory]
    [InlineData(ShowResult.Finished, 1, 0)]
    [InlineData(ShowResult.Skipped, 0, 1)]
    [InlineData(ShowResult.Failed, 0, 1)]
    public void RewardedVideoCountsOnlyWhenFinished(ShowResult result, int complete, int fail)
    {
        Play.NewRun();
        Listen(true);
        try
        {
            Play.Call(AdsUnityScript.instance, "AdCallbackhanler", result);
            Assert.Equal(complete, completed);
            Assert.Equal(fail, failed);
        }
        finally
        {
            Listen(false);
        }
    }

    [Fact]
    public void FirstRunIsMarkedAndLoginsAreCountedAcrossRuns()
    {
        string _folder = Play.NewFolder();
        // Cleared first, so the true checked next is set by this run starting on an empty folder.
        BaseService.isFirstTimePlayGame = false;
        Play.NewRun(_folder);
        Assert.True(BaseService.isFirstTimePlayGame);
        // The first run stores IS_FIRST_PLAY as the string false and a login count of 0; a second
        // run on the same folder raises the count to 1.
        Assert.Equal("false", PlayerPrefs.GetString("IS_FIRST_PLAY"));
        Assert.Equal(0, PlayerPrefs.GetInt("timeLoginGame"));
        EngineHost.Quit();
        Play.NewRun(_folder);
        Assert.Equal(1, PlayerPrefs.GetInt("timeLoginGame"));
        Assert.Equal(1, BaseService._instance.timeLoginGame);
    }

    [Fact]
    public void RatePopupShowsOnFifthCallAndFollowsTheOptions()
    {
        Play.NewRun();
        BaseService _service = BaseService._instance;
        // The first four calls return false and the fifth true; PopupRateOptions(false) keeps it
        // false, and PopupRateOptions(true) starts the count of five again.
        Assert.Equal(new[] { false, false, false, false, true }, Enumerable.Range(0, 5).Select(i => _service.isShowRatePopup()));
        _service.PopupRateOptions(false);
        Assert.False(_service.isShowRatePopup());
        _service.PopupRateOptions(true);
        Assert.Equal(new[] { false, false, false, false, true }, Enumerable.Range(0, 5).Select(i => _service.isShowRatePopup()));
    }

    [Fact]
    public void CrossAdsLogsOneViewAndOpensTheGameLink()
    {
        Play.NewRun();
        Play.Until(() => CrossAdsController.isHaveAds(), Net);
        // Views are counted per game id and either 31 or 33 may be shown, so their sum is
        // compared.
        int _before = Play.Server.Views("31") + Play.Server.Views("33");
        // Two calls in a row log one view and open one store link; the extra 0.3 s leaves time for
        // a second request to show up.
        string _out = Capture(() =>
        {
            BaseService._instance.ShowCrossAds();
            BaseService._instance.ShowCrossAds();
            Play.Until(() => Play.Server.Views("31") + Play.Server.Views("33") > _before, Net);
            EngineHost.Run(0.3f);
        });
        Assert.Equal(_before + 1, Play.Server.Views("31") + Play.Server.Views("33"));
        Assert.Single(_out.Split('\n'), l => l.StartsWith("Open URL: "));
        Assert.Matches("Open URL: market://details\\?id=com\\.example\\.game3[13]", _out);
        Assert.True(AdsController.instance.isShowBanner);
    }

    [Fact]
    public void ScreenShotIsSavedAsPngInTheDataFolder()
    {
        Play.NewRun();
        BaseService.TakeScreenShot();
        // NewRun gave a fresh data folder, so Single finds just the file this call wrote.
        string _shot = Assert.Single(Directory.GetFiles(Application.persistentDataPath, "Screenshot*.png"));
        Assert.NotNull(FileController.LoadTextureFromFile(_shot));
    }

    [Fact]
    public void RateMeOpensTheGamesStorePage()
    {
        // Needs no scene: it prints one Open URL line for the store page of
        // Application.identifier.
        string _out = Capture(BaseService.RateMe);
        Assert.Equal("Open URL: market://details?id=" + Application.identifier, _out.Trim());
    }

    [Fact]
    public void FacebookIsActivatedAfterStartAndOnResume()
    {
        // The IsInitialized setter is reached by reflection to clear it; start activates Facebook
        // within half a second, a pause leaves it inactive and a resume activates it again.
        typeof(FB).GetProperty("IsInitialized").SetValue(null, false);
        Play.NewRun();
        Play.Until(() => FB.IsInitialized, 0.5f);
        typeof(FB).GetProperty("IsInitialized").SetValue(null, false);
        Play.Call(BaseService._instance, "OnApplicationPause", true);
        Assert.False(FB.IsInitialized);
        Play.Call(BaseService._instance, "OnApplicationPause", false);
        Assert.True(FB.IsInitialized);
    }

    [Fact]
    public void ScoreCallsSubmitRankRenameAndList()
    {
        // The static device id is saved here and put back in finally, so later tests keep the
        // earlier id.
        string _device = HTTPControllerScript.deviceID;
        try
        {
            Play.NewRun();
            // Ann submits 700001 from a new device; her row in the top scores carries it and her
            // rank is kept.
            string _ann = NewDevice();
            Assert.Contains("\"return\":true", Get(r => HTTPControllerScript.SubmitScore(700001, "Ann", 22, r)));
            Assert.Equal(700001, Mine(Get(r => HTTPControllerScript.getTopScore(0, "Ann", 22, r))).GetProperty("score").GetInt32());
            int _rank = JsonDocument.Parse(Get(r => HTTPControllerScript.GetRank(700001, "Ann", 22, r))).RootElement.GetProperty("rank").GetInt32();
            // Bob submits 700002 from another device and renames himself; getTopScore with an
            // empty name still finds his row.
            NewDevice();
            Get(r => HTTPControllerScript.SubmitScore(700002, "Bob", 22, r));
            Assert.Contains("\"return\":true", Get(r => HTTPControllerScript.ChangeName("Bob Jr", 22, r)));
            Assert.Equal("Bob Jr", Mine(Get(r => HTTPControllerScript.getTopScore(0, "", 22, r))).GetProperty("name").GetString());
            // Bob's higher score takes the rank Ann had, moving her one place down.
            Assert.Contains("\"rank\":" + _rank + "}", Get(r => HTTPControllerScript.GetRank(700002, "Bob Jr", 22, r)));
            HTTPControllerScript.deviceID = _ann;
            Assert.Contains("\"rank\":" + (_rank + 1) + "}", Get(r => HTTPControllerScript.GetRank(700001, "Ann", 22, r)));
            // A device that never submitted cannot be renamed.
            NewDevice();
            Assert.Contains("\"return\":false", Get(r => HTTPControllerScript.ChangeName("Nobody", 22, r)));
        }
        finally
        {
            HTTPControllerScript.deviceID = _device;
        }
    }

    [Fact]
    public void AdsCallsGiveModeRateGamesAndLogViews()
    {
        Play.NewRun();
        // Play's shared server was made with 0 and 3, which come back as mode and rate; it lists
        // games 31 to 33 and counts views per id.
        Assert.Contains("\"mode\":0", Get(HTTPControllerScript.GetAdsConfig));
        Assert.Contains("\"rate\":3", Get(HTTPControllerScript.GetAdsRate));
        JsonElement _games = JsonDocument.Parse(Get(HTTPControllerScript.GetListBanner)).RootElement.GetProperty("data");
        Assert.Equal(new[] { "31", "32", "33" }, _games.EnumerateArray().Select(g => g.GetProperty("id").GetString()));
        int _before = Play.Server.Views("32");
        BaseService._instance.StartCoroutine(HTTPControllerScript.LogViewBanner(0, "32"));
        Play.Until(() => Play.Server.Views("32") == _before + 1, Net);
    }

    [Fact]
    public void ServerAcceptsTheClientsHashAndRejectsAWrongOne()
    {
        string _device = HTTPControllerScript.deviceID;
        try
        {
            Play.NewRun();
            // Two raw requests differ only in the hash: the hash of the sent score 4321 is
            // accepted and the hash of 4320 refused.
            string _url = HTTPControllerScript.urlRequest + "/api/services/userscore?deviceid=" + NewDevice() + "&gameid=20&name=Eve&modeid=22&score=";
            WWW _good = new WWW(_url + "4321&hash=" + StringCipher.GetMd5Hash(4321));
            WWW _bad = new WWW(_url + "4321&hash=" + StringCipher.GetMd5Hash(4320));
            Play.Until(() => _good.isDone && _bad.isDone, Net);
            Assert.Equal("{\"return\":true}", _good.text);
            Assert.Equal("{\"return\":false}", _bad.text);
        }
        finally
        {
            HTTPControllerScript.deviceID = _device;
        }
    }

    /// <summary>
    /// Names with a non-ASCII letter and spaces are checked too.
    /// </summary>
    [Theory]
    [InlineData("Ann")]
    [InlineData("Zoë the Long Shooter")]
    public void RecoveryStoresNameAndBestFromTheTopScoreRow(string name)
    {
        string _device = HTTPControllerScript.deviceID;
        try
        {
            Play.NewRun();
            NewDevice();
            Get(r => HTTPControllerScript.SubmitScore(4242, name, 22, r));
            BaseService _service = BaseService._instance;
            // RecoveryDataDeleted is private, so it is fetched by reflection and run as a
            // coroutine; it stores the name and, as a string, the best score of this device's row.
            Coroutine _run = _service.StartCoroutine((IEnumerator)Play.Call(_service, "RecoveryDataDeleted"));
            Play.Until(() => _run.done, Net);
            Assert.Equal(name, PlayerPrefsController.GetStringData("USER_NAME", null));
            Assert.Equal("4242", PlayerPrefsController.GetStringData("BEST_SCORE", null));
        }
        finally
        {
            HTTPControllerScript.deviceID = _device;
        }
    }

    [Fact]
    public void RecoveryWithoutServerNamesAGuest()
    {
        Play.NewRun();
        // Started then stopped, this server leaves an address with nothing listening.
        GameServer.Server _gone = new GameServer.Server(0, 3);
        _gone.Start();
        _gone.Stop();
        HTTPControllerScript.urlRequest = _gone.Url;
        BaseService _service = BaseService._instance;
        Coroutine _run = _service.StartCoroutine((IEnumerator)Play.Call(_service, "RecoveryDataDeleted"));
        Play.Until(() => _run.done, Net);
        // Without a reply the name falls back to Guest and four digits, and no best score is
        // stored.
        Assert.Matches("^Guest[0-9]{4}$", PlayerPrefsController.GetStringData("USER_NAME", ""));
        Assert.False(PlayerPrefs.HasKey("BEST_SCORE"));
    }

    [Fact]
    public void IconIsDownloadedIntoTheDataFolder()
    {
        Play.NewRun();
        LoadIconAds _icons = new GameObject("Icons").AddComponent<LoadIconAds>();
        string _file = Path.Combine(Application.persistentDataPath, "icon31.png");
        // With true the image is downloaded to icon plus the id and .png in the data folder; the
        // served file is 80 pixels wide.
        _icons.SetDataLoad("31", true, HTTPControllerScript.urlRequest + "/images/icon31.png");
        Play.Until(() => File.Exists(_file), Net);
        Assert.Equal(80, FileController.LoadTextureFromFile(_file).width);
    }

    [Fact]
    public void CachedIconIsKeptAndFailedLoadsAndPathsOutsideTheDataFolderAreNotSaved()
    {
        Play.NewRun();
        string _data = Application.persistentDataPath;
        string _outside = _data + "-outside.png";
        // A 7-wide icon33 saved first must survive: a cached icon is not downloaded again.
        FileController.SaveTextureToFile(new Texture2D(7, 7), Path.Combine(_data, "icon33.png"));
        LoadIconAds _icons = new GameObject("Icons").AddComponent<LoadIconAds>();
        _icons.SetDataLoad("33", true, HTTPControllerScript.urlRequest + "/images/icon33.png");
        // 34 points at a text file, 35 passes false with a non-image address, and the last id
        // climbs out of the data folder with ../; none may leave a file.
        _icons.SetDataLoad("34", true, HTTPControllerScript.urlRequest + "/images/icon34.txt");
        _icons.SetDataLoad("35", false, HTTPControllerScript.urlRequest + "/api/services/mediation");
        _icons.SetDataLoad("/../../" + Path.GetFileName(_data) + "-outside", true, HTTPControllerScript.urlRequest + "/images/icon31.png");
        Play.Until(() => _icons.routines.Count == 0, Net);
        Assert.Equal(7, FileController.LoadTextureFromFile(Path.Combine(_data, "icon33.png")).width);
        Assert.False(File.Exists(_outside));
        // Ordinal order puts PlayerPrefs.json before icon33.png, since capitals sort before lower
        // case.
        Assert.Equal(new[] { "PlayerPrefs.json", "icon33.png" }, Directory.GetFiles(_data).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
    }

    [Fact]
    public void FileControllerSavesAndLoadsATexture()
    {
        string _file = Path.Combine(Play.NewFolder(), "t.png");
        // A missing file loads as null, and saving null writes nothing.
        Assert.Null(FileController.LoadTextureFromFile(_file));
        FileController.SaveTextureToFile(null, _file);
        Assert.False(FileController.isHaveImg(_file));
        FileController.SaveTextureToFile(new Texture2D(12, 34), _file);
        Texture2D _back = FileController.LoadTextureFromFile(_file);
        Assert.Equal((12, 34), (_back.width, _back.height));
    }

    /// <summary>
    /// State 0 shows the item as selected with its ball, 1 the ball alone, 2 hides the ball and
    /// shows the price. SetData without a sprite keeps the current one; with one it swaps it in.
    /// </summary>
    [Theory]
    [InlineData(0, true, true, false)]
    [InlineData(1, false, true, false)]
    [InlineData(2, false, false, true)]
    public void ShopItemShowsSelectedBoughtOrLocked(int state, bool selected, bool ball, bool price)
    {
        ItemBallShop _item = new GameObject("Item").AddComponent<ItemBallShop>();
        _item.imgBall = new GameObject("Ball").AddComponent<Image>();
        _item.priceTag = new GameObject("Price");
        _item._imgSelected = new GameObject("Selected");
        Sprite _old = new Sprite();
        Sprite _new = new Sprite();
        _item.imgBall.sprite = _old;
        _item.SetData(state);
        Assert.Equal((selected, ball, price), (_item._imgSelected.activeSelf, _item.imgBall.gameObject.activeSelf, _item.priceTag.activeSelf));
        Assert.Same(_old, _item.imgBall.sprite);
        _item.SetData(state, _new);
        Assert.Same(_new, _item.imgBall.sprite);
    }

    [Fact]
    public void MonitorAddsReplacesRemovesAndDispatchesListeners()
    {
        CEventMonitor<int> _monitor = new GameObject("Monitor").AddComponent<CEventMonitor<int>>();
        string _log = "";
        ListenerDel<int> _a = (k, v) => _log += "a" + k + v;
        ListenerDel<int> _b = (k, v) => _log += "b" + v;
        ListenerDel<int> _c = (k, v) => _log += "c" + v;
        // Adding a twice keeps one copy, so the first dispatch logs a once and then b, and an
        // event nobody listens to logs nothing.
        _monitor.AddEventListener("hit", _a);
        _monitor.AddEventListener("hit", _a);
        _monitor.AddEventListener("hit", _b);
        _monitor.DisPatchEvent("hit", 1);
        _monitor.DisPatchEvent("miss", 9);
        Assert.Equal("ahit1b1", _log);
        // Removing c, never added, changes nothing; once a is removed only b hears InvokeEvent.
        _monitor.RemoveEventListener("hit", _c);
        _monitor.RemoveEventListener("hit", _a);
        _monitor.InvokeEvent("hit", 2);
        Assert.Equal("ahit1b1b2", _log);
        // AddKeyEventListener replaces the event's listeners with c, so dispatch 3 logs only c3,
        // and removing c leaves the event with none.
        _monitor.AddKeyEventListener("hit", _c);
        _monitor.DisPatchEvent("hit", 3);
        Assert.Equal("ahit1b1b2c3", _log);
        _monitor.RemoveEventListener("hit", _c);
        Assert.False(_monitor.HasEventListener("hit"));
        _monitor.DisPatchEvent("hit", 4);
        Assert.Equal("ahit1b1b2c3", _log);
    }

    [Fact]
    public void DispatcherPostsToTheListenersOfThatEvent()
    {
        MonoBehaviour _sender = new GameObject("Sender").AddComponent<MonoBehaviour>();
        string _log = "";
        // Listeners get the sender and the parameter; both 901 listeners run in order of
        // registering, a post without parameter passes a value that prints as nothing, and the
        // post to 903, which has no listener, does nothing.
        _sender.RegisterListener((EventID)901, (s, p) => _log += "a" + (s == _sender) + p + ";");
        _sender.RegisterListener((EventID)901, (s, p) => _log += "b" + p + ";");
        _sender.RegisterListener((EventID)902, (s, p) => _log += "x;");
        _sender.PostEvent((EventID)901, 5);
        _sender.PostEvent((EventID)901);
        _sender.PostEvent((EventID)903, 1);
        Assert.Equal("aTrue5;b5;aTrue;b;", _log);
    }

    [Fact]
    public void EscapeClosesTheReviewPanel()
    {
        Play.NewRun();
        Assert.True(Play.Shown("Canvas/ReviewPanel"));
        Play.Do("wait 0.1");
        Assert.True(Play.Shown("Canvas/ReviewPanel"));
        Play.Do("key Escape");
        Assert.False(Play.Shown("Canvas/ReviewPanel"));
    }

    [Fact]
    public void CommonLogsWarnsAndAssertsUnderDebugAndAssert()
    {
        // Log enabling is saved and restored around the capture.
        bool _enabled = Debug.unityLogger.logEnabled;
        Debug.unityLogger.logEnabled = true;
        string _out;
        try
        {
            _out = Capture(() =>
            {
                // Warning writes only when its condition is false, and a null extra argument
                // before or after the message does not show in the output.
                Common.Log("one");
                Common.Log("{0}-{1}", "two", 2);
                Common.LogWarning("three", null);
                Common.LogWarning(null, "four {0}", 4);
                Common.Warning(true, "hidden");
                Common.Warning(false, "five");
                Common.Warning(true, "hidden", null);
                Common.Warning(false, "six", null);
                Common.Warning(false, null, "seven {0}", 7);
            });
        }
        finally
        {
            Debug.unityLogger.logEnabled = _enabled;
        }
        Assert.Equal(new[] { "one", "two-2", "three", "four 4", "five", "six", "seven 7" }, _out.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        // Assert is silent on true and throws UnityException on false, formatting the message when
        // arguments follow.
        Common.Assert(true);
        Common.Assert(true, "fine");
        Assert.Throws<UnityException>(() => Common.Assert(false));
        Assert.Equal("bad", Assert.Throws<UnityException>(() => Common.Assert(false, "bad")).Message);
        Assert.Equal("bad 3", Assert.Throws<UnityException>(() => Common.Assert(false, "bad {0}", 3)).Message);
    }
}

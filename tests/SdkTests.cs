// The SDK bridge (UnityCallSDK): its jobs, then the rules they rest on.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using com.obritra.sdk;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SdkTests
{
    /// <summary>
    /// Each access reads the shared SingleData instance, so every test works on the bridge object
    /// the current World holds.
    /// </summary>
    private static UnityCallSDK Sdk => SingleData<UnityCallSDK>.Instance;

    /// <summary>
    /// Counts the recorded plugin calls with this method name and id.
    /// </summary>
    private static int Count(string method, string id) => World.SdkCalls(method, id).Count();

    [Fact]
    public void StartUpInitialisesTheSdkAndOpensAds()
    {
        World.Start();
        Assert.Equal("Lobby", EngineHost.ActiveScene);
        // Start-up sends id 103 once and leaves timeDone and isInitSucced both set.
        Assert.Equal(1, Count("U3dCallIOS", "103"));
        Assert.True(UnityCallSDK.timeDone && Sdk.isInitSucced);
        // A failed init (802) still runs the start's callback and opens ads; no splash when it has no ad.
        bool started = false;
        // Replacing the start callback shows whether the failure path runs it, and clearing
        // timeDone shows whether that path sets it again.
        Sdk.InitAndroidAction = () => started = true;
        UnityCallSDK.timeDone = false;
        World.Do("ads 103 2", "send UnityCallSDK SDKCallU3D 802");
        Assert.True(started && UnityCallSDK.timeDone && !Sdk.isInitSucced);
        Assert.Equal(1, Count("U3dCallIOS", "103"));
        Assert.DoesNotContain("Exception", World.Log);
    }

    [Fact]
    public void MessagesReachTheAdSdk()
    {
        World.Start();
        // Cleared so the list below holds only these five calls, in call order; a missing argument
        // is recorded as strNull, and getGameProgress pads its unused slots with spaces.
        U3dPlugin.Calls.Clear();
        UnityCallSDK.U3dCallSDK("77", "a", 2);
        UnityCallSDK.U3dCallSDKGameProgress("Game_ZhanQain", "ChooseMapBtn1_1");
        UnityCallSDK.U3dCallSDKGameProgressZYSDK("k", "v");
        UnityCallSDK.U3dCallFireBase("fb", "p", 1, 2, 3);
        UnityCallSDK.OnlyMsgCallSDK("218", "x");
        Assert.Equal(new[] { "U3dCallIOS 77 a 2", "getGameProgress Game_ZhanQain ChooseMapBtn1_1   ", "getGameProgressZYSDK k v",
            "getGameProgress fb p 1 2 3", "U3dCallAdListener 218 x strNull" }, U3dPlugin.Calls);
        // The answer for an id is split on commas, so "3,x" reads back as two strings.
        World.Do("ads 77 3,x");
        Assert.Equal(new[] { "3", "x" }, UnityCallSDK.U3dCallSDKReturnString("77"));
    }

    [Fact]
    public void SdkMessagesRunWhatTheyName()
    {
        World.Start();
        Data state = null;
        World.Do("ads 126 3");
        // The callback receives the state of id 126, which was answered 3 before the query, once
        // the queued messages run.
        UnityCallSDK.SendQueryStateID("126", d => state = d);
        // Message 61|1 sets the BuyFCKL preference to 1, and GetCompanyName stores its argument on
        // the bridge.
        World.Do("send UnityCallSDK SDKCallU3D 61|1", "send UnityCallSDK GetCompanyName 某某工作室");
        Assert.Equal(1, PlayerPrefs.GetInt("BuyFCKL"));
        Assert.Equal("某某工作室", Sdk.companyName);
        Assert.Equal("3", state.state);
        // The callback answers once.
        state = null;
        World.Do("send UnityCallSDK ThreadGetState {\"id\":\"126\",\"state\":\"1\"}");
        Assert.Null(state);
    }

    [Fact]
    public void RewardedAdRewardsOnceWatched()
    {
        World.Start();
        int rewards = 0;
        // Cloth gives no reward immediately, but one second later the count reaches one.
        Sdk.Cloth(() => rewards++);
        Assert.Equal(0, rewards);
        World.Do("wait 1");
        Assert.Equal(1, rewards);
        // With id 64 answered 2, BuJiRPG_7 sends no ad and gives no reward, and shows the notice
        // dialog instead.
        World.Do("ads 64 2");
        Sdk.BuJiRPG_7(() => rewards++);
        World.Do("wait 1");
        Assert.Equal(1, rewards);
        Assert.Equal(0, Count("U3dCallIOS", "64"));
        Assert.True(World.Shows("dialog"));
        Assert.Equal("暂无广告", DialogMgr._Instance.info.text);
        Assert.DoesNotContain("Exception", World.Log);
    }

    [Fact]
    public void RewardedAdsPlayUnlessTheStateSaysNoAd()
    {
        World.Start();
        int rewards = 0;
        U3dPlugin.States["50"] = null; // no answer: read as "2", no ad
        Assert.Equal("2", UnityCallSDK.U3dCallSDKReturnString("50")[0]);
        // Id 50 answered 0 still lets Cloth reward, while 59 answered 3 blocks UnLockRPG_7; a
        // total of 1 rules out its +10.
        World.Do("ads 50 0");
        Sdk.Cloth(() => rewards++);
        World.Do("ads 59 3");
        Sdk.UnLockRPG_7(() => rewards += 10);
        World.Do("wait 0.1");
        Assert.Equal(1, rewards);
        Assert.Equal(0, Count("U3dCallIOS", "59"));
    }

    [Fact]
    public void InterstitialShowsWithTheMaskUntilTheSdkAnswers()
    {
        World.Start();
        // Paush sends id 105 and raises the mask at once; the mask is gone 0.1 s later, once the
        // answer has been processed.
        Sdk.Paush();
        Assert.Equal(1, Count("U3dCallIOS", "105"));
        Assert.True(World.Shows("mask"));
        World.Do("wait 0.1");
        Assert.False(World.Shows("mask"));
    }

    [Fact]
    public void InterstitialsNeedAdsOpenAndAStateOfOneOrThree()
    {
        World.Start();
        U3dPlugin.Calls.Clear();
        // While timeDone is false, neither call reaches the plugin.
        UnityCallSDK.timeDone = false;
        Sdk.OpenMap();
        Sdk.GameSucces();
        UnityCallSDK.timeDone = true;
        U3dPlugin.States["133"] = null;
        World.Do("ads 218 2", "ads 221 0", "ads 114 3");
        Sdk.OpenMap();
        Sdk.GotoMenuPanelWin();
        Sdk.GameRank();
        // With the other ids answered 2, 0 or not at all, none of the three calls reach the
        // plugin; GameSucces, whose id 114 answers 3, sends once and raises the mask.
        Assert.Empty(U3dPlugin.Calls);
        Assert.False(World.Shows("mask"));
        Sdk.GameSucces();
        Assert.Equal(1, Count("U3dCallIOS", "114"));
        Assert.True(World.Shows("mask"));
    }

    [Fact]
    public void BannerOpensInBattleAndReopensEveryInterval()
    {
        World.Start();
        // Six seconds in the lobby bring no banner refresh; the banner only starts once a battle
        // is entered.
        World.Do("wait 6");
        Assert.Equal(0, Count("getAndRe", "126"));
        World.Do("click _playBtn", "click _playBtn", "wait 1");
        int opened = Count("U3dCallIOS", "126");
        Assert.True(opened > 0);
        World.Do("wait 33"); // every 20 s, the first counted from the start
        Assert.Equal(opened + 2, Count("U3dCallIOS", "126"));
        Sdk.CloseBanner();
        // CloseBanner sends id 112 with both arguments null.
        Assert.Equal("U3dCallIOS 112 strNull strNull", U3dPlugin.Calls.Last());
        Assert.DoesNotContain("Exception", World.Log);
    }

    [Fact]
    public void BannerWaitsThirtySecondsWithoutAdAndTheActIntervalOnceClosed()
    {
        World.Start();
        World.Do("ads 126 2", "click _playBtn", "click _playBtn", "wait 1", "click ButtonPause");
        Assert.Equal(0f, Time.timeScale); // real time counts on while paused
        U3dPlugin.Calls.Clear();
        // With 126 answered 2, no refresh goes out in the first 27 s after the pause; once it
        // answers 1, the open arrives within two more seconds.
        World.Do("wait 27");
        Assert.Equal(0, Count("getAndRe", "126"));
        World.Do("ads 126 1", "wait 2");
        Assert.Equal(1, Count("U3dCallIOS", "126"));
        // Message 150 closes the banner; the refresh counts, one after 58 s and two by 61 s, pin
        // where the next reopening falls.
        World.Do("send UnityCallSDK SDKCallU3D 150", "wait 58");
        Assert.Equal(1, Count("getAndRe", "126"));
        World.Do("wait 3");
        Assert.Equal(2, Count("getAndRe", "126"));
    }

    [Fact]
    public void LoadingRunsTheCallbackAfterTheAdOnceAdsAreOpen()
    {
        World.Start();
        int loaded = 0;
        UnityCallSDK.timeDone = false;
        // Before ads open, Loading runs the callback at once without an ad; afterwards it sends
        // 113 and runs the callback only once the answer is processed.
        Sdk.Loading(() => loaded++);
        Assert.Equal(1, loaded);
        UnityCallSDK.timeDone = true;
        Sdk.Loading(() => loaded++);
        Assert.Equal(1, loaded);
        World.Do("wait 0.1");
        Assert.Equal(2, loaded);
        Assert.Equal(1, Count("U3dCallIOS", "113"));
    }

    // An icon stretched in its parent (negative sizeDelta): its screen span is not its sizeDelta.
    private static Image Icon(string name, float x, float y, float width, float height)
    {
        GameObject go = new GameObject(name, typeof(RectTransform), typeof(Canvas));
        go.transform.position = new Vector3(x, y, 0f);
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        Image image = go.AddComponent<Image>();
        image.sprite = Scenes.Blank(name);
        return image;
    }

    // What the SDK must get: the top-left corner from the screen's top and the span, in screen pixels.
    private static string Placement(Image icon, string prefix)
    {
        // GetWorldCorners fills bottom-left, top-left, top-right and bottom-right in that order,
        // so c[1] is the top-left and c[3] the bottom-right, and their differences give the span.
        Vector3[] c = new Vector3[4];
        icon.rectTransform.GetWorldCorners(c);
        // Y is measured down from a 1920-pixel screen top, so a top-left corner at y 1540 gives
        // 380.0; the invariant culture keeps a dot as the decimal mark, and the doubled braces
        // emit a literal brace.
        return string.Format(CultureInfo.InvariantCulture, "{{\"{0}width\":{1:F1},\"{0}height\":{2:F1},\"{0}x\":{3:F1},\"{0}y\":{4:F1}", prefix,
            Math.Abs(c[3].x - c[1].x), Math.Abs(c[3].y - c[1].y), c[1].x, 1920f - c[1].y);
    }

    [Fact]
    public void NativeAdPlacementSendsTheIconsScreenRectangle()
    {
        World.Start();
        Image lobbyIcon = World.Find<Image>("ShowAdSprite");
        // Moving and stretching the lobby icon makes the id 221 placement sent on opening the
        // leaderboard depend on world corners, not on the raw sizeDelta.
        lobbyIcon.transform.position = new Vector3(300f, 1500f, 0f);
        lobbyIcon.rectTransform.sizeDelta = new Vector2(-120f, -80f);
        World.Do("click _rankBtn");
        Assert.StartsWith("U3dCallIOS 221 " + Placement(lobbyIcon, ""), World.SdkCalls("U3dCallIOS", "221").Single());
        World.Do("click _playBtn", "click _playBtn", "wait 1");
        Image icon = Icon("AdIcon", 300f, 1500f, -120f, -80f), button = Icon("Watch", 540f, 960f, 100f, 60f);
        // Both senders pass the icon rectangle; the bridge also appends the button's rectangle
        // under btn_ keys, followed by the button name.
        World.Find<BujiPanel>("BujiPanel").ShowAdsfUNC("224", icon, null);
        Sdk.ShowAds("225", icon, button);
        Assert.StartsWith("U3dCallIOS 224 " + Placement(icon, ""), World.SdkCalls("U3dCallIOS", "224").Single());
        string call = World.SdkCalls("U3dCallIOS", "225").Single();
        Assert.StartsWith("U3dCallIOS 225 " + Placement(icon, ""), call);
        Assert.Contains(" " + Placement(button, "btn_") + ",\"btn_name\":\"Watch\"", call);
        // Nothing unless the state is "1".
        World.Do("ads 224 3", "ads 225 2");
        World.Find<BujiPanel>("BujiPanel").ShowAdsfUNC("224", icon, null);
        Sdk.ShowAds("225", icon, button);
        // Only the two calls from the first round remain.
        Assert.Equal(2, Count("U3dCallIOS", "224") + Count("U3dCallIOS", "225"));
        Assert.DoesNotContain("Exception", World.Log);
    }

    /// <summary>
    /// Served as the ad image; the assertions below expect it to load as a 3 by 2 texture.
    /// </summary>
    private static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR4nGP4z8AAQQxwFgBB0gX7h/C5SAAAAABJRU5ErkJggg==");

    [Fact]
    public void NativeAdImageIsDownloadedIntoTheSprite()
    {
        World.Start();
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        try
        {
            // Answers a single request with the image bytes, whatever the path.
            server.BeginGetContext(r =>
            {
                HttpListenerContext context = server.EndGetContext(r);
                context.Response.OutputStream.Write(Png, 0, Png.Length);
                context.Response.Close();
            }, null);
            // GetImageBytes for id 224 downloads the URL into the sprite that ShowAds() returns;
            // an empty URL leaves it null.
            World.Do("send UnityCallSDK GetImageBytes {\"id\":\"224\",\"image\":\"http://127.0.0.1:" + port + "/ad.png\"}", "wait 0.1");
            Assert.Equal(3, Sdk.ShowAds().texture.width);
            Assert.Equal(2, Sdk.ShowAds().texture.height);
            World.Do("send UnityCallSDK GetImageBytes {\"id\":\"224\",\"image\":\"\"}");
            Assert.Null(Sdk.ShowAds());
        }
        finally
        {
            // Releases the port even when an assertion fails.
            server.Close();
        }
    }

    [Fact]
    public void TimersCountDownOnThreadsAndOpenAds()
    {
        World.Start();
        UnityCallSDK sdk = Sdk;
        sdk.num = 1;
        sdk.eightNumber = 3;
        // Both countdowns run on threads; after 1.5 s, num has gone from 1 to 0 and eightNumber
        // from 3 to 2.
        sdk.StartTime();
        sdk.StartTimeEight();
        Thread.Sleep(1500);
        Assert.Equal(0, sdk.num);
        Assert.Equal(2, sdk.eightNumber);
        // threadEight is private, so it is read by reflection to confirm that StopThread ends it
        // within a second; neither counter moves afterwards.
        sdk.StopThread();
        Thread eight = (Thread)typeof(UnityCallSDK).GetField("threadEight", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sdk);
        Assert.True(eight.Join(1000));
        Thread.Sleep(700); // the first thread has ended at 0
        Assert.Equal(0, sdk.num);
        Assert.Equal(2, sdk.eightNumber);
        UnityCallSDK.timeDone = false;
        // With the timer at 2 s, timeDone must still be false at 1.9 s and true by 2.1 s.
        UnityCallSDK.timer = 2f;
        World.Do("wait 1.9");
        Assert.False(UnityCallSDK.timeDone);
        World.Do("wait 0.2");
        Assert.True(UnityCallSDK.timeDone);
    }
}

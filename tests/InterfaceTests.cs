/*
 * Checks the interface layer: the timed notice, how UIWindowManager builds, stacks and reuses
 * windows, how a window destroyed by a scene reload is rebuilt, and the settings screen. The
 * settings screen depends on SDK answers set with "ads id state" steps and loads agreement texts
 * over HTTP. Those texts come from a local HttpListener whose address reaches the game through the
 * AGREEMENT_BASE_URL environment variable. A finally block clears both, so later tests start
 * without them.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class InterfaceTests
{
    [Fact]
    public void NoticeShowsItsTextForTwoSeconds()
    {
        World.Start();
        // With id 50 answered 2, the claim shows the notice, which must still be visible at 1.9 s
        // and gone by 2.1 s.
        Assert.Contains("[text] info: 暂无广告", World.Do("ads 50 2", "click lingQu", "wait 1.9", "show"));
        Assert.DoesNotContain("暂无广告", World.Do("wait 0.2", "show"));
    }

    [Fact]
    public void ASecondNoticeRestartsTheTwoSeconds()
    {
        World.Start();
        DialogMgr._Instance.ShowDialog("a");
        World.Do("wait 1.8");
        // The second notice comes 1.8 s after the first and must still show 1.9 s later, 3.7 s
        // after the first, so its timer restarted rather than running on.
        DialogMgr._Instance.ShowDialog("b");
        World.Do("wait 1.9");
        Assert.True(World.Shows("dialog"));
        World.Do("wait 0.2");
        Assert.False(World.Shows("dialog"));
    }

    [Fact]
    public void WindowsAreBuiltOnceAndStackedOnTheLobby()
    {
        World.Start();
        World.Do("click _selfInfoBtn", "click _lobbyBtn", "click _shopBtn");
        ShopPlane shop = World.Find<ShopPlane>("ShopPlane");
        string shown = World.Do("click _rankBtn", "click _selfInfoBtn", "show");
        // The dump lists windows in stacking order, so the leaderboard opened first comes before
        // the profile; the second argument prints the dump if the check fails.
        Assert.True(shown.IndexOf("LeaderBoardPanel") < shown.IndexOf("SelfProfilePanel"), shown);
        World.Do("click _lobbyBtn");
        // Returning to the lobby closes both windows stacked on it.
        Assert.False(World.Shows("LeaderBoard") || World.Shows("SelfProfile"));
        shown = World.Do("click _shopBtn", "show");
        // Reopening the shop yields the instance found earlier, and the single-object check
        // confirms it was not built a second time.
        Assert.Same(shop, UIWindowManager.GetInstance().GetWindow(UIType.ShopPlane));
        Assert.True(shown.IndexOf("ShowAdSprite") < shown.IndexOf("ShopPlanePanel"), shown);
        Assert.Single(EngineHost.Objects, o => o.name == "ShopPlane");
    }

    [Fact]
    public void ADestroyedWindowIsRebuiltAndToldItIsShown()
    {
        World.Start();
        MapChoosePlane old = World.Find<MapChoosePlane>("MapChoosePlane");
        AudioSource music = AudioManager.instance.GetComponent<AudioSource>();
        int played = music.played.Count;
        SceneManager.LoadScene("Lobby"); // as the result screen goes back
        World.Do("wait 0.1");
        // Unity's overloaded == reports a destroyed object as null, so this confirms the reload
        // destroyed the old window while the reference is still held.
        Assert.True(old == null);
        Assert.Same(World.Find<MapChoosePlane>("MapChoosePlane"), UIWindowManager.GetInstance().GetWindow(UIType.MapChoosePlane));
        Assert.True(World.Shows("MapChoosePlane"));
        Assert.Equal(played + 1, music.played.Count); // OnWindowEnter, before the lobby's own 0.5 s call
    }

    [Fact]
    public void AboutScreenFollowsTheSdkAndLoadsTheAgreements()
    {
        // Port 0 lets the system pick a free port; the probe is stopped at once so HttpListener
        // can bind the same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        // Background thread answers the two agreement paths with their texts and any other path
        // with an empty 404; GetContext throws once the server stops, and the empty catch ends the
        // thread.
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    HttpListenerContext c = server.GetContext();
                    string path = c.Request.Url.AbsolutePath;
                    byte[] body = Encoding.UTF8.GetBytes(path == "/None/yhxy.txt" ? "用户协议" : path == "/None/yszc.txt" ? "隐私政策" : "");
                    c.Response.StatusCode = body.Length > 0 ? 200 : 404;
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
            }
            catch (Exception)
            {
            }
        }) { IsBackground = true }.Start();
        Environment.SetEnvironmentVariable("AGREEMENT_BASE_URL", "http://127.0.0.1:" + port + "/");
        try
        {
            World.Start();
            // With id 100 answered 2, the panel must show no Iphone image; the second half answers
            // 1 and expects it.
            World.Do("ads 100 2", "click _settingBtn", "wait 1");
            Assert.True(World.Shows("SettingPanel"));
            Assert.Equal("用户协议", World.Text("xy"));
            Assert.Equal("隐私政策", World.Text("zc"));
            Assert.Equal("公司名称：样例工作室", World.Text("companyName"));
            Assert.DoesNotContain("Iphone", World.Do("show"));
            // Calls with id 906 are counted first so the two clicks can be required to add exactly
            // one, while id 902 must have gone out only once so far.
            int closes = World.SdkCalls("U3dCallIOS", "906").Count();
            World.Do("click ButtonCloseAD", "click GengDuo");
            Assert.Equal(closes + 1, World.SdkCalls("U3dCallIOS", "906").Count());
            Assert.Single(World.SdkCalls("U3dCallIOS", "902"));

            SceneManager.LoadScene("Lobby");
            // After the reload, Escape opens the settings panel again; with 902 answered 2,
            // GengDuo stays hidden.
            World.Do("ads 100 1", "ads 902 2", "wait 0.1", "key Escape", "wait 0.1");
            Assert.True(World.Shows("SettingPanel"));
            Assert.Contains("[image] Iphone", World.Do("show"));
            Assert.False(World.Shows("GengDuo"));
            Assert.DoesNotContain("Exception", World.Log);
        }
        finally
        {
            // Runs even when an assertion fails, and stopping the server also ends the serving
            // thread.
            Environment.SetEnvironmentVariable("AGREEMENT_BASE_URL", null);
            server.Stop();
        }
    }
}

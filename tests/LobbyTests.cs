/*
 * Plays the lobby through World commands: its opening state, the map chooser with its wrap-around
 * and ad-locked maps, loading a map, the shop, leaderboard and profile windows, and the daily coin
 * claim. Stored progress lives in PlayerPrefs, so tests seed it there before clicking and read it
 * back afterwards. Ad outcomes are fixed beforehand with "ads id state" steps and checked through
 * the plugin calls that World.SdkCalls records.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void LobbyOpensWithOwnProfileMusicAndDailyClaim()
    {
        World.Start();
        Assert.Equal("Lobby", EngineHost.ActiveScene);
        Assert.Equal("Player", World.Text("_selfNameTxt"));
        // A fresh profile shows the name Player, head sprite Head0 and an enabled CN flag.
        Assert.Equal("Head0", World.Find<Image>("_selfHeadImg").sprite.name);
        Image flag = World.Find<Image>("_countryBg");
        Assert.True(flag.enabled && flag.sprite.name == "CN");
        Assert.Contains("music MainTheme\n", World.Do("show"));
        Assert.True(World.Shows("lingQu"));
        Assert.DoesNotContain("Exception", World.Log);
    }

    [Fact]
    public void MapChoiceWrapsOverTheSevenMaps()
    {
        World.Start();
        World.Do("click _playBtn");
        Assert.Equal("Map 1", World.Text("mapNameTxt"));
        // Left from map 1 wraps to map 7 and stores ChooseMapBtn7 as the current map; Right wraps
        // back to map 1.
        World.Do("click ButtonLeft");
        Assert.Equal("Map 7", World.Text("mapNameTxt"));
        Assert.Equal("ChooseMapBtn7", GameConst.GetInstance().currentMapName);
        World.Do("click ButtonRight");
        Assert.Equal("Map 1", World.Text("mapNameTxt"));
        Assert.False(World.Shows("unlockBtn"));
    }

    [Fact]
    public void LockedMapsRefusePlayUntilTheirAdIsWatched()
    {
        World.Start();
        // Two Right clicks reach map 3, which is locked; with id 65 answered 2, the unlock click
        // sends no ad and play does not start loading.
        World.Do("click _playBtn", "click ButtonRight", "click ButtonRight", "ads 65 2", "click unlockBtn", "wait 0.1", "click _playBtn");
        Assert.Empty(World.SdkCalls("U3dCallIOS", "65"));
        Assert.True(World.Shows("unlockBtn"));
        Assert.False(World.Shows("Loading"));
        // Answering 1 lets the unlock through and stores UnLockedMap3 as 1; map 4 then shows its
        // own lock, which id 66 opens before play loads.
        World.Do("ads 65 1", "click unlockBtn", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("UnLockedMap3"));
        Assert.False(World.Shows("unlockBtn"));
        World.Do("click ButtonRight");
        Assert.True(World.Shows("unlockBtn"));
        World.Do("click unlockBtn", "wait 0.1", "click _playBtn");
        Assert.Single(World.SdkCalls("U3dCallIOS", "66"));
        Assert.True(World.Shows("Loading"));
    }

    [Fact]
    public void PlayLoadsTheChosenMapThroughTheLoadingAd()
    {
        World.Start();
        // Map 2 needs no unlock: play switches to the Loading UI and sends id 113 once, and one
        // second later Map2 is the active scene.
        World.Do("click _playBtn", "click ButtonRight", "click _playBtn");
        Assert.Equal(UIType.Loading, UIMainController.GetInstance().GetCurrentUIType());
        Assert.True(World.Shows("Loading"));
        Assert.Single(World.SdkCalls("U3dCallIOS", "113"));
        World.Do("wait 1");
        Assert.Equal("Map2", EngineHost.ActiveScene);
        Assert.DoesNotContain("Exception", World.Log);
    }

    [Fact]
    public void LobbyButtonsOpenTheirWindows()
    {
        World.Start();
        // The assertions expect each window to read these values when it opens, so they are seeded
        // after start and before the clicks.
        PlayerPrefs.SetInt("Money", 700);
        PlayerPrefs.SetInt("BestHeadShots", 3);
        PlayerPrefs.SetInt("Kill", 5);
        PlayerPrefs.SetInt("HeadShots", 2);
        World.Do("click _shopBtn");
        Assert.Equal("700", World.Text("moneyTxt"));
        World.Do("click _rankBtn");
        Assert.False(World.Shows("ShopPlane"));
        // The player's leaderboard row shows the best headshot count, 3, not the kill count.
        Assert.Equal("Player  3", World.Text("selfRowTxt"));
        World.Do("click _lobbyBtn");
        Assert.False(World.Shows("LeaderBoard"));
        World.Do("click _selfInfoBtn", "click ButtonRate");
        Assert.Equal("Player 5 2", World.Text("nameTxt") + " " + World.Text("killTxt") + " " + World.Text("headShotsTxt"));
        // The rate button opens exactly one URL, the Android rating address from GameConfig.
        Assert.Equal(new[] { GameConfig.RateGameAndroidUrl }, EngineHost.OpenedUrls);
        World.Find<Button>("CloseADSprite").onClick.Invoke(); // nothing in the lobby shows it
        Assert.False(World.Shows("ShowAdSprite"));
        Assert.Equal(256f, World.Find<GridLayoutGroup>("bottomGrid").cellSize.x);
        Assert.DoesNotContain("Exception", World.Log);
    }

    [Fact]
    public void DailyCoinsAreAddedWithATip()
    {
        World.Start();
        World.Do("click lingQu", "wait 0.1");
        Assert.Single(World.SdkCalls("U3dCallIOS", "50"));
        // One claim sends id 50 once, brings the balance to 500 and shows the matching tip.
        Assert.Equal(500, ArchiveData.GetInstance().GetPlayerMoney());
        Assert.Equal("你获得 500金币", World.Text("Tips"));
    }

    [Fact]
    public void DailyClaimShowsOncePerDay()
    {
        World.Start();
        World.Do("click lingQu", "wait 0.1");
        Assert.False(World.Shows("lingQu"));
        SceneManager.LoadScene("Lobby"); // as the result screen goes back
        World.Do("wait 0.1");
        Assert.False(World.Shows("lingQu"));
        // Backdating the stored sign-in time by a day makes the next lobby load offer the claim
        // again; the reload above kept it hidden.
        PlayerPrefs.SetString(MapChoosePlane.SignDataPrefs, DateTime.Now.AddDays(-1).ToString());
        SceneManager.LoadScene("Lobby");
        World.Do("wait 0.1");
        Assert.True(World.Shows("lingQu"));
    }
}

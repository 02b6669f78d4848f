/*
 * End-to-end tests that play battles through the World and EngineHost harness and check what the
 * game shows and saves. Battle calls World.Start, writes the PlayerPrefs keys for the map, its
 * level and each owned weapon, then clicks play twice and waits. Kill, Win and Die then drive the
 * fight through SendMessage and further World.Do steps. Assertions read shown objects and texts,
 * saved prefs, ArchiveData money, the log, numbered U3dCallIOS ad calls, and TimeLeft and
 * EnemyInfo from global events.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BattleTests
{
    // The weapons the pre-battle panel offers: owning them all keeps it shut (RPG is left for the supply drop).
    internal static readonly string[] Five = { "M4A1", "M79", "M16", "AUG_d1", "M249_d1" };

    /// <summary>Plays map N at level L (saved for the map, as the lobby reads it) with the given weapons owned.</summary>
    internal static void Battle(int map, int level, params string[] owned)
    {
        // The prefs are written after World.Start and before the first click, so they are in place
        // when the lobby and the battle read them.
        World.Start();
        PlayerPrefs.SetInt("GetLastMapIndex", map);
        PlayerPrefs.SetInt("ChooseMapBtn" + map, level);
        foreach (string key in owned)
        {
            PlayerPrefs.SetInt(key, 1);
        }
        // The first click reaches the map chooser and the second starts the battle there; three
        // seconds then let it come up.
        World.Do("click _playBtn", "click _playBtn", "wait 3");
    }

    internal static List<GameObject> Enemies()
    {
        // An enemy is any object in EngineHost.Objects that has a Health component, kept in that
        // list's order, which Kill relies on.
        return EngineHost.Objects.Where(o => o.GetComponent<Health>() != null).ToList();
    }

    private static void Kill(int count, string hit = "Damage")
    {
        for (int i = 0; i < count; i++)
        {
            // Always hits the first enemy with 1000 damage, well over the highest health tested
            // here (36 at level 19), then runs one frame so the death is done before the next
            // pick.
            Enemies()[0].SendMessage(hit, 1000f);
            EngineHost.Frame();
        }
    }

    private static int TimeLeft => vp_GlobalEventReturn<int>.Send("GetTimeLeft");
    /// <summary>
    /// A text a/b; Win reads the part before the slash as the kills still needed, and a level 1
    /// battle starts at 2/2.
    /// </summary>
    private static string EnemyInfo => vp_GlobalEventReturn<string>.Send("GetEnemyInfo");
    private static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    private static bool Carries(string weapon)
    {
        // A weapon counts as carried when a direct child of the player object bears its name, such
        // as RPG-7 or AUG.
        return Enumerable.Range(0, Player.transform.childCount).Any(i => Player.transform.GetChild(i).name == weapon);
    }

    private static void Win()
    {
        Kill(int.Parse(EnemyInfo.Split('/')[0]));
        World.Do("wait 6");
    }

    private static void Die()
    {
        Player.SendMessage("Damage", 100f);
        // Damage of 100 is lethal to the player; 0.1 s brings up the revive panel, ButtonGiveUp
        // declines it and six more seconds reach the result screen.
        World.Do("wait 0.1", "click ButtonGiveUp", "wait 6");
    }

    [Fact]
    public void BattleStartSpawnsTheLevelsEnemiesAndRunsTheCountdown()
    {
        Battle(1, 1);
        Assert.Equal("2/2", EnemyInfo);
        Assert.Equal(2, Enemies().Count);
        int left = TimeLeft;
        World.Do("wait 5");
        // Game time and the countdown match second for second: five seconds take exactly 5 off
        // TimeLeft.
        Assert.Equal(left - 5, TimeLeft);
        Assert.DoesNotContain("Exception", World.Log);
    }

    [Fact]
    public void KillingEveryEnemyWinsAndSavesTheLevel()
    {
        Battle(1, 1);
        Kill(2);
        World.Do("wait 6");
        Assert.True(World.Shows("Title_Win"));
        // Two kills at 300 each give 600, and the next level, 2, is saved for map 1.
        Assert.Equal("600", World.Text("txtReward"));
        Assert.Equal(2, PlayerPrefs.GetInt("ChooseMapBtn1"));
    }

    [Fact]
    public void RunningOutOfTimeLoses()
    {
        Battle(1, 1);
        Kill(1);
        World.Do("wait 95");
        Assert.True(World.Shows("Title_Lose"));
        Assert.False(World.Shows("Title_Win"));
        // With one of two enemies killed when time runs out, the reward is one kill at 300 and the
        // saved level stays 1.
        Assert.Equal("300", World.Text("txtReward"));
        Assert.Equal(1, PlayerPrefs.GetInt("ChooseMapBtn1"));
    }

    [Fact]
    public void DeathOffersRevivalByAdOrGivingUp()
    {
        Battle(1, 1);
        Player.SendMessage("Damage", 100f);
        World.Do("wait 0.1");
        Assert.True(World.Shows("RevivePanel"));
        World.Do("click ButtonRevive", "wait 0.1");
        // Reviving goes through ad number 68 exactly once, and the revived player also gets an
        // RPG-7, which is gone again after the second death.
        Assert.Single(World.SdkCalls("U3dCallIOS", "68"));
        Assert.False(Player.GetComponent<vp_PlayerEventHandler>().Dead.Active);
        Assert.True(Carries("RPG-7"));
        Assert.False(World.Shows("RevivePanel"));
        Die();
        Assert.True(World.Shows("Title_Lose"));
        Assert.False(Carries("RPG-7"));
    }

    [Fact]
    public void PauseButtonPausesAndResumeResumes()
    {
        Battle(1, 1);
        World.Do("click ButtonPause");
        Assert.True(World.Shows("PausePanel"));
        Assert.Equal(0f, Time.timeScale);
        World.Do("click ButtonResume");
        Assert.False(World.Shows("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PreBattlePanelGivesAWeaponByAd67()
    {
        // Of Five only AUG_d1 is left unowned, so at level 2 the panel opens, holds time at 0 and
        // offers the AUG through ad 67.
        Battle(1, 2, "M4A1", "M79", "M16", "M249_d1");
        Assert.True(World.Shows("ZhanQianZhunBeiPanel"));
        Assert.Equal(0f, Time.timeScale);
        World.Do("click BujiBtn1", "wait 0.1");
        Assert.Single(World.SdkCalls("U3dCallIOS", "67"));
        Assert.True(Carries("AUG"));
        Assert.False(World.Shows("ZhanQianZhunBeiPanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SupportDropGivesAWeaponByAd64()
    {
        Battle(2, 5, Five);
        // Level 5 on map 2 has eight enemies, so the drop comes at 8 / 3 = 2 kills.
        Kill(2);
        World.Do("click ButtonSupport");
        Assert.True(World.Shows("BujiPanel"));
        Assert.Equal(0f, Time.timeScale);
        // Its Close appears between 1.9 and 2.1 s after the panel opens, though timeScale is 0
        // meanwhile.
        World.Do("wait 1.9");
        Assert.False(World.Shows("Close"));
        World.Do("wait 0.2");
        Assert.True(World.Shows("Close"));
        World.Do("click BujiBtn", "wait 0.1");
        Assert.Single(World.SdkCalls("U3dCallIOS", "64"));
        Assert.True(Carries("RPG-7"));
        Assert.False(World.Shows("BujiPanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ResultScreenShowsTheBattleAndAddsToTheTotals()
    {
        Battle(1, 1);
        // Preset totals of 5 kills and 1 headshot must grow by this battle's 2 kills, one of them
        // a headshot, to 7 and 2.
        PlayerPrefs.SetInt("Kill", 5);
        PlayerPrefs.SetInt("HeadShots", 1);
        Kill(1, "HeadShot");
        Kill(1);
        World.Do("wait 6");
        Assert.True(World.Shows("Title_Win"));
        Assert.Equal("下一关", World.Text("textPlayContinue"));
        Assert.Equal("2", World.Text("killNum"));
        Assert.Equal("1", World.Text("headShotsNum"));
        Assert.StartsWith("00:0", World.Text("gameTimeTxt"));
        Assert.Equal(7, PlayerPrefs.GetInt("Kill"));
        Assert.Equal(2, PlayerPrefs.GetInt("HeadShots"));
        Assert.True(World.Shows("_nextBtn") && World.Shows("_MenuBtn") && !World.Shows("_replyBtn"));
    }

    [Fact]
    public void DoubleRewardAddsTheRewardOnce()
    {
        Battle(1, 1);
        Win();
        World.Do("click btnDoubleReward", "wait 1");
        Assert.Single(World.SdkCalls("U3dCallIOS", "54"));
        Assert.Equal("1200", World.Text("txtReward"));
        // Doubling shows 1200 at once, but money holds 600 until the battle is left and then ends
        // at 1200, not 600 + 1200.
        Assert.Equal(600, ArchiveData.GetInstance().GetPlayerMoney());
        Assert.False(World.Shows("btnDoubleReward"));
        World.Do("click _MenuBtn", "wait 1");
        Assert.Equal(1200, ArchiveData.GetInstance().GetPlayerMoney());
    }

    [Fact]
    public void NoAdsPurchaseIsAnsweredUnpaid()
    {
        Battle(1, 1);
        Win();
        World.Do("click _noAdsBtn", "wait 1");
        Assert.True(World.Shows("_noAdsBtn"));
        Assert.Equal(0, ArchiveData.GetInstance().GetIsCostMoney());
    }

    [Fact]
    public void ShopOpensFromTheResultScreen()
    {
        Battle(1, 1);
        Win();
        Assert.False(World.Shows("shopplane"));
        World.Do("click buyBtn");
        Assert.True(World.Shows("shopplane"));
    }

    [Fact]
    public void RatePromptComesAfterEveryFourthBattle()
    {
        Battle(1, 1, Five);
        for (int i = 1; i <= 4; i++)
        {
            Win();
            // The whole log is searched after each win, so the fourth battle's prompt must be the
            // first and only one; Five keeps the pre-battle panel shut as levels rise.
            Assert.Equal(i == 4 ? 1 : 0, Regex.Matches(World.Log, "Rate us").Count);
            World.Do("click _nextBtn", "wait 1", "click _playBtn", "wait 3");
        }
    }

    [Fact]
    public void RewardIsAddedWhenTheBattleIsLeft()
    {
        Battle(1, 1);
        Win();
        Assert.Equal(0, ArchiveData.GetInstance().GetPlayerMoney());
        World.Do("click _nextBtn", "wait 1");
        Assert.Equal(600, ArchiveData.GetInstance().GetPlayerMoney());
    }

    // Enemy count (EnemyCount), alive at once (2 below level 10, else 3), health 8*(L/10)+2*(L%10)+10 (no +10 from level 20).
    [Fact]
    public void EnemyCountAndHealthFollowTheLevel()
    {
        // Each row holds level, enemy count, enemies alive at once and health: 8*1+2*9+10 = 36 at
        // level 19, 8*2+2*0 = 16 at level 20.
        foreach (int[] c in new[] { new[] { 19, 11, 3, 36 }, new[] { 20, 11, 3, 16 } })
        {
            Battle(2, c[0], Five);
            Assert.Equal(c[1] + "/" + c[1], EnemyInfo);
            Assert.Equal(c[2], Enemies().Count);
            GameObject enemy = Enemies()[0];
            enemy.SendMessage("Damage", c[3] - 0.5f);
            EngineHost.Frame();
            Assert.True(enemy != null);
            enemy.SendMessage("Damage", 0.5f);
            EngineHost.Frame();
            Assert.True(enemy == null);
            // Another takes the dead one's place while any are left unspawned: at level 19, min(3,
            // 11 - 1) = 3.
            Assert.Equal(System.Math.Min(c[2], c[1] - 1), Enemies().Count);
        }
    }

    // Each spawn point gets a second enemy before any gets a third.
    [Fact]
    public void SpawnPointsFillEvenly()
    {
        Battle(2, 12, Five);
        var seen = new HashSet<GameObject>();
        var perPoint = new Dictionary<string, int>();
        // Each round looks at the enemies spawned since the last kill; the eleventh round only
        // checks.
        for (int kills = 0; kills <= 10; kills++)
        {
            foreach (GameObject enemy in Enemies().Where(seen.Add))
            {
                // The signs of x and z name the spawn point, one of four around the origin.
                string point = System.Math.Sign(enemy.transform.position.x) + "," + System.Math.Sign(enemy.transform.position.z);
                perPoint[point] = perPoint.TryGetValue(point, out int n) ? n + 1 : 1;
                // Until all four points are seen no point may have two enemies; afterwards counts
                // may differ by at most 1.
                Assert.True(perPoint.Values.Max() - (perPoint.Count < 4 ? 0 : perPoint.Values.Min()) <= 1, string.Join(" ", perPoint));
            }
            if (kills < 10)
            {
                Kill(1);
            }
        }
        Assert.Equal(10, seen.Count);
        Assert.Equal(new[] { 2, 2, 3, 3 }, perPoint.Values.OrderBy(n => n));
    }

    // At a third of the kills (integer), while enemies remain and a weapon is still not owned; the same on map 1.
    [Fact]
    public void SupportDropComesAtAThirdOfTheKills()
    {
        foreach (int map in new[] { 1, 2 })
        {
            // Level 12 has ten enemies, so the drop needs 10 / 3 = 3 kills, on both maps.
            Battle(map, 12, Five);
            Kill(2);
            Assert.False(World.Shows("ButtonSupport"));
            Kill(1);
            Assert.True(World.Shows("ButtonSupport"));
        }
        Battle(2, 1);
        Kill(1);
        Assert.False(World.Shows("ButtonSupport"));
        // With RPG owned too nothing is left to offer, so two kills at level 5 show no button.
        Battle(2, 5, Five.Concat(new[] { "RPG" }).ToArray());
        Kill(2);
        Assert.False(World.Shows("ButtonSupport"));
    }

    // The pre-battle and supply panels offer only a weapon not owned (its key holds 0).
    [Fact]
    public void SupplyPanelsNeverOfferAnOwnedWeapon()
    {
        Battle(2, 5, "M4A1", "M79", "AUG_d1", "M249_d1", "RPG");
        // M16 is the only unowned weapon, so both panels show its sprite.
        Assert.Equal("M16Name", World.Find<ZhanQianZhunBei>("ZhanQianZhunBeiPanel").currentWeaponeName1.sprite.name);
        // Battle's 3 s plus 0.5 s gets past the 3 s Close needs before it is clicked.
        World.Do("wait 0.5", "click Close", "wait 2.5");
        Kill(2);
        World.Do("click ButtonSupport");
        Assert.Equal("M16Name", World.Find<BujiPanel>("BujiPanel").currentWeaponeName1.sprite.name);
    }

    // The countdown runs in scaled time: it holds while paused and while the pre-battle panel holds timeScale at 0
    // (its Close comes after 3 s of unscaled time and resumes).
    [Fact]
    public void CountdownStopsWhilePausedOrHeldByAPanel()
    {
        World.Start();
        // Level 2 on map 1 with no weapon owned, so the pre-battle panel opens and holds the
        // countdown at 90.
        PlayerPrefs.SetInt("ChooseMapBtn1", 2);
        World.Do("click _playBtn", "click _playBtn", "wait 2.5");
        Assert.False(World.Shows("Close"));
        World.Do("wait 1");
        Assert.Equal(90, TimeLeft);
        Assert.Empty(Enemies());
        // Three seconds after Close take the countdown from 90 to 87 with two enemies out; five
        // paused seconds leave 87, one more after resuming gives 86.
        World.Do("click Close", "wait 3");
        Assert.False(World.Shows("ZhanQianZhunBeiPanel"));
        Assert.Equal(87, TimeLeft);
        Assert.Equal(2, Enemies().Count);
        World.Do("click ButtonPause", "wait 5");
        Assert.Equal(87, TimeLeft);
        World.Do("click ButtonResume", "wait 1");
        Assert.Equal(86, TimeLeft);
    }

    // A win needs every enemy spawned and dead; the reward is kills x 300.
    [Fact]
    public void WinNeedsEveryEnemySpawnedAndDead()
    {
        Battle(2, 5, Five);
        // Level 5 has eight enemies: seven kills leave the battle open, the eighth wins with 8 x
        // 300 = 2400.
        Kill(7);
        World.Do("wait 6");
        Assert.False(World.Shows("FinishPanel"));
        Kill(1);
        World.Do("wait 6");
        Assert.True(World.Shows("Title_Win"));
        Assert.Equal("2400", World.Text("txtReward"));
    }

    // The level reached is saved under the played map, capped at 40, and never lowered.
    [Fact]
    public void ProgressIsSavedPerMapCappedAndNeverLowered()
    {
        Battle(2, 1);
        Win();
        Assert.Equal(2, PlayerPrefs.GetInt("ChooseMapBtn2"));
        // The dump from the show step holds no ChooseMapBtn1 key, so a win on map 2 saves nothing
        // for map 1.
        Assert.DoesNotContain("ChooseMapBtn1=", World.Do("show"));
        Battle(2, 40, Five);
        Win();
        Assert.True(World.Shows("Title_Win"));
        Assert.Equal(40, PlayerPrefs.GetInt("ChooseMapBtn2"));
        World.Start();
        PlayerPrefs.SetInt("GetLastMapIndex", 2);
        PlayerPrefs.SetInt("ChooseMapBtn2", 5);
        World.Do("click _playBtn");
        // Between the two clicks the chosen level is set to 1 while 5 is saved; the win at level 1
        // must not lower the saved 5.
        GameConst.GetInstance().currentMapLevel = 1;
        World.Do("click _playBtn", "wait 3");
        Win();
        Assert.True(World.Shows("Title_Win"));
        Assert.Equal(5, PlayerPrefs.GetInt("ChooseMapBtn2"));
    }

    // Next and Replay reopen the map chooser, Menu the lobby with its interstitial (133 on a win, 125 on a loss);
    // the result buttons speak the game's language.
    [Fact]
    public void ResultButtonsGoBackToTheLobby()
    {
        Battle(1, 1, Five);
        // The language is switched to Japanese before the win, and the result texts follow it.
        LoadingOnces.Instance.currentGameLanguage = GameLanguage.Japanese;
        Win();
        Assert.Equal("次のステージ", World.Text("textPlayContinue"));
        World.Do("click _nextBtn", "wait 1");
        Assert.True(LoadingOnces.Instance.isToNextLevel && !LoadingOnces.Instance.isRetryCurrentLevel);
        Assert.Equal("Level 2", World.Text("mapLevelTxt"));
        World.Do("click _playBtn", "wait 3");
        Win();
        World.Do("click _MenuBtn", "wait 1");
        // Menu after a win runs interstitial ad 133 once, clears both flags and leads to the
        // lobby, where the chooser is not shown.
        Assert.Single(World.SdkCalls("U3dCallIOS", "133"));
        Assert.False(LoadingOnces.Instance.isToNextLevel || LoadingOnces.Instance.isRetryCurrentLevel);
        Assert.False(World.Shows("MapLevelChoose"));
        World.Do("click _playBtn", "click _playBtn", "wait 3");
        Die();
        Assert.Equal("新たに始める", World.Text("textRestart"));
        World.Do("click _replyBtn", "wait 1");
        // Replay after the loss at level 3 sets isRetryCurrentLevel only and reopens the chooser
        // on the same level.
        Assert.True(LoadingOnces.Instance.isRetryCurrentLevel && !LoadingOnces.Instance.isToNextLevel);
        Assert.Equal("Level 3", World.Text("mapLevelTxt"));
        World.Do("click _playBtn", "wait 3");
        Die();
        World.Do("click _MenuBtn", "wait 1");
        Assert.Single(World.SdkCalls("U3dCallIOS", "125"));
        Assert.Equal("Lobby", EngineHost.ActiveScene);
    }
}

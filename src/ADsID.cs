/*
 * Holds the string codes that other code passes to the platform SDK wrapper to select an ad slot
 * or SDK action. For example, ZhanQianZhunBei passes Zqzb to UnityCallSDK.ShowAds. Every field is
 * a static readonly string read at run time, so unlike a const, callers pick up a changed value
 * without being rebuilt themselves.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Has no instance members and is used only through its static fields.
/// </summary>
class ADsID
{
    public static readonly string kefu = "100";
    public static readonly string initAndroid = "800";
    public static readonly string InformationBoard = "132";
    /// <summary>
    /// Unlike the other fields, this one holds display text rather than a numeric code.
    /// </summary>
    public static readonly string DontOpen = "暂不开放";
    public static readonly string QuitGame = "111";
    public static readonly string OpenBannerTop = "104";
    public static readonly string OpenBannerBottom = "126";
    public static readonly string OpenOriginateBannerTop = "128";
    public static readonly string OpenOriginateBannerBottom = "129";
    public static readonly string CloseBanner = "112";
    public static readonly string GetSth = "101";
    public static readonly string Pause = "105";
    public static readonly string InsertAD_01 = "106";
    public static readonly string Win = "114";
    public static readonly string Loading = "113";
    public static readonly string EditTeam = "218";
    public static readonly string RewardPanel = "119";
    public static readonly string Setting = "220";
    public static readonly string Rank = "221";
    public static readonly string menuXF = "122";
    public static readonly string gameXF = "123";
    /// <summary>
    /// rpg_7 and RPG_7 differ only in letter case, yet they hold separate codes.
    /// </summary>
    public static readonly string rpg_7 = "224";
    /// <summary>
    /// Zqzb and ZQZB also differ only in letter case and hold different codes, so a caller must
    /// name the exact field it means.
    /// </summary>
    public static readonly string Zqzb = "225";
    public static readonly string selectWeapone = "137";
    public static readonly string recivePanel = "235";
    public static readonly string WinGotoMenu = "133";
    public static readonly string FailedGotoMenu = "125";
    public static readonly string FreeCoinPanel = "236";
    // ==================== New API Codes (新广告位代码) ====================
    // RewardPanelVideo - 奖励翻倍
    public static readonly string RewardPanelVideo = "50";
    // Resurgence - 战场复活
    public static readonly string Resurgence = "51";
    // Clothing - 装备阻击服
    public static readonly string Clothing = "52";
    // Weapon - 零氪打金购枪
    public static readonly string Weapon = "53";
    // Endless - 无限弹药
    public static readonly string Endless = "54";
    // USA - 无限USA服装
    public static readonly string USA = "55";
    // TX - 无限特训服装
    public static readonly string TX = "56";
    // M249 - 开启持久M249
    public static readonly string M249 = "57";
    // AUG - 开启持久AUG
    public static readonly string AUG = "58";
    // RPG_7 - 开启持久RPG-7
    public static readonly string RPG_7 = "59";
    // M16 - 开启持久M16
    public static readonly string M16 = "60";
    // Gem_300 - 无限礼包300G
    public static readonly string Gem_300 = "61";
    // Gem_1000 - 无限钻石1000G
    public static readonly string Gem_1000 = "62";
    // M79 - 开启持久M79
    public static readonly string M79 = "63";
    // BUJI - 零氪打金补给
    public static readonly string BUJI = "64";
    // UnLockedLevel3 - 解锁地图3 (坟场)
    public static readonly string UnLockedLevel3 = "65";
    // UnLockedLevel4 - 解锁地图4 (沙漠)
    public static readonly string UnLockedLevel4 = "66";
    // ZQZB - 战前准备
    public static readonly string ZQZB = "67";
    // recive - 邮箱一键领取
    public static readonly string recive = "68";
    // rescue - 邮箱签到补发
    public static readonly string rescue = "69";
    // DoubleHealth - 生命值翻倍
    public static readonly string DoubleHealth = "70";
    // ==================== End New API Codes ====================
}

using System;

/// <summary>
/// 游戏配置
/// </summary>
public static class GameConfig
{
    // Levels per map, the length of GameController.EnemyCount.
    public const int eachMapLevelCount = 40;

    public static float realScreenWidth;

    // 每日看视频奖励金币
    public static int watchVideoRewardNum = 500;

    public static string RateGameAndroidUrl = "market://details?id=com.example.shooter";

    // Base address of the user agreement and privacy texts; AGREEMENT_BASE_URL points it elsewhere,
    // e.g. at a server on this machine.
    public static string AgreementBaseUrl
    {
        get { return Environment.GetEnvironmentVariable("AGREEMENT_BASE_URL") ?? "https://downloads.example/apk/raw/"; }
    }
}

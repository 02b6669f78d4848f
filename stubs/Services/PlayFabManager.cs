// Stand-in for the PlayFab online service manager: a local display name and head icon, leaderboard bests kept on the device.
using UnityEngine;

public class PlayFabManager
{
    public static readonly PlayFabManager instance = new PlayFabManager();

    public bool isHighlyRecommentedDataAlreadyDownload = false;
    private int headIconIndex = 0;

    public string GetSelfDisPlayName()
    {
        return "Player";
    }

    // No server here: the local index either way.
    public int GetHeadIconIndex(bool fromServer)
    {
        return headIconIndex;
    }

    // Keeps the player's best value per board (head shots or kills).
    public void UpdateCurrentGameLeaderboard(int value, bool isHeadShot)
    {
        Debug.Log("Leaderboard " + BoardKey(isHeadShot) + ": " + value);
        if (value > GetLeaderboardValue(isHeadShot))
        {
            PlayerPrefs.SetInt(BoardKey(isHeadShot), value);
        }
    }

    public int GetLeaderboardValue(bool isHeadShot)
    {
        return PlayerPrefs.GetInt(BoardKey(isHeadShot));
    }

    private static string BoardKey(bool isHeadShot)
    {
        return isHeadShot ? "BestHeadShots" : "BestKills";
    }
}

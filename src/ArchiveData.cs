using UnityEngine;

/// <summary>
/// 玩家存档: player data kept in PlayerPrefs.
/// </summary>
public class ArchiveData
{
    private static ArchiveData instance;

    public static ArchiveData GetInstance()
    {
        if (instance == null)
        {
            instance = new ArchiveData();
        }
        return instance;
    }

    /// <summary>
    /// Takes n coins away; a negative n adds them.
    /// </summary>
    public void UseMoney(int n)
    {
        SetPlayerMoney(GetPlayerMoney() - n);
    }

    public int GetPlayerMoney()
    {
        return PlayerPrefs.GetInt("Money");
    }

    public void SetPlayerMoney(int money)
    {
        PlayerPrefs.SetInt("Money", money);
    }

    public float GetSensivityValue()
    {
        return PlayerPrefs.GetFloat("Sensitivity", 1f);
    }

    public string GetPlayerTryWeaponName()
    {
        return PlayerPrefs.GetString("TryWeaponName");
    }

    public void SetPlayerTryWeaponName(string weaponName)
    {
        PlayerPrefs.SetString("TryWeaponName", weaponName);
    }

    // The level reached on a map, stored under the map's name, starting at 1.
    public int GetMapLevel(string mapName)
    {
        return PlayerPrefs.GetInt(mapName, 1);
    }

    public void SetMapLevel(string mapName, int level)
    {
        PlayerPrefs.SetInt(mapName, level);
    }

    public int GetIsRateUsFiveStars()
    {
        return PlayerPrefs.GetInt("IsRateUsFiveStars");
    }

    public string GetSelfCountryCode()
    {
        return PlayerPrefs.GetString("CountryCode", "CN");
    }

    // 1 once the no-ads purchase is paid.
    public int GetIsCostMoney()
    {
        return PlayerPrefs.GetInt("IsCostMoney");
    }

    public void SetIsCostMoney(int value)
    {
        PlayerPrefs.SetInt("IsCostMoney", value);
    }
}

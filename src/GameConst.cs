using UnityEngine;

/// <summary>
/// 当前对局状态: the chosen map ("ChooseMapBtn1".."ChooseMapBtn7") and level.
/// </summary>
public class GameConst
{
    private static GameConst instance;

    public string currentMapName = "ChooseMapBtn1";
    public int currentMapLevel = 1;
    public int enemyStartCount;
    public int enemyMaxCount;
    public bool isGameEnd;

    public static GameConst GetInstance()
    {
        if (instance == null)
        {
            instance = new GameConst();
        }
        return instance;
    }

    /// <summary>
    /// Maps 3 and 4 stay locked until their ad unlock is stored; the others are open.
    /// </summary>
    public bool CheckIsLocked(int mapIndex)
    {
        return (mapIndex == 3 || mapIndex == 4) && PlayerPrefs.GetInt("UnLockedMap" + mapIndex) != 1;
    }

    /// <summary>
    /// The battle scene of the current map, e.g. "ChooseMapBtn3" gives "Map3".
    /// </summary>
    public string GetSceneName()
    {
        return "Map" + currentMapName.Substring("ChooseMapBtn".Length);
    }
}

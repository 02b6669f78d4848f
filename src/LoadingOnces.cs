using UnityEngine;

/// <summary>
/// 跨场景状态: what the lobby and the battle hand each other across scene loads.
/// </summary>
public class LoadingOnces : SingleData<LoadingOnces>
{
    public int currentLevel;
    // Finished battles, counted for the rate prompt.
    public int playTimes;
    public bool isRatedUsBad;
    public float screenWidth;
    // Set by the result screen's Next / Replay: the lobby opens the map chooser.
    public bool isToNextLevel;
    public bool isRetryCurrentLevel;
    public bool isFirstAppShowHighRecommented = true;
    public bool isShowAdsFromSettlement;
    public GameLanguage currentGameLanguage = GameLanguage.ChineseSimplified;
    public int alreadyPlayTimes;

    private void Awake()
    {
        screenWidth = Screen.width;
        DontDestroyOnLoad(gameObject);
    }
}

public enum GameLanguage
{
    English,
    ChineseSimplified,
    ChineseTraditional,
    Japanese,
    Portuguese
}

// Background music, loaded from Resources "Music/<name>".
public enum MusicType
{
    Music_MainInterface
}

// LeanTween event ids.
public enum LTEvents
{
    PAUSE,
    DOUBLE_CLICK
}

// Also LeanTween event ids: kept apart from LTEvents, as both are sent as int.
public enum GameEvents
{
    CALLTO_PURCHASED_NOADS = 100
}

// Lobby windows, loaded from Resources "UI/<name>".
public enum UIType
{
    MapChoosePlane,
    Loading,
    ShopPlane,
    LeaderBoard,
    SelfProfile
}

/*
 * Collects const string keys, most of them in pairs: a base key and a matching key with a Num
 * suffix. Because they are const, their text is copied into calling code at compile time. A
 * changed value takes effect only after the callers are rebuilt.
 */
using UnityEngine;

public class MessageID {

    //健康帎
    public const string jiankang = "Game_jiankang";
    public const string jiankangNum = "Game_jiankangNum";

    //开屏帎
    public const string kaiping = "Game_kaiping";
    public const string kaipingNum = "Game_kaipingNum";

    //main
    public const string main = "Game_main";
    public const string mainNum = "Game_mainNum";

    //Shop
    public const string Shop = "Game_Shop";
    public const string ShopNum = "Game_ShopNum";

    //Weapone
    public const string Weapone = "Game_Weapone";
    public const string WeaponeNum = "Game_WeaponeNum";

    //游戏开始
    public const string PlayGame = "Game_PlayGame";
    public const string PlayGameNum = "Game_PlayGameNum";

    //游戏胜利
    public const string GameWin = "Game_GameWin";
    public const string GameWinNum = "Game_GameWinNum";

    //选择关卡
    public const string Game_SelectLevel = "Game_SelectLevel";
    //Loading界面
    public const string Game_LoadingOpen = "Game_LoadingOpen";

    //战前准备
    public const string Game_ZhanQain = "Game_ZhanQain";
    /// <summary>
    /// This pair uses a _CP suffix where the others use Num.
    /// </summary>
    public const string Game_ZhanQain_CP = "Game_ZhanQain_CP";
    //战斗奖励
    public const string Game_ZDBJ = "Game_ZDBJ";
    public const string Game_ZDBJ_CP = "Game_ZDBJ_CP";

    //坟场
    public const string GRAVEYARD = "GRAVEYARD";
    /// <summary>
    /// This pair and the ones after it drop the Game_ prefix used above, so each key's text equals
    /// its member name.
    /// </summary>
    public const string GRAVEYARDNum = "GRAVEYARDNum";

    //派队
    public const string PartyGame = "PartyGame";
    public const string PartyGameNum = "PartyGameNum";

    //Receive
    public const string Receive = "Receive";
    public const string ReceiveNum = "ReceiveNum";




}

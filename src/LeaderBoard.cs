/*
 * Shows the head-shot board's title and the player's own row: the display name, two spaces, then
 * the leaderboard value fetched with true.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行榜
/// </summary>
public class LeaderBoard : UIBaseWindow
{
    public Text titleTxt;
    public Text selfRowTxt;

    // 显示爆头榜：标题和自己的一行
    public void OnEnableChooseHeadShot()
    {
        titleTxt.text = "Head Shots";
        selfRowTxt.text = PlayFabManager.instance.GetSelfDisPlayName() + "  " + PlayFabManager.instance.GetLeaderboardValue(true);
    }
}

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 存储数据json结构
/// </summary>
public class Data
{
    /// <summary>
    /// 物件ID
    /// </summary>
    public string id;
    /// <summary>
    /// 物件锁定状态
    /// </summary>
    public string state;
    /// <summary>
    /// 游戏时间 保存
    /// </summary>
    public string timeInterval;
    /// <summary>
    /// 屏幕点击总次数
    /// </summary>
    public string totalClickTime;
    public string act;

} 

using System;
using UnityEngine.UI;

/// <summary>
/// 按钮点击注册
/// </summary>
public static class EventTriggerListener
{
    /// <summary>
    /// Adds action to the button's clicks. The result screen passes flag true; it changes nothing
    /// here.
    /// </summary>
    public static void OnClickAddListener(Button button, Action action, bool flag = false)
    {
        button.onClick.AddListener(action.Invoke);
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 大厅界面栈: on the lobby canvas; opens the map chooser at start and shows each pushed window
/// over the others.
/// </summary>
public class UIMainController : MonoBehaviour
{
    private static UIMainController instance;

    // The pushed windows, the lobby window first, the top last.
    private readonly List<UIBaseWindow> windows = new List<UIBaseWindow>();

    public static UIMainController GetInstance()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        Push(UIType.MapChoosePlane);
    }

    public void Push(UIType uiType)
    {
        UIBaseWindow window = UIWindowManager.GetInstance().GetWindow(uiType);
        windows.Remove(window);
        windows.Add(window);
        window.windowPanel.OnEnter(transform, true);
    }

    /// <summary>
    /// Closes every pushed window but the lobby window.
    /// </summary>
    public void Clear()
    {
        for (int i = windows.Count - 1; i > 0; i--)
        {
            windows[i].windowPanel.OnExit(true);
            windows.RemoveAt(i);
        }
    }

    public UIType GetCurrentUIType()
    {
        return windows[windows.Count - 1].uiType;
    }
}

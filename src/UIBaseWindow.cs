using UnityEngine;

/// <summary>
/// 窗口基类: a lobby window inside its UIWindowPanel; UIWindowManager calls InitUI once when it
/// builds the window, and the panel tells it when it is shown or hidden.
/// </summary>
public class UIBaseWindow : MonoBehaviour
{
    public UIType uiType { get; private set; }
    public UIWindowPanel windowPanel { get; private set; }

    public void InitUI(UIType uiType, UIWindowPanel windowPanel)
    {
        this.uiType = uiType;
        this.windowPanel = windowPanel;
    }

    public void OnWindowEnable()
    {
        OnWindowEnter();
    }

    public void OnWindwoDisable()
    {
    }

    public virtual void OnWindowEnter()
    {
    }
}

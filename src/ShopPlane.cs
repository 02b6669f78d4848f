/*
 * Shows the player's money each time the shop is enabled; the close button hides the enclosing
 * window panel when there is one, and otherwise only this object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店：显示玩家金币；关闭按钮在大厅里隐藏窗口面板，在战斗结算里隐藏自己
/// </summary>
public class ShopPlane : UIBaseWindow
{
    public Text moneyTxt;
    public Button closeBtn;

    void Awake()
    {
        EventTriggerListener.OnClickAddListener(closeBtn, OnClickCloseBtn);
    }

    void OnEnable()
    {
        moneyTxt.text = ArchiveData.GetInstance().GetPlayerMoney().ToString();
    }

    void OnClickCloseBtn()
    {
        (windowPanel ? windowPanel.gameObject : gameObject).SetActive(false);
    }
}

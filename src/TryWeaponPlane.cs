/*
 * Labels one trial weapon with its display name and shows the current mark only when isCurrent is
 * true.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结算界面的试用武器：显示武器名，isCurrent 时显示“当前试用”标记
/// </summary>
public class TryWeaponPlane : MonoBehaviour
{
    public Text weaponNameTxt;
    public GameObject currentMark;

    public void SetTryWeaponIndex(WeaponItem weapon, bool isCurrent)
    {
        weaponNameTxt.text = weapon.type.DisplayName;
        currentMark.SetActive(isCurrent);
    }
}

/*
 * Pairs a display name with a PlayerPrefs key; owned rereads the key on each call and is true only
 * for 1, so an unset key reads as unowned.
 */
using UnityEngine;

/// <summary>
/// 一把武器：显示名和 PlayerPrefs 中的拥有键（值 1 为已拥有）
/// </summary>
public class WeaponItem
{
    public vp_ItemType type;
    public bool isCanTryWeapon = true;

    private string ownedKey;

    public WeaponItem(string displayName, string ownedKey)
    {
        type = new vp_ItemType { DisplayName = displayName };
        this.ownedKey = ownedKey;
    }

    public bool owned
    {
        get { return PlayerPrefs.GetInt(ownedKey) == 1; }
    }
}

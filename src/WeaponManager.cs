/*
 * Holds the single shared weapon list of six entries, built once; an ownership key may differ from
 * its display name, as AUG is owned under AUG_d1.
 */
using System.Collections.Generic;

/// <summary>
/// 武器列表，顺序与各面板一致
/// </summary>
public class WeaponManager
{
    public static readonly WeaponManager Instance = new WeaponManager();

    public List<WeaponItem> weapons = new List<WeaponItem>
    {
        new WeaponItem("M4A1", "M4A1"),
        new WeaponItem("M79", "M79"),
        new WeaponItem("M16", "M16"),
        new WeaponItem("AUG", "AUG_d1"),
        new WeaponItem("M249", "M249_d1"),
        new WeaponItem("RPG-7", "RPG"),
    };
}

/*
 * Keeps the current battle's kill and head-shot counts, which Health increases, on a static
 * Instance set in Awake. While enabled, it handles ON_PICK_UP_WEAPON_ITEM by moving the weapon
 * under the Player-tagged object, renaming it and storing that name under "UnlockWeapon".
 */
using UnityEngine;

/// <summary>
/// 战斗场景管理：本局击杀、爆头数；把拾取的武器交给玩家
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public int killEnemyNum;
    public int headShotNum;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener<GameObject, string, int>("ON_PICK_UP_WEAPON_ITEM", OnPickUpWeaponItem);
    }

    void OnDisable()
    {
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener<GameObject, string, int>("ON_PICK_UP_WEAPON_ITEM", OnPickUpWeaponItem);
    }

    void OnPickUpWeaponItem(GameObject weapon, string weaponName, int index)
    {
        weapon.transform.SetParent(GameObject.FindGameObjectWithTag("Player").transform, false);
        weapon.name = weaponName;
        PlayerPrefs.SetString("UnlockWeapon", weaponName);
    }
}

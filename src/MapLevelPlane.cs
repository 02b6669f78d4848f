/*
 * Keeps the chosen map in GameConst and on screen. While enabled it listens for
 * On_OnSelectedMapChanged, and on enable it reselects the map saved under GetLastMapIndex, which
 * is 1 when unset. Each selection stores the map name and level, then raises ON_CHOOSE_MAP_EVENT
 * with the index and lock state. OnChooseMap takes those values to set the labels and shows the
 * unlock button only for a locked map.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地图选择：把选中的地图记入 GameConst 并通知大厅（ON_CHOOSE_MAP_EVENT），显示地图、关卡和解锁按钮
/// </summary>
public class MapLevelPlane : MonoBehaviour
{
    public float screenWidth;
    public Text mapNameTxt;
    public Text mapLevelTxt;
    public Button unlockBtn;

    private int _mapIndex;

    void Awake()
    {
        EventTriggerListener.OnClickAddListener(unlockBtn, OnClickUnlockBtn);
    }

    void OnEnable()
    {
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener<string>("On_OnSelectedMapChanged", OnSelectedMapChanged);
        OnSelectedMapChanged("ChooseMapBtn" + PlayerPrefs.GetInt("GetLastMapIndex", 1));
    }

    void OnDisable()
    {
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener<string>("On_OnSelectedMapChanged", OnSelectedMapChanged);
    }

    // mapName 为 ChooseMapBtn1…ChooseMapBtn7
    void OnSelectedMapChanged(string mapName)
    {
        // Strips the prefix, so ChooseMapBtn3 gives 3; a name with no number after the prefix
        // makes int.Parse throw.
        int mapIndex = int.Parse(mapName.Replace("ChooseMapBtn", ""));
        GameConst.GetInstance().currentMapName = mapName;
        GameConst.GetInstance().currentMapLevel = ArchiveData.GetInstance().GetMapLevel(mapName);
        EventDispatcher.GetInstance().GetEventManagerInstance.TriggerEvent<string, int, bool>("ON_CHOOSE_MAP_EVENT", mapName, mapIndex, GameConst.GetInstance().CheckIsLocked(mapIndex));
    }

    public void OnChooseMap(string mapName, int mapIndex, bool isLocked)
    {
        _mapIndex = mapIndex;
        mapNameTxt.text = "Map " + mapIndex;
        mapLevelTxt.text = "Level " + ArchiveData.GetInstance().GetMapLevel(mapName);
        unlockBtn.gameObject.SetActive(isLocked);
    }

    // 看广告解锁地图 3、4
    void OnClickUnlockBtn()
    {
        // Copied so that the reward unlocks the map shown at the click, even if the selection
        // changes while the ad runs.
        int mapIndex = _mapIndex;
        Action onReward = () =>
        {
            PlayerPrefs.SetInt("UnLockedMap" + mapIndex, 1);
            OnSelectedMapChanged("ChooseMapBtn" + mapIndex);
        };
        if (mapIndex == 3)
        {
            SingleData<UnityCallSDK>.Instance.BuyGUnLockedLe3(onReward);
        }
        else
        {
            SingleData<UnityCallSDK>.Instance.BuyGUnLockedLe4(onReward);
        }
    }
}

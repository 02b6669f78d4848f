/*
 * Drives the main map-selection screen and its lobby buttons. Awake finds child objects, hides the
 * side panels and wires every button to a handler. OnEnable registers event listeners, schedules
 * music and the bottom panel, and decides from PlayerPrefs whether today's coin reward can be
 * claimed. Shop, rank, lobby and map actions switch panels and ask the native SDK to place an ad
 * over the ShowAdSprite rectangle, through ShowADs, ShowAdsfUNC and UiPosToScreenPos, which share
 * the two corner arrays. The current map index comes from ON_CHOOSE_MAP_EVENT and OnDragClick and
 * is saved under "GetLastMapIndex"; the listeners added in OnEnable are removed in OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static UnityCallSDK;
using ex2D;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// 添加选择地图事件
/// </summary>
public class MapChoosePlane : UIBaseWindow, EventListener
{
    /// <summary>
    /// PlayerPrefs key for how many daily rewards have been claimed; on a new day the count is
    /// reset to 0 once it has reached 10.
    /// </summary>
    public const string SignNumPrefs = "SignNum";
    /// <summary>
    /// PlayerPrefs key for the last claim date, stored with DateTime.ToString and read back with
    /// DateTime.Parse in OnEnable.
    /// </summary>
    public const string SignDataPrefs = "lastDay";

    int num;
    int index;
    int signNum;
    /// <summary>
    /// Set to the current time in OnEnable; IsOneDay compares it with lastDay.
    /// </summary>
    DateTime today;
    DateTime lastDay;
    TimeSpan Interval;
    Sprite defaultSprite;
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static MapChoosePlane Instance;
    /// <summary>
    /// 当前选择地图的索引
    /// </summary>
    private int _currentMapIndex = 1;

    public GameObject shareParent;

    public Button _backBtn;
    public Button _mapBtn;
    public Button _playBtn;
    public Button _shopBtn;
    public Button _rankBtn;
    public Button _settingBtn;
    public Button _videoRewardBtn;
    Button _rateBtn;
    public Button _lobbyBtn;

    Image _blurryImg;
    public GridLayoutGroup bottomGrid;
    public Transform _topPlane;
    public Transform _bottomPlane;
    
    public Image _selfHeadImg;
    public Text _selfNameTxt;
    public Button _selfInfoBtn;
     public Image _countryBg;

    /// <summary>
    /// Makes Update copy the screen width only once; CloseAdsPanel and NoAdsHideButton copy the
    /// width themselves and set it to true.
    /// </summary>
    bool isInitWidth = false;
    MapLevelPlane _mapLevelScr = null;
    public MapLevelPlane MapLevelScr {
        get {
            return _mapLevelScr; }
    }

    public GameObject coinRewardPanel;
    public Button lingQu;
    public Button Close;
    public Button ShowAdSprite;
    public Button CloseADSprite;
    public GameObject SettingPanel;

    static Action ne;
    static Action nf;

    /// <summary>
    /// Filled by GetWorldCorners in the order bottom-left, top-left, top-right, bottom-right.
    /// </summary>
    Vector3[] corners_ugui = new Vector3[4];
    /// <summary>
    /// Holds the top-left and bottom-right corners in screen pixels; UiPosToScreenPos writes it and
    /// ShowAdsfUNC reads it right after.
    /// </summary>
    Vector2[] cornersUI_ugui = new Vector2[2];

    /// <summary>
    /// Every public button and panel field must be assigned in the inspector, because each one is
    /// used here without a null check.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        _rateBtn = GameUtility.FindDeepChild<Button>(gameObject, "ButtonRate");
        _blurryImg = GameUtility.FindDeepChild<Image>(gameObject, "Image_LevelBG");
        _videoRewardBtn.gameObject.SetActive(false);
        _blurryImg.gameObject.SetActive(false);
        
        _mapLevelScr = GameUtility.FindDeepChild<MapLevelPlane>(gameObject, "MapLevelChoose");
        _mapLevelScr.gameObject.SetActive(false);

        _backBtn.gameObject.SetActive(false);

        coinRewardPanel.SetActive(false);
        Close.gameObject.SetActive(false);
        SettingPanel.gameObject.SetActive(false);
        EventTriggerListener.OnClickAddListener(_backBtn, OnClickBcakBtn);
        EventTriggerListener.OnClickAddListener(_playBtn, OnClickPlayGameBtn);
        EventTriggerListener.OnClickAddListener(_mapBtn, OnClickMapBtn);
        EventTriggerListener.OnClickAddListener(_shopBtn, OnClickShopBtn);
        EventTriggerListener.OnClickAddListener(_rankBtn, OnClickRankBtn);
        EventTriggerListener.OnClickAddListener(_lobbyBtn, OnClickLobbyBtn);
        EventTriggerListener.OnClickAddListener(_settingBtn, OnClickSettingBtn);   
        EventTriggerListener.OnClickAddListener(_videoRewardBtn, OnClickWatchVideoBtn);
        EventTriggerListener.OnClickAddListener(_rateBtn, onClickRateBtn);
        EventTriggerListener.OnClickAddListener(_selfInfoBtn, OnClickSelfInfoBtn);
        EventTriggerListener.OnClickAddListener(lingQu,OnViseoGetCoin);
        EventTriggerListener.OnClickAddListener(Close, OnClose);
        EventTriggerListener.OnClickAddListener(ShowAdSprite, OnClickADs);
        EventTriggerListener.OnClickAddListener(CloseADSprite, CloseAdsPanel);
    }

    private void Update()
    {
        // A width of 0 means the loader has not measured the screen yet, so the copy waits for a
        // later frame.
        if (LoadingOnces.Instance.screenWidth != 0 && isInitWidth == false)
        {
            isInitWidth = true;
            GameConfig.realScreenWidth = LoadingOnces.Instance.screenWidth;
        }
        // Escape opens the settings panel on every screen except Loading.
        if(Input.GetKeyDown(KeyCode.Escape) && UIMainController.GetInstance().GetCurrentUIType() != UIType.Loading)
        {
            OnClickSettingBtn();
        }


    }
    private void Start()
    {
        AdsCheck();
        InitSelfInfo();
    }
    void OnEnable()
    {
        // OnClickPlayGameBtn hides the bottom panel before loading a level, so it is shown again
        // shortly after the screen is re-enabled.
        StartCoroutine(DelayTimeCallback(0.01f, () => {
            _bottomPlane.gameObject.SetActive(true);
        }));
        // Invoke finds the method by its name, so renaming PlayMusic would silently stop the
        // music.
        Invoke("PlayMusic", 0.5f);
        RegisterEvent();
        // After a level ends with next or retry, the map panel opens directly.
        if (LoadingOnces.Instance.isToNextLevel || LoadingOnces.Instance.isRetryCurrentLevel)
        {
            ShowMapChoosePlane();
        }
        if (LoadingOnces.Instance.isFirstAppShowHighRecommented && !LoadingOnces.Instance.isShowAdsFromSettlement)
        {
            ShowHighRecommentedOnEnable();
        }
        // When the screen comes back from the settlement screen, the first recommendation check is
        // skipped; this clears that flag after 0.1 s and runs the check again.
        StartCoroutine(DelayTimeCallback(0.1f, () => {
            if (LoadingOnces.Instance.isShowAdsFromSettlement) //  大厅载入顺延更新
            {
                LoadingOnces.Instance.isShowAdsFromSettlement = false;
                if (LoadingOnces.Instance.isFirstAppShowHighRecommented)
                {
                    ShowHighRecommentedOnEnable();
                }
            }
        }));
        SetFacebookNativeAds();
        // The SDK index is -1 while this screen is enabled and is set back to 0 in OnDisable.
        SingleData<UnityCallSDK>.Instance.index = -1;
        ShowADs(1);

        today = System.DateTime.Now;
        signNum = PlayerPrefs.GetInt(SignNumPrefs,0);
        // With no saved date, the default string parses to DateTime.MinValue, so a first launch
        // always counts as a new day.
        lastDay = DateTime.Parse(PlayerPrefs.GetString(SignDataPrefs, DateTime.MinValue.ToString()));
        if (IsOneDay() == true)
        {

            Debug.Log("可以领取！");
            // Example: after the tenth claim, the next new day deletes the key and restarts the
            // count at 0.
            if (signNum >= 10)
            {
                PlayerPrefs.DeleteKey(SignNumPrefs);
                signNum = 0;
            }
            lingQu.gameObject.SetActive(true);
        }
        else
        {
            lingQu.gameObject.SetActive(false);
        }

        SingleData<UnityCallSDK>.Instance.CloseBanner();
    }


    //判断是否已到新的一天
    bool IsOneDay()
    {
        // The same calendar date gives false, an earlier date gives true, and a saved date later
        // than now gives false. Example: lastDay at 23:59 on the 1st and today at 00:01 on the 2nd
        // gives true.
        if (lastDay.Year == today.Year && lastDay.Month == today.Month && lastDay.Day == today.Day)
        {
            return false;
        }
        else if (DateTime.Compare(lastDay, today) < 0)
        {
            return true;
        }
        return false;
    }

    void CheckIsLoadAds()
    {
       
    }
    private void OnDisable()
    {
        UnRegisterEvent();
        SingleData<UnityCallSDK>.Instance.index = 0;
    }

    void ShowHighRecommentedOnEnable()
    {
        // The flag is cleared only when every condition holds; otherwise it stays set, and the
        // On_HighlyRecommentedData_DownLoad listener checks again later.
        if (LoadingOnces.Instance.isFirstAppShowHighRecommented && PlayFabManager.instance.isHighlyRecommentedDataAlreadyDownload 
            && PromotionGameManager.instance.HighlyPromotionGameInfoList.Count > 0 && UIMainController.GetInstance().GetCurrentUIType() != UIType.Loading)
        {
            LoadingOnces.Instance.isFirstAppShowHighRecommented = false;
        }
    }

    public void ResetFacebookNativeAds()
    {
        Debug.Log("Reset    Facebook    NativeAds");
    }
    public void SetFacebookNativeAds()
    {
       
    }
    
    public override void OnWindowEnter()
    {
        AudioManager.instance.PlayBackGroundMusic(MusicType.Music_MainInterface, true);
    }
    //初始化用户资料
    void InitSelfInfo()
    {
        _selfHeadImg.sprite = ResourceManager.GetInstance().GetHeadSprite(PlayFabManager.instance.GetHeadIconIndex(false));
        _selfNameTxt.text = PlayFabManager.instance.GetSelfDisPlayName();
        string countryCode = ArchiveData.GetInstance().GetSelfCountryCode();
        // The flag image is enabled only for country codes in the resource list; an unknown code
        // hides it.
        if (ResourceManager.GetInstance().GetCountryCodeList().Contains(countryCode))
        {
            _countryBg.enabled = true;
            _countryBg.sprite = ResourceManager.GetInstance().GetPlayerCountryImg(countryCode);
        }
        else
        {
            _countryBg.enabled = false;
        }
    }
    
    /// <summary>
    /// Back only closes the map level panel together with its blurred background and the Back
    /// button.
    /// </summary>
    void OnClickBcakBtn()
    {
        if (_mapLevelScr.gameObject.activeSelf)
        {
            _mapLevelScr.gameObject.SetActive(false);
            _blurryImg.gameObject.SetActive(false);
            _backBtn.gameObject.SetActive(false);

        }
       
    }

    void SetNewButtonPos(int _index, Sprite sp)
    {
        // Keeps the current sprite so that NoAdsHideButton can put it back after an ad sprite has
        // replaced it.
        defaultSprite = ShowAdSprite.GetComponent<Image>().sprite;
        if (sp)
        {
            ShowAdSprite.GetComponent<Image>().sprite =  sp;
        }

        ShowAdSprite.transform.GetChild(0).gameObject.SetActive(true);
        ShowAdSprite.gameObject.SetActive(true);
        CloseADSprite.gameObject.SetActive(true);
    }

    public void CloseAdsPanel()
    {
        CloseADSprite.gameObject.SetActive(false);
        ShowAdSprite.gameObject.SetActive(false);
        isInitWidth = true;
        // Sets the bottom grid cells back to 256 wide and keeps the current height.
        bottomGrid.cellSize = new Vector2(256, bottomGrid.cellSize.y);
        GameConfig.realScreenWidth = LoadingOnces.Instance.screenWidth;
        SingleData<UnityCallSDK>.Instance.PreLoadAd();
    }

    void OnClickADs()
    {
        SingleData<UnityCallSDK>.Instance.LookInfo();
    }

    void NoAdsHideButton()
    {
        CloseADSprite.gameObject.SetActive(false);
        ShowAdSprite.gameObject.SetActive(false);
        if(defaultSprite != null)
        {
            ShowAdSprite.GetComponent<Image>().sprite = defaultSprite;
        }

        ShowAdSprite.transform.GetChild(0).gameObject.SetActive(false);
        isInitWidth = true;
        GameConfig.realScreenWidth = LoadingOnces.Instance.screenWidth;
    }

    /// <summary>
    /// Shop, rank and lobby follow the same steps: request an ad slot, set the share view and blur,
    /// close the map panel, clear the UI stack, then push the target window if there is one.
    /// </summary>
    public void OnClickShopBtn()
    {
        ShowADs(2);
        SetShareView(false);
        ChangeBlurryImgState(true);
        HideMapChoosePlane();
        UIMainController.GetInstance().Clear();
        UIMainController.GetInstance().Push(UIType.ShopPlane);
    }

    void OnClickRankBtn()
    {
      ShowADs(4);
        SetShareView(false);
        ChangeBlurryImgState(true);
        HideMapChoosePlane();
        UIMainController.GetInstance().Clear();
        UIMainController.GetInstance().Push(UIType.LeaderBoard);
        // The leaderboard window is fetched only after Push, so it exists when its head-shot setup
        // runs.
        UIWindowManager.GetInstance().GetWindow(UIType.LeaderBoard).GetComponent<LeaderBoard>().OnEnableChooseHeadShot();
    }

    void OnClickLobbyBtn()
    {
        SetShareView(true);
        ChangeBlurryImgState(false);
        HideMapChoosePlane();
        UIMainController.GetInstance().Clear();
        ShowADs(1);
       
    }

    /// <summary>
    /// Hides the close button and the icon's first child before placing the ad. Indexes 1 and 2 use
    /// the EditTeam slot, 3 and 4 use the Rank slot, and any other value only does the hiding and
    /// the "906" call.
    /// </summary>
    private void ShowADs(int _index)
    {
            Image IconImage = ShowAdSprite.GetComponent<Image>();
            CloseADSprite.gameObject.SetActive(false);
            UnityCallSDK.U3dCallSDK("906");
            ShowAdSprite.transform.GetChild(0).gameObject.SetActive(false);
            switch (_index)
            {
                case 1:
                ShowAdsfUNC(ADsID.EditTeam, IconImage, null, false);
                break;

                case 2:
                ShowAdsfUNC(ADsID.EditTeam, IconImage, null, false);
                break;

                case 3:
                case 4:
                ShowAdsfUNC(ADsID.Rank , IconImage, null, false);
                break;
        }
    }

    /// <summary>
    /// Sends the icon's screen rectangle as JSON with whole-number width, height, x and y. Example:
    /// on a 1920-pixel-high screen, corners at (100, 1700) and (356, 1600) give width 256, height
    /// 100, x 100 and y 220, where y is measured down from the top edge.
    /// </summary>
    public void ShowAdsfUNC(string adsId, Image icon, Image btnIcon, bool bShowInfoButton = true)
    {
        UiPosToScreenPos(icon);
        PosJson localJson = new PosJson();
        float width = Mathf.Abs(cornersUI_ugui[1].x - cornersUI_ugui[0].x);
        float height = Mathf.Abs(cornersUI_ugui[1].y - cornersUI_ugui[0].y);
        float y = (int)(Screen.height - cornersUI_ugui[0].y);
        float x = (int)cornersUI_ugui[0].x;
        width = (int)width;
        height = (int)height;
        localJson.width = width;
        localJson.height = height;
        localJson.x = x;
        localJson.y = y;
        string json = JsonUtility.ToJson(localJson);

        string[] list = UnityCallSDK.U3dCallSDKReturnString(adsId);

        string boolstr = list[0];
        Debug.Log("info>>>>>>>>>>>>>>>>>>>" + json);

        // The ad is placed only when the first string returned for this ad id is "1".
        if (boolstr == "1")
        {
            UnityCallSDK.U3dCallSDK(adsId, json);
        }
    }

    public void UiPosToScreenPos(Image icon)
    {
        Canvas m_Canvas;
        
        m_Canvas = icon.canvas;
        icon.GetComponent<RectTransform>().GetWorldCorners(corners_ugui);
        foreach (Vector3 corner in corners_ugui)
        {
            Debug.Log("corners. :" + corner);
        }
        // On an overlay canvas the world corners are already screen pixels. A camera canvas is
        // projected through its worldCamera. For any other render mode the array keeps the values
        // from the previous call.
        if (m_Canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            cornersUI_ugui[0] = corners_ugui[1];
            cornersUI_ugui[1] = corners_ugui[3];
        }
        else if (m_Canvas.renderMode == RenderMode.ScreenSpaceCamera)
        {
            Camera cam = m_Canvas.worldCamera;

            Vector2 screenPos_0 = UnityEngine.RectTransformUtility.WorldToScreenPoint(cam, corners_ugui[1]);
            Vector2 screenPos_1 = UnityEngine.RectTransformUtility.WorldToScreenPoint(cam, corners_ugui[3]);
            cornersUI_ugui[0] = screenPos_0;
            cornersUI_ugui[1] = screenPos_1;
        }
    }

    /// <summary>
    /// The first press opens the map panel. A press while the panel is open loads the chosen map's
    /// scene, unless that map is locked.
    /// </summary>
    void OnClickPlayGameBtn()
    {
        if (_mapLevelScr.gameObject.activeSelf)
        {
            if (GameConst.GetInstance().CheckIsLocked(_currentMapIndex))
            {
                return;
            }
            _topPlane.gameObject.SetActive(false);
            _bottomPlane.gameObject.SetActive(false);
            UIMainController.GetInstance().Push(UIType.Loading);
            CloseAdsPanel();
            UnityCallSDK.U3dCallSDK("906");
            SingleData<UnityCallSDK>.Instance.Loading(() =>
            {

            });
            // The loading window is pushed first, so GetWindow can return its LoadingGame
            // component to run the scene coroutine.
            StartCoroutine((UIWindowManager.GetInstance().GetWindow(UIType.Loading).GetComponent<LoadingGame>()).LoadScene(GameConst.GetInstance().GetSceneName()));  
        }
        else
        {         
            ShowADs(3);
            ShowMapChoosePlane();
        }
        _lobbyBtn.GetComponent<Button>().interactable = true;
    }

    void OnClickMapBtn()
    {    
        ShowMapChoosePlane();
    }

    void SetShareView(bool isShow)
    {
        shareParent.SetActive(isShow);
    }

    /// <summary>
    /// Returns early if the panel is already open, so the ad slot is not requested again; the map
    /// index comes from PlayerPrefs and defaults to 1.
    /// </summary>
    void ShowMapChoosePlane()
    {
        if (UIMainController.GetInstance() != null)
        {
            UIMainController.GetInstance().Clear();
        }
        if (_mapLevelScr.gameObject.activeSelf)
        {
            return;
        }
        ShowADs(3);
        SetShareView(false);

        Debug.Log("_currentMapIndex = " + _currentMapIndex);
        int _mapIndex= PlayerPrefs.GetInt("GetLastMapIndex", 1);
        Debug.Log("_currentMapIndex = " + _mapIndex);

        SingleData<UnityCallSDK>.Instance.mapIndex = PlayerPrefs.GetInt("GetLastMapIndex", 1);
        _mapLevelScr.screenWidth = GameConfig.realScreenWidth;
        _mapLevelScr.gameObject.SetActive(true);
        ChangeBlurryImgState(true);

    }
    void HideMapChoosePlane()
    {
        _mapLevelScr.gameObject.SetActive(false);
        SetFacebookNativeAds();
    }
    void ChangeBlurryImgState(bool isShow)
    {
        _blurryImg.gameObject.SetActive(isShow);
    }
    void OnClickSettingBtn()
    {
        UnityCallSDK.U3dCallSDK("906");
        SettingPanel.transform.SetAsLastSibling();
        SettingPanel.SetActive(true);
    }
    void OnClickWatchVideoBtn()
    {
        coinRewardPanel.SetActive(true);
        // The close button appears when the outer timer fires, and the free-coin panel opens when
        // the inner timer fires after that.
        TimerScheduler.AddTimer(2000, 0, () =>
        {
            Close.gameObject.SetActive(true);
            TimerScheduler.AddTimer(1000, 0, () =>
            {
                SingleData<UnityCallSDK>.Instance.OpenFreeCoinPanel();
            });
        });
    }

    public void OnViseoGetCoin()
    {

        // The reward is granted in the SDK callback: UseMoney with a negative amount adds coins,
        // then the claim count and today's date are saved so IsOneDay returns false until the next
        // day.
        SingleData<UnityCallSDK>.Instance.Cloth(() =>
        {
            //奖励
            ArchiveData.GetInstance().UseMoney(-GameConfig.watchVideoRewardNum);
            GameUtility.GetInstance().CreateDoMoveTips("你获得 " + GameConfig.watchVideoRewardNum+"金币");
            OnClose();
            _videoRewardBtn.gameObject.SetActive(false);
            lingQu.gameObject.SetActive(false);
            signNum++;
            lastDay = today;
            PlayerPrefs.SetString(SignDataPrefs, today.ToString());
            PlayerPrefs.SetInt(SignNumPrefs, signNum);
        });

    }
    public void OnClose()
    {
        coinRewardPanel.SetActive(false);
        Close.gameObject.SetActive(false);
    }


    void OnClickSelfInfoBtn()
    {
        UIMainController.GetInstance().Push(UIType.SelfProfile);
        UIWindowManager.GetInstance().GetWindow(UIType.SelfProfile).gameObject.GetComponent<SelfProfile>().OnPlaneEnable();
    }

    void onClickRateBtn()
    {
        // Opens the store page from GameConfig.RateGameAndroidUrl.
        Application.OpenURL(GameConfig.RateGameAndroidUrl);
    }
    void AdsCheck()
    {
        
    }
    /// <summary>
    /// Opens the map level panel with the chosen map and records its index as the base for
    /// OnDragClick.
    /// </summary>
    void OnChooseMapEvent(string mapName, int mapIndex, bool isLocked)//地图数据
    {
       _mapLevelScr.screenWidth = GameConfig.realScreenWidth;
      _mapLevelScr.gameObject.SetActive(true);
        _mapLevelScr.OnChooseMap(mapName, mapIndex, isLocked);
        _currentMapIndex = mapIndex;
    }
    public void OnDragClick(int index)
    {
        // Steps through maps 1 to 7 and wraps at both ends. Example: 7 + 1 = 8 becomes 1, and 1 -
        // 1 = 0 becomes 7.
        int _index = _currentMapIndex + index;
        if (_index >= 8)
        {
            _index = 1;
        }
        if (_index <= 0)
        {
            _index = 7;
        }
        SingleData<UnityCallSDK>.Instance.mapIndex = _index;
        PlayerPrefs.SetInt("GetLastMapIndex", SingleData<UnityCallSDK>.Instance.mapIndex);

        // Sends the new selection and asks listeners to refresh the map's unlock state;
        // _currentMapIndex itself changes only when ON_CHOOSE_MAP_EVENT arrives.
        EventDispatcher.GetInstance().GetEventManagerInstance.TriggerEvent("On_OnSelectedMapChanged", "ChooseMapBtn" + _index);
        EventDispatcher.GetInstance().GetEventManagerInstance.TriggerEvent("On_OnUnlockMapByCost");
    }
    void PlayMusic()
    {
        AudioManager.instance.PlayBackGroundMusic(MusicType.Music_MainInterface,true);
    }
    /// <summary>
    /// Each listener added here must have a matching removal in UnRegisterEvent; otherwise a
    /// disabled screen would keep receiving events.
    /// </summary>
    public void RegisterEvent()
    {
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener<string, int, bool>("ON_CHOOSE_MAP_EVENT", OnChooseMapEvent);
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener("On_OnSelfInfoChanged", InitSelfInfo);
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener("On_HighlyRecommentedData_DownLoad", ShowHighRecommentedOnEnable);
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener("On_FacebookNative_Ads_Loaded", SetFacebookNativeAds);
    }
    public void UnRegisterEvent()
    {
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener<string, int, bool>("ON_CHOOSE_MAP_EVENT", OnChooseMapEvent);
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener("On_OnSelfInfoChanged", InitSelfInfo);
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener("On_HighlyRecommentedData_DownLoad", ShowHighRecommentedOnEnable);
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener("On_FacebookNative_Ads_Loaded", SetFacebookNativeAds);
    }

    /// <summary>
    /// Runs the callback once after the given number of seconds, scaled by Time.timeScale; it does
    /// not run if the object is disabled before then.
    /// </summary>
    IEnumerator DelayTimeCallback(float time, Action callBack)
    {
        yield return new WaitForSeconds(time);
        callBack();
    }
}

/*
 * Drives the end-of-match result screen. Enabling it resets the ad widgets, closes the banner,
 * subscribes to purchase events, picks a weapon to offer for trial, and starts polling that keeps
 * reward buttons visible; disabling it reverses the subscriptions and polling. The game then calls
 * SetGameEndValue (and GetFinish) to fill in the titles, localized button text, time, kills and
 * head shots, to update saved totals and the leaderboard, and to choose which ad to request.
 * SetReward animates the coin label through a coroutine, and the Next, Replay and Menu buttons
 * load the Lobby scene with flags stored on LoadingOnces.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIFinish : MonoBehaviour
{
    /// <summary>
    /// Captured in SetNewButtonPos just before an ad sprite replaces the ShowAds image, and
    /// restored on enable and on close; it stays null until SetNewButtonPos first runs, so those
    /// restores do nothing before then.
    /// </summary>
    private Sprite defaultSprite;
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened result screen.
    /// </summary>
    public static UIFinish instance;
    public Text txtReward;
    public Button btnDoubleReward;
    public Text gameTimeTxt;
    public Text killNum;
    public Text headShotsNum;
    public Text textPlayContinue;
    public Text textRestart;
    public Button buyBtn;
    public Button _nextBtn;
    public Button _replyBtn;
    public Button _noAdsBtn;
    public Button _MenuBtn;
    public ShopPlane shopplane;

    private Text _title_Win;
    private Text _title_Lose;

    public RectTransform rt_NativeDisplay;

    protected Vector3 nativeOriginPoint;
    /// <summary>
    /// Target coin amount passed to SetReward; OnDoubleClicked adds this same amount to the saved
    /// money again.
    /// </summary>
    protected int rewardCount = 0;
    /// <summary>
    /// Last value written to the label by the counting coroutine, used as the start of the next
    /// animation so a new SetReward continues from what is on screen instead of from zero.
    /// </summary>
    protected int currentReward = 0;
    /// <summary>
    /// Handle to the running count-up coroutine; it is cleared when the coroutine ends, so
    /// SetReward only stops one that is still live.
    /// </summary>
    protected Coroutine dynamicMoneyDisplay;

    /// <summary>
    /// Reset on every enable, so the leaderboard upload and cloud save in SetGameEndValue happen at
    /// most once each time the screen is shown.
    /// </summary>
    private bool isUploadNum = false;
    public TryWeaponPlane tryWeaponPlane;
    
    public Button ShowAds;
    public Button CloseAdsBtn;
    public Button ChaKanAd;

    #region Values

    /// <summary>
    /// Set after the doubled reward is granted, which stops the CheckRewardVideoState polling;
    /// cleared again in OnDisable.
    /// </summary>
    [HideInInspector] public bool isDoubleReward;
    /// <summary>
    /// When true, CheckTryWeaponRewardVideoState cancels itself; this class never assigns it.
    /// </summary>
    public bool isHasReward;

    /// <summary>
    /// Never reset in this class, so ShowHideBanner(true) is reached at most once per component
    /// lifetime.
    /// </summary>
    private bool _isShownBanner;
    
    /// <summary>
    /// Refreshed on every enable from PurchaseManage; purchase events are compared against it.
    /// </summary>
    private string _noAdsProductId = string.Empty;

    #endregion


    /// <summary>
    /// Titles are found by name anywhere below this object and hidden, and the navigation buttons
    /// stay hidden until SetGameEndValue reveals them. Click handlers wired here are added once and
    /// never removed, unlike btnDoubleReward, which is added and removed per enable cycle.
    /// </summary>
    private void Awake()
    {
        instance = this;
        _title_Win = GameUtility.FindDeepChild<Text>(gameObject, "Title_Win");
        _title_Lose = GameUtility.FindDeepChild<Text>(gameObject, "Title_Lose");
     
        _title_Win.gameObject.SetActive(false);
        _title_Lose.gameObject.SetActive(false);
        EventTriggerListener.OnClickAddListener(buyBtn,OnClickBuyBtn,true);
        EventTriggerListener.OnClickAddListener(_noAdsBtn, OnClickNoAdsBtn, true);
    
        _nextBtn.gameObject.SetActive(false);
        _replyBtn.gameObject.SetActive(false);
        _MenuBtn.gameObject.SetActive(false);
        
        EventTriggerListener.OnClickAddListener(ShowAds, OnClickADs, true);
        EventTriggerListener.OnClickAddListener(CloseAdsBtn, OnClickCloseAdBtn, true);
        EventTriggerListener.OnClickAddListener(ChaKanAd, OnClickADs, true);
        // Next returns to the lobby with the next-level flag; Replay returns with the retry flag.
        EventTriggerListener.OnClickAddListener(_nextBtn, () => BackToLobby(true, false));
        EventTriggerListener.OnClickAddListener(_replyBtn, () => BackToLobby(false, true));
        EventTriggerListener.OnClickAddListener(_MenuBtn, OnClickMenuBtn);
    }

    public void OnEnable()
    {
        CloseAdsBtn.gameObject.SetActive(false);
        ChaKanAd.gameObject.SetActive(false);
        if (defaultSprite != null)
        {
            ShowAds.GetComponent<Image>().sprite = defaultSprite;
        }

        ShowAds.transform.GetChild(0).gameObject.SetActive(false);
        SingleData<UnityCallSDK>.Instance.CloseBanner();
        // Paired with the removals in OnDisable, so purchase results are handled only while this
        // screen is active.
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener<string>("On_GooglePlay_PurchaseSuccess", OnMoneyPurchasedSuccess);
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener<string>("On_GooglePlay_PurchaseFailed", OnMoneyPurchaseFailed);
        _noAdsProductId = PurchaseManage.instance.NoAdsProductId;
        isUploadNum = false;
        GameConst.GetInstance().isGameEnd = true;
        tryWeaponPlane.gameObject.SetActive(false);
        // The no-ads button is hidden once the saved cost-money flag equals 1, which
        // OnMoneyPurchasedSuccess writes.
        _noAdsBtn.gameObject.SetActive(ArchiveData.GetInstance().GetIsCostMoney() != 1);
        // Added here and removed in OnDisable, so the listener is registered once per enable
        // cycle.
        btnDoubleReward.onClick.AddListener(OnDoubleClicked);
        CheckIsHasCanTryWeapon();
        // Both polls start after 0.1 s and repeat every 0.5 s. Each one re-activates its button or
        // plane until its flag becomes true, so tryWeaponPlane is shown again shortly after
        // CheckIsHasCanTryWeapon runs, whatever that method decided.
        InvokeRepeating("CheckRewardVideoState", 0.1f, 0.5f);
        InvokeRepeating("CheckTryWeaponRewardVideoState", 0.1f, 0.5f);
    }

    public void OnDisable()
    {
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener<string>("On_GooglePlay_PurchaseSuccess", OnMoneyPurchasedSuccess);
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener<string>("On_GooglePlay_PurchaseFailed", OnMoneyPurchaseFailed);
        btnDoubleReward.onClick.RemoveListener(OnDoubleClicked);
        CancelInvoke("CheckRewardVideoState");
        CancelInvoke("CheckTryWeaponRewardVideoState");
        isDoubleReward = false;
        ShowHideBanner(false);
    }
    /// <summary>
    /// Only the no-ads product is acted on. Saving flag 1 and pushing to the cloud hides the button
    /// now and keeps it hidden on later enables.
    /// </summary>
    private void OnMoneyPurchasedSuccess(string productId)
    {
        if (productId == _noAdsProductId)
        {
            Debug.LogError("OnMoneyPurchasedSuccess     " + productId);
            _noAdsBtn.gameObject.SetActive(false);
            ArchiveData.GetInstance().SetIsCostMoney(1);
            GamePlayData.SaveCloudData();
        }
    }
    private void OnMoneyPurchaseFailed(string productId)
    {
        if (productId == _noAdsProductId)
        {
        }
    }

    #region try Weapon

    /// <summary>
    /// Collects unowned weapons flagged isCanTryWeapon, keyed by list index. If there are none, it
    /// falls back to index 3, which needs at least four weapons in the list. A random candidate is
    /// picked by counting positions through the dictionary, but a candidate whose DisplayName
    /// matches the saved trial weapon name wins and is passed with true. Example: candidates at
    /// indices 4, 7 and 9 with Random.Range returning 1 gives the weapon at index 7.
    /// </summary>
    private void CheckIsHasCanTryWeapon()
    {
        List<WeaponItem> _weapons = WeaponManager.Instance.weapons;
        WeaponItem currentWeapon = null;
        string currentTryWeaponName = ArchiveData.GetInstance().GetPlayerTryWeaponName();
        Dictionary<int, WeaponItem> canTryWeaponItemsIndex = new Dictionary<int, WeaponItem>();
        for (int i = 0; i < _weapons.Count; i++)
        {
            // Indices 0 and 1 are skipped whatever their flags are.
            if (i == 0 || i == 1 || _weapons[i].owned || !_weapons[i].isCanTryWeapon) continue;
            canTryWeaponItemsIndex.Add(i, _weapons[i]);
        }

        if (canTryWeaponItemsIndex.Count < 1)
        {
            canTryWeaponItemsIndex.Add(3, _weapons[3]);
        }

        WeaponItem newWeapon = null;

        if (canTryWeaponItemsIndex.Count > 0)
        {
            // The integer overload excludes the upper bound, so the result is a valid position
            // among the candidates.
            int randomTryWeaponIndex = Random.Range(0, canTryWeaponItemsIndex.Count);
            int itemIndex = 0;
            foreach (KeyValuePair<int, WeaponItem> item in canTryWeaponItemsIndex)
            {
                if (itemIndex == randomTryWeaponIndex)
                {
                    newWeapon = item.Value;
                }

                itemIndex += 1;
                // The name match is checked on every candidate, not only the randomly chosen one.
                if (currentTryWeaponName == item.Value.type.DisplayName)
                {
                    currentWeapon = item.Value;
                }
            }
        }


        if (currentWeapon != null)
        {
            tryWeaponPlane.SetTryWeaponIndex(currentWeapon, true);
        }
        else if (newWeapon != null)
        {
            tryWeaponPlane.SetTryWeaponIndex(newWeapon, false);
        }

        // The plane is shown only when some weapon was handed to SetTryWeaponIndex.
        tryWeaponPlane.gameObject.SetActive(currentWeapon != null || newWeapon != null);
    }

    #endregion

    #region RewardBtnBehavior

    void CheckTryWeaponRewardVideoState()
    {
        if (!isHasReward)
            tryWeaponPlane.gameObject.SetActive(true);
        else
            CancelInvoke("CheckTryWeaponRewardVideoState");
    }

    void CheckRewardVideoState()
    {
        if (!isDoubleReward)
            btnDoubleReward.gameObject.SetActive(true);
        else
            CancelInvoke("CheckRewardVideoState");
    }

    #endregion

    #region Banner / NativeBanner

    void ShowHideBanner(bool isShow)
    {
    }

    #endregion

    #region UI Events

    void OnClickBuyBtn()
    {
        shopplane.gameObject.SetActive(true);
    }

    /// <summary>
    /// Requests the no-ads purchase through a LeanTween event and hides the double-reward button.
    /// </summary>
    private void OnClickNoAdsBtn()
    {
        LeanTween.dispatchEvent((int) GameEvents.CALLTO_PURCHASED_NOADS);
        vp_Utility.Activate(btnDoubleReward.gameObject, false);
    }


    /// <summary>
    /// When UnLockEndless invokes the callback, it adds rewardCount to the saved money and sets the
    /// label straight to twice rewardCount without animating. Example: with coin 300 and
    /// rewardCount 50, the saved money becomes 350 and the label shows 100.
    /// </summary>
    public void OnDoubleClicked()
    {
        SingleData<UnityCallSDK>.Instance.UnLockEndless(() =>
        {
            var coin = ArchiveData.GetInstance().GetPlayerMoney();
            Debug.Log("Coin = " + coin + "     this,rewardCount = " + rewardCount);
            txtReward.text = (rewardCount * 2).ToString();
            ArchiveData.GetInstance().SetPlayerMoney(coin + rewardCount);
            isDoubleReward = true;
            btnDoubleReward.gameObject.SetActive(false);
        });
    }

    #endregion

    /// <summary>
    /// Only ever activates a title; it never hides the other one.
    /// </summary>
    public void GetFinish(bool Win)
    {
        if (Win)
        {
            _title_Win.gameObject.SetActive(true);
        }
        else
        {
            _title_Lose.gameObject.SetActive(true);
        }
    }

    public void SetGameEndValue(bool isSuccess, int gameTime)
    {

        if (isSuccess)
        {
            UnityCallSDK.U3dCallSDKGameProgress("Game_GameWinNum", null, null, null, null);

        }
        // Replay appears on a loss, Next on a win, and Menu in both cases.
        _replyBtn.gameObject.SetActive(!isSuccess);
        _nextBtn.gameObject.SetActive(isSuccess);
        _MenuBtn.gameObject.SetActive(true);
        string currentGameMapName = GameConst.GetInstance().currentMapName;
        if (!isSuccess)
        {
            _title_Lose.gameObject.SetActive(true);
            switch (LoadingOnces.Instance.currentGameLanguage)
            {
                case GameLanguage.English:
                    textRestart.text = "Replay";
                    break;
                case GameLanguage.ChineseSimplified:
                    textRestart.text = "重新开始";
                    break;
                case GameLanguage.ChineseTraditional:
                    textRestart.text = "重新開始";
                    break;
                case GameLanguage.Japanese:
                    textRestart.text = "新たに始める";
                    break;
                case GameLanguage.Portuguese:
                    textRestart.text = "Começar de novo";
                    break;
                default:
                    textRestart.text = "Replay";
                    break;
            }
            // An odd failure count requests the interstitial through GameSucces, and an even one,
            // including 0, shows the native ad. For example, failedNum 3 gives an interstitial and
            // 4 gives the native ad.
            if (SingleData<UnityCallSDK>.Instance.failedNum % 2 != 0)
            {
                Debug.Log("<color=blue>游戏失败展示普通插屏</color>");
                SingleData<UnityCallSDK>.Instance.GameSucces();
            }
            else
            {
                Debug.Log("<color=cyan>游戏失败展示原生</color>");
                ShowADs();
            }
        }


        else
        {
            _title_Win.gameObject.SetActive(true);
          
            switch (LoadingOnces.Instance.currentGameLanguage)
            {
                case GameLanguage.English:
                    textPlayContinue.text = "Next";
                    break;
                case GameLanguage.ChineseSimplified:
                    textPlayContinue.text = "下一关";
                    break;
                case GameLanguage.ChineseTraditional:
                    textPlayContinue.text = "下一關";
                    break;
                case GameLanguage.Japanese:
                    textPlayContinue.text = "次のステージ";
                    break;
                case GameLanguage.Portuguese:
                    textPlayContinue.text = "Próximo nível";
                    break;
                default:
                    textPlayContinue.text = "Next";
                    break;
            }

            // On a win the native ad is always requested; the interstitial is also requested
            // whenever win_index differs from successNum.
            if (SingleData<UnityCallSDK>.Instance.win_index != SingleData<UnityCallSDK>.Instance.successNum)
            {
                Debug.Log("<color=yellow>游戏胜利展示普通插屏</color>");
                SingleData<UnityCallSDK>.Instance.GameSucces();
            }
            
            Debug.Log("<color=red>游戏胜利展示原生</color>");
            ShowADs();
        }


        gameTimeTxt.text = GameUtility.SecondToMinute(gameTime);

        // Lifetime totals build up in PlayerPrefs. This step is outside the isUploadNum guard, so
        // calling the method twice while enabled adds the match counts twice.
        int killNumTemp = PlayerPrefs.GetInt("Kill");
        PlayerPrefs.SetInt("Kill", killNumTemp + GameManager.Instance.killEnemyNum);

        int headShotsTemp = PlayerPrefs.GetInt("HeadShots");
        PlayerPrefs.SetInt("HeadShots", headShotsTemp + GameManager.Instance.headShotNum);

        killNum.text = GameManager.Instance.killEnemyNum + string.Empty;
        headShotsNum.text = GameManager.Instance.headShotNum + string.Empty;

        PlayerPrefs.SetString("UnlockWeapon", null);
        //万人榜
        if (!isUploadNum)
        {
            // Head shots are submitted only when above zero, while kills are always submitted.
            if (GameManager.Instance.headShotNum > 0)
            {
                PlayFabManager.instance.UpdateCurrentGameLeaderboard(GameManager.Instance.headShotNum, true);
            }

            PlayFabManager.instance.UpdateCurrentGameLeaderboard(GameManager.Instance.killEnemyNum, false);
            isUploadNum = true;
            GamePlayData.SaveCloudData();
        }

        if (!_isShownBanner)
        {
            _isShownBanner = true;
            ShowHideBanner(true);
        }
        // Incremented on every call, with no guard.
        LoadingOnces.Instance.alreadyPlayTimes++;
    }


    /// <summary>
    /// Restarts the count-up from the value currently displayed toward the new reward.
    /// </summary>
    public void SetReward(int rw)
    {
        rewardCount = rw;
        if (dynamicMoneyDisplay != null)
        {
            StopCoroutine(dynamicMoneyDisplay);
        }

        dynamicMoneyDisplay = StartCoroutine(DynamicDisplayMoeny(rewardCount, currentReward));
    }

    /// <summary>
    /// Moves from toward to by ceil(|diff|/time) per frame, signed like diff. Example: from 0 to
    /// 120 with time 50 gives a step of ceil(2.4)=3, so 40 frames; from 130 to 100 gives a step of
    /// -1 over 30 frames. If from equals to, or txtReward is null, nothing is written.
    /// </summary>
    IEnumerator DynamicDisplayMoeny(int to, int from = 0, int time = 50)
    {
        if (txtReward != null)
        {
            int diff = to - from;
            int normal = Mathf.CeilToInt((float) Mathf.Abs(diff) / time) * (diff < 0 ? -1 : 1);
            while (from != to)
            {
                // When less than one step remains, the value snaps to the target instead of
                // overshooting.
                if (Mathf.Abs(to - from) >= Mathf.Abs(normal))
                {
                    from += normal;
                }
                else
                {
                    from = to;
                }

                txtReward.text = from.ToString();
                currentReward = from;
                yield return null;
            }
        }

        dynamicMoneyDisplay = null;
    }

    /// <summary>
    /// Shows the native-ad layout, saving the current ShowAds sprite so that enable and close can
    /// put it back.
    /// </summary>
    private void SetNewButtonPos(Sprite sp)
    {
        if (!ChaKanAd.gameObject.activeInHierarchy)
        {
            ChaKanAd.gameObject.SetActive(true);
        }

        defaultSprite = ShowAds.GetComponent<Image>().sprite;
        // Unity's bool conversion treats a null or destroyed sprite as false, which keeps the
        // existing image.
        if (sp)
        {
            ShowAds.GetComponent<Image>().sprite = sp;
        }

        ShowAds.transform.GetChild(0).gameObject.SetActive(true);
        ShowAds.gameObject.SetActive(true);
        CloseAdsBtn.gameObject.SetActive(true);
    }

    private void OnClickADs()
    {
        SingleData<UnityCallSDK>.Instance.LookInfo();
    }
    
    /// <summary>
    /// Hides the close button, the look button and the overlay child, then hands the ShowAds image
    /// and the ChaKanAd image to the SDK under the EditTeam id.
    /// </summary>
    private void ShowADs()
    {
        Image image = ShowAds.GetComponent<Image>();

        CloseAdsBtn.gameObject.SetActive(false);
        ChaKanAd.gameObject.SetActive(false);
        ShowAds.transform.GetChild(0).gameObject.SetActive(false);
        SingleData<UnityCallSDK>.Instance.ShowAds(ADsID.EditTeam, image, ChaKanAd.image, false);
    }


    /// <summary>
    /// Resets the ad widgets like OnClickCloseAdBtn and asks for another ad to preload, but leaves
    /// Time.timeScale untouched.
    /// </summary>
    private void OnClickNoAdBtn()
    {
        CloseAdsBtn.gameObject.SetActive(false);
        ChaKanAd.gameObject.SetActive(false);
        if (defaultSprite != null)
        {
            ShowAds.GetComponent<Image>().sprite = defaultSprite;
        }

        ShowAds.transform.GetChild(0).gameObject.SetActive(false);
        SingleData<UnityCallSDK>.Instance.PreLoadAd();
    }

    // The lobby opens the map chooser when one of the flags is set.
    private void BackToLobby(bool isToNextLevel, bool isRetryCurrentLevel)
    {
        LoadingOnces.Instance.isToNextLevel = isToNextLevel;
        LoadingOnces.Instance.isRetryCurrentLevel = isRetryCurrentLevel;
        SceneManager.LoadScene("Lobby");
    }

    /// <summary>
    /// Reports a win or a failure depending on GameController.isFinish, then loads the lobby with
    /// both flags false.
    /// </summary>
    private void OnClickMenuBtn()
    {
        if (GameController.isFinish)
        {
            SingleData<UnityCallSDK>.Instance.GotoMenuPanelWin();
        }
        else
        {
            SingleData<UnityCallSDK>.Instance.GotoMenuPanelFailed();
        }
        BackToLobby(false, false);
    }

    /// <summary>
    /// Restores the default sprite and hides the ad widgets, preloads the next ad, and sets game
    /// time back to normal speed.
    /// </summary>
    private void OnClickCloseAdBtn()
    {
        CloseAdsBtn.gameObject.SetActive(false);
        if (defaultSprite != null)
        {
            ShowAds.GetComponent<Image>().sprite = defaultSprite;
        }

        ShowAds.transform.GetChild(0).gameObject.SetActive(false);
        ChaKanAd.gameObject.SetActive(false);
        SingleData<UnityCallSDK>.Instance.PreLoadAd();
        Time.timeScale = 1;
    }
}

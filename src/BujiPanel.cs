/*
 * Builds a supply panel that offers one weapon the player has not unlocked yet and hands it over
 * after a rewarded ad. SetData refills four parallel lists from the full tables, drops each weapon
 * whose PlayerPrefs flag is 1, and picks a random remaining index. It then stores that index's
 * item name, prefab name, sprites and unlock id. OnButtonClick asks the SDK for the reward; in its
 * callback it unpauses time, instantiates the stored prefab from Resources and raises a pick-up
 * event. The four lists must stay index-aligned, because one index is read from all of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static UnityCallSDK;
using UnityEngine.EventSystems;
using DG.Tweening;

public class BujiPanel : MonoBehaviour
{

    public Button Close;//关闭按钮
    public Button BujiBtn;//看视频补给按钮
    public Image currentWepone1;//当前照片


    public Image currentWeaponeName1;//当前名字

    private WeaponItem _currentItem;//当前调用过的选项
    /// <summary>
    /// Weapone and names must hold at least six sprites in the same order as prefabNames, since
    /// ReStart copies index i from every table.
    /// </summary>
    public Sprite[] Weapone;
    public Sprite[] names;
    private string btnitem1Name;//补给按钮调用过按钮里的字体图片
    private string Prefabitem1Name;//补给按钮调用过的预制体
    public bool IsTrue = false;
    List<WeaponItem> _weaponItemsList = new List<WeaponItem>();//主要用来储存武器信息

    public List<Image[]> Weapones = new List<Image[]>();//查找用的
    /// <summary>
    /// 这个ItemNames 存储未被使用过前的Iteme装备Prefab 的名字
    /// 为的就是当补给选项进入游戏被调用过一次之后，
    /// 将ItemNames 的内容输出给另一个装有相同内容的newItemNames
    /// </summary>
    private string[] ItemNames = new string[] { "M4A1", "M79", "M16", "AUG", "M249", "RPG-7" };
    /// <summary>
    /// Differs from ItemNames only in its last entry. ChaXun matches against these names and
    /// Resources.Load uses them, while the item name goes into the pick-up event.
    /// </summary>
    private string[] prefabNames = new string[] { "M4A1", "M79", "M16", "AUG", "M249","RPG" };
    private List<string> newItemNames = new List<string>();
    private List<string> newprefabNames = new List<string>();
    private List<Sprite> newNames = new List<Sprite>();
    private List<Sprite> newWeapone = new List<Sprite>();
    /// <summary>
    /// value keeps the last id returned by GetUnLockedWeapone.
    /// </summary>
    private int ItemIndex2, ItemIndex1, value;

    private float timer = 2;//计时

    private float tweenValue = 1;

    public Button CloseAdsBtn;//关闭广告按钮（关闭时将展现未广告状态将不领取奖励）
    public Button ChaKanAd;//观看广告按钮
    public Button ShowAds;//广告展现按钮
    private Sprite defaultSprite;//默认武器图片Icon

    private bool IsFirstChaXun = true;//只游戏之初执行一次
    public GameObject zhanchangzhiyuan;

    // Use this for initialization
    void Awake()
    {
        Close.gameObject.SetActive(false);

        ChaKanAd.onClick.AddListener(OnClickADs);
        ShowAds.onClick.AddListener(OnClickADs);

        CloseAdsBtn.onClick.AddListener(OnClickCloseAdBtn);
    }
    /// <summary>
    /// 生成随机数，为武器提供决定性作用
    /// </summary>
    /// <returns></returns>
    public int GetRandomNum()
    {

        //此出为旧数组的长度              
        return UnityEngine.Random.Range(0, newNames.Count);
        //返回0到旧数组长度中间的数字这个数字决定了补给包会出现什么武器 
    }


    /// <summary>
    /// 检索当前武器对应解锁方式
    /// </summary>
    /// <param name="index"></param>
    /// 需要传入当前索引值即可
    /// <returns></returns>
    public int GetUnLockedWeapone(int index)
    {
        // With no sprite match, nameIndex stays 0 and the id for the first weapon, 10, is returned.
        int nameIndex = 0;
        // nameIndex is a position in the full names array, not in the shrunken newNames list; with
        // no break, a sprite listed twice would resolve to its last position.
        for (int i = 0; i < names.Length; i++)
        {
            // index must be below newNames.Count, or this read throws.
            if (newNames[index] == names[i])
            {
                nameIndex = i;
            }
        }

        //检索对应解锁的武器返回对应的
        switch (nameIndex)
        {
            // Positions map to ids out of order; for example, names[3] gives 14 and names[5] gives
            // 13.
            case 0:
                this.value = 10;
                break;
            case 1:
                this.value = 11;
                break;
            case 2:
                this.value = 12;
                break;
            case 3:
                this.value = 14;
                break;
            case 4:
                this.value = 15;
                break;
            case 5:
                this.value = 13;
                break;
        }
        return this.value;
    }

    // Use this for initialization
    void Start()
    {
        // Start runs once per component, so the offered weapon is chosen once and kept across
        // later enables of the panel.
        SetData();
        BujiBtn.onClick.AddListener(OnButtonClick);
        Close.onClick.AddListener(delegate
        {
            // Closing restores normal time and clears the pause flag before hiding; OnDisable then
            // sends command 906.
            Time.timeScale = 1;
            vp_TimeUtility.Paused = false;
            this.gameObject.SetActive(false);
        });
    }

    private void OnDisable()
    {
        // Runs on every disable, whether the Close button or the reward callback hid the panel.
        string cmd = "906";
        UnityCallSDK.U3dCallSDK(cmd);
    }



    /// <summary>
    /// 生成补给
    /// </summary>
    public void SetData()
    {
        SingleData<UnityCallSDK>.Instance.CloseBanner();
        int randomItemSpriteNew = 0;//随机数

        //把数据还原回去
        ReStart();

        bool isUnlocked1 = PlayerPrefs.GetInt("M4A1") == 1;
        bool isUnlocked2 = PlayerPrefs.GetInt("M79") == 1;
        bool isUnlocked3 = PlayerPrefs.GetInt("M16") == 1;
        // The AUG and M249 flag keys carry a _d1 suffix, while ChaXun receives the plain prefab
        // names.
        bool isUnlocked4 = PlayerPrefs.GetInt("AUG_d1") == 1;
        bool isUnlocked5 = PlayerPrefs.GetInt("M249_d1") == 1;
        bool isUnlocked6 = PlayerPrefs.GetInt("RPG") == 1;
        Debug.LogFormat("flag1 = {0} ,flag2 = {1} ,flag3 = {2} ,flag4 = {3} ,flag5 = {4} ,flag6 = {5}", isUnlocked1, isUnlocked2, isUnlocked3, isUnlocked4, isUnlocked5, isUnlocked6);
        // The second ChaXun argument is only checked to be non-negative and is never used as an
        // index.
        if (isUnlocked1)
        {
            ChaXun("M4A1", 0);//检索名字 M4A1在第0个索引
        }
        if (isUnlocked2)
        {
            ChaXun("M79", 1);
        }
        if (isUnlocked3)
        {
            ChaXun("M16", 2);
        }
        if (isUnlocked4)
        {
            ChaXun("AUG", 3);
        }
        if (isUnlocked5)
        {
            ChaXun("M249", 4);
        }
        if (isUnlocked6)
        {
            ChaXun("RPG", 5);
        }
        // When all six flags are set, the lists are empty and the index stays 0, so the panel
        // expects at least one weapon still locked.
        if (newItemNames.Count == 1)//只有一个物件的时候
        {
            randomItemSpriteNew = 0;//将生成0值
        }
        else if (newItemNames.Count > 1)//数组大于1的时候
        {
            // Example: with M4A1 and M16 unlocked, M79, AUG, M249 and RPG remain, and Range(0, 4)
            // yields 0 to 3. A pick of 1 stores AUG and, if the name sprites are distinct,
            // ItemIndex1 becomes 14.
            randomItemSpriteNew = GetRandomNum();//从数组头部生成一个值
        }


        //调试
        for (int j = 0; j < newItemNames.Count; j++)
        {
            Debug.Log("查询newItemNames[" + j + "] = " + newItemNames[j]);
        }
        Debug.Log("newItemNames.Count = " + newItemNames.Count);





        //检索对应的武器    得到 ItemIndex 值   
        ItemIndex1 = GetUnLockedWeapone(randomItemSpriteNew);  //获取枚举  传入随机数  找到对应的枚举

        //当对应的武器生成的时候
        btnitem1Name = newItemNames[randomItemSpriteNew];//记录补给预制体名称 这个武器记录下来调用材料                                                            
        Prefabitem1Name = newprefabNames[randomItemSpriteNew];//记录预制体
        // The same index is read from all four lists, which is why they must stay aligned.
        currentWepone1.sprite = newWeapone[randomItemSpriteNew]; ;//图片生成
        currentWeaponeName1.sprite = newNames[randomItemSpriteNew];//名字


        Debug.Log("武器id = " + randomItemSpriteNew);
        Debug.Log("btnitem1Name = " + btnitem1Name);
        Debug.Log("Prefabitem1Name = " + Prefabitem1Name);


        //全面板动画 这个动画类似于被动动画 他不会刷新什么 只得一提的是他需要添加SetUpdate为了不受时间流逝影响


        DOTween.To(() => tweenValue, a => tweenValue = a, 1f, 2f).SetUpdate(true).OnStepComplete(() =>
        {
            // The tween moves tweenValue from 1 to 1 over two seconds, so it works only as a
            // timer. SetUpdate(true) makes it ignore timeScale, so Close still appears after two
            // real seconds when time is scaled.
            Close.gameObject.SetActive(true);
        });
    }

    void OnEnable()
    {
        // ShowADs runs on every enable, so the ad buttons and the red-dot child are reset each
        // time the panel opens.
        ShowADs();//展示补给按钮
    }

    //检索算法  获取对应索引值
    private void ChaXun(string ID, int _indexed)
    {
        //该算法需要再生成补给项之前筛查出需要生成武器   因为后续是随机生成故需要根据需要的项目 先筛选
        int index = 0;
        if (_indexed >= 0)
        {
            // IsFirstChaXun is reused as a found flag. It is cleared here and set only when ID
            // matches a remaining prefab name, so an ID that is absent or already removed removes
            // nothing.
            IsFirstChaXun = false;

            for (int i = 0; i < newprefabNames.Count; i++)
            {
                if (newprefabNames[i] == ID)
                {
                    IsFirstChaXun = true;
                    index = i;//按照组数 检索出当前未被使用过的武器ID 将其对应的图片 名字赋值到ItemIndex
                }
            }
            if (IsFirstChaXun)
            {
                // Removing the same index from all four lists keeps them aligned.
                newItemNames.RemoveAt(index);
                newNames.RemoveAt(index);
                newWeapone.RemoveAt(index);
                newprefabNames.RemoveAt(index);
            }


        }
    }
    private void OnClickADs()
    {//绑定看广告监听     
        SingleData<UnityCallSDK>.Instance.LookInfo();
    }

    //激活广告按钮展示以及对应关闭按钮的显示
    private void ShowADs()
    {
        //name
        Image icon = ShowAds.GetComponent<Image>();

        //关闭按钮   观看按钮
        CloseAdsBtn.gameObject.SetActive(false);
        ChaKanAd.gameObject.SetActive(false);
        //按钮
        ShowAds.transform.GetChild(0).gameObject.SetActive(false);
        // ShowAds needs a child at index 0, which the other ad handlers toggle as well.
        SingleData<UnityCallSDK>.Instance.ShowAds(ADsID.rpg_7, icon, ChaKanAd.image, false);
    }

    /// <summary>
    /// 广告生成新位置
    /// </summary>
    /// <param name="sp"></param>
    private void SetNewButtonPos(Sprite sp)
    {
        if (!ChaKanAd.gameObject.activeInHierarchy)
        {
            ChaKanAd.gameObject.SetActive(true);
        }
        // The current icon is saved before the swap so the close handlers can restore it. A second
        // call would save the already swapped sprite.
        defaultSprite = ShowAds.GetComponent<Image>().sprite;
        // A null sprite leaves the current icon in place, since Unity objects test false when null
        // or destroyed.
        if (sp)
        {
            ShowAds.GetComponent<Image>().sprite = sp;
        }

        ShowAds.transform.GetChild(0).gameObject.SetActive(true);//红点

        ShowAds.gameObject.SetActive(true);
        CloseAdsBtn.gameObject.SetActive(true);
    }


    /// <summary>
    /// 进入游戏加载预加载的广告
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

    /// <summary>
    /// 关闭按钮按下将取消当前生成补给广告 且重新加载游戏开始前的激励视频广告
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
        // Restores normal time but leaves the panel open and vp_TimeUtility.Paused unchanged,
        // unlike the Close button.
        Time.timeScale = 1;

    }

    /// <summary>
    /// 将方法调用一次的数据还原回去  重新调用 没调用过的数据 不影响
    /// </summary>
    private void ReStart()
    {
        // The lists are created with the fields, so these checks pass. Clearing first keeps
        // repeated calls from appending a second copy of the tables.
        if (newItemNames != null)
        { newItemNames.Clear(); }
        if (newprefabNames != null)
        { newprefabNames.Clear(); }
        if (newWeapone != null)
        { newWeapone.Clear(); }
        if (newNames != null)
        { newNames.Clear(); }
        // The bound is prefabNames.Length, six, so ItemNames, names and Weapone need at least six
        // entries.
        for (int i = 0; i < prefabNames.Length; i++)
        {
            newItemNames.Add(ItemNames[i]);
            newNames.Add(names[i]);
            newWeapone.Add(Weapone[i]);
            newprefabNames.Add(prefabNames[i]);
        }
    }
    /// <summary>
    /// 添加计时器 两秒后显示关闭按钮
    /// </summary>
    public void OpenClose()
    {
        TimerScheduler.AddTimer(2000, 0, new Action(() =>
        {
            Close.gameObject.SetActive(true);

        }));
    }
    /// <summary>
    /// 显示关闭按钮
    /// </summary>
    private void guodu()
    {
        Close.gameObject.SetActive(true);
        IsTrue = false;
    }


    /// <summary>
    /// 延时显示关闭按钮
    /// </summary>
    /// <returns></returns>
    IEnumerator OpenBuji1()
    {
        // WaitForSeconds runs on scaled time, so at timeScale 0 this wait does not advance, unlike
        // the DOTween timer in SetData.
        yield return new WaitForSeconds(2);
        Close.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
    }
    public void SetTimeScale()
    {
        Time.timeScale = 1;
    }

    private void OpenBuji()
    {
        timer = 2;
    }

    /// <summary>
    /// 补给武器事件
    /// </summary>
    private void OnButtonClick()
    {
        // The callback runs only when the SDK invokes it. It reads Prefabitem1Name, btnitem1Name
        // and ItemIndex1 at that moment, so SetData must have set them.
        SingleData<UnityCallSDK>.Instance.BuJiRPG_7(() =>
        {
            gameObject.SetActive(false);
            vp_TimeUtility.Paused = false;
            Debug.Log("补给成功");
            Time.timeScale = 1;
            // For the last weapon this loads "RPG", while the event carries "RPG-7".
            var prefab = Resources.Load<GameObject>(Prefabitem1Name);
            zhanchangzhiyuan.SetActive(false);
            var itemObj = Instantiate(prefab);
            // Listeners get the new object, the item name and the unlock id, for example 14 for
            // the sprite at names[3].
            EventDispatcher.GetInstance().GetEventManagerInstance.TriggerEvent<GameObject, string, int>("ON_PICK_UP_WEAPON_ITEM", itemObj, btnitem1Name, ItemIndex1);
        });
    }

    /// <summary>
    /// UI广告展示    
    /// </summary>
    /// <param name="iD">广告id</param>
    /// <param name="icon">存入的 指定的icon</param>
    /// <param name="btnIcon">功能按钮icon</param>
    /// <param name="bShowInfoButton">说明按钮是否显示</param>
    public void ShowAdsfUNC(string adsId, Image icon, Image btnIcon, bool bShowInfoButton = true)
    {
        // Fills cornersUI_ugui with the icon's top-left and bottom-right corners in screen pixels,
        // with y counted upward from the bottom.
        UiPosToScreenPos(icon);

        PosJson _posJson = new PosJson();


        float width = Mathf.Abs(cornersUI_ugui[1].x - cornersUI_ugui[0].x);
        float height = Mathf.Abs(cornersUI_ugui[1].y - cornersUI_ugui[0].y);
        // The top-left y is flipped to a distance from the top edge: on a 1920-pixel-high screen,
        // a top edge at 1500 gives 420.
        float y = (int)(Screen.height - cornersUI_ugui[0].y);
        float x = (int)cornersUI_ugui[0].x;
        // Values are cut to whole pixels but kept as floats in PosJson.
        width = (int)width;
        height = (int)height;
        _posJson.width = width;
        _posJson.height = height;
        _posJson.x = x;
        _posJson.y = y;


        string info = JsonUtility.ToJson(_posJson);

        //调用SDK
        string[] vs = UnityCallSDK.U3dCallSDKReturnString(adsId);
        Debug.Log("info>>>>>>>>>>>>>>>>>>>" + info);
        // Only a first answer of "1" sends the position JSON under the same id; any other answer
        // sends nothing.
        if (vs[0] == "1")
        {
            UnityCallSDK.U3dCallSDK(adsId, info);
        }
    }


    /// <summary>
    /// These buffers are reused across calls; GetWorldCorners fills four corners in the order
    /// bottom-left, top-left, top-right, bottom-right.
    /// </summary>
    private Vector3[] corners_ugui = new Vector3[4];
    private Vector2[] cornersUI_ugui = new Vector2[2];
    /// <summary>
    /// 给定一个UI的Image
    /// 获取当前UI的矩形区域范围（x,y）1为左上角，2为右下角
    /// </summary>   
    public void UiPosToScreenPos(Image icon)
    {
        Canvas canvas = icon.canvas;
        RectTransform child_trf = icon.GetComponent<RectTransform>();
        child_trf.GetWorldCorners(corners_ugui);
        foreach (Vector3 child_pos in corners_ugui)
        {
            Debug.Log("corners. :" + child_pos);
        }


        // For an overlay canvas, world corners are already screen pixels. A camera canvas projects
        // them through its worldCamera, and any other mode leaves the previous values in place.
        if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            cornersUI_ugui[0] = corners_ugui[1];
            cornersUI_ugui[1] = corners_ugui[3];
        }
        else if (canvas.renderMode == RenderMode.ScreenSpaceCamera)
        {
            Camera mycam = canvas.worldCamera;

            Vector2 screenPos_0, screenPos_1;
            screenPos_0 = RectTransformUtility.WorldToScreenPoint(mycam, corners_ugui[1]);
            screenPos_1 = RectTransformUtility.WorldToScreenPoint(mycam, corners_ugui[3]);
            cornersUI_ugui[0] = screenPos_0;
            cornersUI_ugui[1] = screenPos_1;
        }


    }

}

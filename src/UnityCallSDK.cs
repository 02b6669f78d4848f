using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UnityCallSDK : SingleData<UnityCallSDK>
{
    public int win_index = 2;
    public int mapId;
    public int levelId;
    public static float timer;
    public int successNum;
    public int failedNum;
    public float hitNumber;

    public int currentSceneIndex;

    [HideInInspector]
    public bool loadingDoing;

    private static AndroidJavaClass U3dPlugin;
    private const string SDK_JAVA_CLASS = "com.obritra.sdk.U3dPlugin";

    public string stageId;
    public string selectingDifficulty;

    [HideInInspector]
    public bool isLoading;
    private bool opened;
    private float updateTime;

    private float closedUpdateTime;

    private Action LoadingSuccess;

    public bool isStart;
    private Data dataMessage;
    private bool isTwo;
    public float fiftyTime;
    private GameObject tempMissionl;
    public bool isPaush;
    public int num;
    public bool isStartTime;
    public int eightNumber;
    public bool isStartTimeEight;
    private System.Threading.Thread threadEight;

    public float lastInterval;
    private float updateInterval;

    private Action _closeUI;

    public bool isInitSucced;
    public bool startProtection;
    public Action InitAndroidAction;
    public Action KaiPingAction;
    Action buyDiamon_2Action, buyAK47, buyHealth, unlocked3, unlocked4, zqzb, recive, rescue, buyM79;

    public bool isOffOrOn = false;

    public void Init()
    {
        Debug.Log("初始化完成");
    }

    private static void test()
    {
        Debug.Log(" 测试");
    }

    /// <summary>
    /// 游戏是否开启广告
    /// </summary>
    [HideInInspector]
    public readonly bool isADsOpen = true;

    public bool isOnceAdsEight = true;
    public int soundState = -1;
    public int musicState = -1;
    public int index = -1;
    private int bannerState = -1;
    public bool isFirstBanner = true;
    public bool isLoadingFinish = true;
    private float waiteTime = 50;
    public bool startTime = true;

    /// <summary>
    /// 链接任意方法
    /// </summary>
    /// <param name="funcName">方法名称</param>
    /// <param name="obj">附加参数</param>
    public static void U3dCallSDK(string funcName, params object[] obj)
    {
        if (funcName == ADsID.Loading)
        {
            SingleData<UnityCallSDK>.Instance.loadingDoing = true;
        }

        Debug.Log(funcName + "         检查");

        try
        {
            string msg = string.Empty;
            Debug.Log("obj.Length  = " + obj.Length);
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    Debug.Log("msg + obj[i].ToString() = " + msg + obj[i].ToString());
                    msg += obj[i].ToString() + ",";
                }
            }
            Debug.Log(funcName + ":" + msg);
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }
            string arg1 = "strNull", arg2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                arg1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                arg1 = obj[0].ToString();
                arg2 = obj[1].ToString();
            }
            U3dPlugin.CallStatic("U3dCallIOS", funcName, arg1, arg2);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }

    /// <summary>
    /// ZRSDK
    /// </summary>
    /// <param name="funcName"></param>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    /// <param name="arg3"></param>
    /// <param name="arg4"></param>
    public static void U3dCallSDKGameProgress(string funcName, string arg1, string arg2 = null, string arg3 = null, string arg4 = null)
    {
        try
        {
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }

            if (arg1 == null)
            {
                arg1 = string.Empty;
            }

            if (arg2 == null)
            {
                arg2 = string.Empty;
            }

            if (arg3 == null)
            {
                arg3 = string.Empty;
            }

            if (arg4 == null)
            {
                arg4 = string.Empty;
            }

            U3dPlugin.CallStatic("getGameProgress", funcName, arg1, arg2, arg3, arg4);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }

    /// <summary>
    /// ZYsDK
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void U3dCallSDKGameProgressZYSDK(string key, string value)
    {
        try
        {
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }

            U3dPlugin.CallStatic("getGameProgressZYSDK", key, value);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }

    public static string[] U3dCallSDKReturnString(string funcName, params object[] obj)
    {
        try
        {
            Debug.Log("abc + 查询 " + funcName);
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            string arg1 = "strNull", arg2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                arg1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                arg1 = obj[0].ToString();
                arg2 = obj[1].ToString();
            }

            string info = U3dPlugin.CallStatic<string>("U3dCallIOSBackString", funcName, arg1, arg2);

            return info.Split(',');
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
            return "2".Split(',');
        }
    }

    public void QuitGame()
    {
        if (isADsOpen)
        {
            U3dCallSDK(ADsID.QuitGame);
        }
        else
        {
            Application.Quit();
        }
    }

    public void OpenBanner()
    {
        if (!isADsOpen)
        {
            return;
        }
        if (!opened)
        {
            SendQueryStateID(ADsID.OpenBannerBottom, Banner);
        }
    }

    private void TimeManager()
    {
        float realtime = Time.realtimeSinceStartup; //真实时间
        if (realtime > lastInterval + updateInterval)
        {
            lastInterval = realtime;
            OpenBanner();
        }
    }

    public void Banner(Data message)
    {
        string state = message.state;
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.OpenBannerBottom);
            updateTime = float.Parse(message.timeInterval);
            closedUpdateTime = float.Parse(message.act);
        }
        else
        {
            updateTime = 30f;
        }
        updateInterval = updateTime;
    }

    public void CloseBanner()
    {
        if (!isADsOpen)
        {
            return;
        }

        opened = false;
        Debug.Log("关闭  Banner");
        U3dCallSDK(ADsID.CloseBanner);
    }

    public void Loading(System.Action _LoadingSuccess)
    {
        LoadingSuccess = _LoadingSuccess;
        if (!timeDone)
        {
            Debug.Log("广告未开启");
            LoadingSuccess();
            return;
        }
        string state = U3dCallSDKReturnString(ADsID.Loading)[0];

        if (state == "1" || state == "3")
        {
            U3dCallSDKGameProgress("Game_LoadingOpen", GameConst.GetInstance().currentMapName + "_" + GameConst.GetInstance().currentMapLevel, null, null, null);
            SingleData<UnityCallSDK>.Instance.isLoadingFinish = false;
            U3dCallSDK(ADsID.Loading);
            SingleData<UnityCallSDK>.Instance.startTime = true;
        }
        else
        {
            LoadingSuccess();
        }
    }

    public void LoadSuccessed()
    {
        LoadingSuccess();
    }

    public delegate void GetStateFunc(Data _message);

    private static Dictionary<string, GetStateFunc> listEvent = new Dictionary<string, GetStateFunc>();

    public static bool timeDone = false;

    public static void SendQueryStateID(string _id, GetStateFunc _callBackEvent)
    {
        if (listEvent.ContainsKey(_id))
        {
            listEvent[_id] = _callBackEvent;
        }
        else
        {
            listEvent.Add(_id, _callBackEvent);
        }

        try
        {
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }
            string[] funcName = { "", "" };
            string arg1 = "strNull", arg2 = "strNull";
            if (funcName != null && funcName.Length == 1)
            {
                arg1 = funcName[0].ToString();
            }
            else if (funcName != null && funcName.Length == 2)
            {
                arg1 = funcName[0].ToString();
                arg2 = funcName[1].ToString();
            }
            U3dPlugin.CallStatic<string>("getAndRe", _id, arg1, arg2);
        }
        catch (Exception)
        {
            Debug.LogError("发送查询状态id 出错");
        }
    }

    public void ThreadGetState(string message)
    {
        dataMessage = JsonUtility.FromJson<Data>(message);
        if (listEvent.ContainsKey(dataMessage.id))
        {
            listEvent[dataMessage.id](dataMessage);
            listEvent.Remove(dataMessage.id);
        }
        else
        {
            Debug.LogError("异步查询状态 出错");
        }
    }

    public void InsertAD_01()
    {

    }

    public void StartAds()
    {
    }

    public void StartFifty()
    {
    }

    private void CancelStart()
    {
        isTwo = false;
    }

    private void Fifty(Data message)
    {
        string state = message.state;
        Debug.Log("50秒状态" + state);
        if (state == "1" || state == "3")
        {
            if (MaskMgr._Instance)
            {
                MaskMgr._Instance.Show();
            }
            Time.timeScale = 0;
            waiteTime = float.Parse(message.timeInterval);
            Debug.Log("50秒时间" + waiteTime);
            U3dCallSDK(ADsID.InsertAD_01);
        }
    }

    /// <summary>
    /// FireBase
    /// </summary>
    /// <param name="id"></param>
    /// <param name="parameter"></param>
    /// <param name="obj"></param>
    public static void U3dCallFireBase(string id, string parameter, params object[] obj)
    {
        try
        {
            string msg = string.Empty;
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    msg += obj[i].ToString() + ",";
                }
            }
            Debug.Log(id + ":" + msg);
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }
            string arg1 = "strNull", arg2 = "strNull", arg3 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                arg1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                arg1 = obj[0].ToString();
                arg2 = obj[1].ToString();
            }
            else if (obj != null && obj.Length == 3)
            {
                arg1 = obj[0].ToString();
                arg2 = obj[1].ToString();
                arg3 = obj[2].ToString();
            }

            U3dPlugin.CallStatic("getGameProgress", id, parameter, arg1, arg2, arg3);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }

    public void StartTime()
    {
        System.Threading.Thread thread = new System.Threading.Thread(ThreadTime);
        thread.Start();
    }

    private void ThreadTime()
    {
        while (true)
        {
            System.Threading.Thread.Sleep(1000);
            if (num == 0)
            {
                System.Threading.Thread.CurrentThread.Abort();
                break;
            }
            num--;
        }
    }

    public void StartTimeEight()
    {
        threadEight = new System.Threading.Thread(ThreadTimeEight);
        threadEight.Start();
    }

    private void ThreadTimeEight()
    {
        while (true)
        {
            System.Threading.Thread.Sleep(1000);
            if (eightNumber == 0)
            {
                System.Threading.Thread.CurrentThread.Abort();
                break;
            }
            eightNumber--;
        }
    }

    public void StopThread()
    {
        if (threadEight != null)
        {
            threadEight.Abort();
        }
        Debug.Log("停止线程");
    }

    public void U3dCallSDKAction(Action closeUI, string funcName)
    {
        _closeUI = closeUI;
        U3dCallSDK(funcName, funcName);
    }

    public void InitAndroid(Action _InitAndroid)
    {
        U3dCallSDK(ADsID.initAndroid);
        InitAndroidAction = _InitAndroid;
    }

    public void KaiPing()
    {
        string state = U3dCallSDKReturnString("103")[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK("103");
            U3dCallSDKGameProgress("Game_kaipingNum", null, null, null, null);
            if (PlayerPrefs.GetInt("KaiPing") == 0)
            {
                PlayerPrefs.SetInt("KaiPing", 1);
                U3dCallSDKGameProgress("Game_kaiping", null, null, null, null);
            }
        }
    }

    public void BuyDiamon_2(Action action)
    {
        string state = U3dCallSDKReturnString(ADsID.Gem_300)[0];
        if (state == "0" || state == "1")
        {
            buyDiamon_2Action = action;
            U3dCallSDK(ADsID.Gem_300);
        }
    }

    public void BuyAK47(Action action)
    {
        string state = U3dCallSDKReturnString(ADsID.Gem_1000)[0];
        if (state == "0" || state == "1")
        {
            buyAK47 = action;
            U3dCallSDK(ADsID.Gem_1000);
        }
    }

    public void BuyHealth(Action action)
    {
        string state = U3dCallSDKReturnString(ADsID.DoubleHealth)[0];
        buyHealth = action;
        if (state == "0" || state == "1")
        {
            U3dCallSDK(ADsID.DoubleHealth);
        }
    }

    public void BuyGUnLockedLe3(Action action)
    {
        string state = U3dCallSDKReturnString(ADsID.UnLockedLevel3)[0];
        if (state == "0" || state == "1")
        {
            unlocked3 = action;
            U3dCallSDK(ADsID.UnLockedLevel3);
        }
    }

    public void BuyGUnLockedLe4(Action action)
    {
        string state = U3dCallSDKReturnString(ADsID.UnLockedLevel4)[0];
        if (state == "0" || state == "1")
        {
            unlocked4 = action;
            U3dCallSDK(ADsID.UnLockedLevel4);
        }
    }

    public void OpenZQZB(Action action)
    {
        string state = U3dCallSDKReturnString(ADsID.ZQZB)[0];
        if (state == "0" || state == "1")
        {
            zqzb = action;
            U3dCallSDK(ADsID.ZQZB);
        }
    }

    public void Recive(Action action)
    {
        string state = U3dCallSDKReturnString(ADsID.recive)[0];
        if (state == "0" || state == "1")
        {
            recive = action;
            U3dCallSDK(ADsID.recive);
        }
    }

    public void Rescue(Action action)
    {
        string state = U3dCallSDKReturnString(ADsID.rescue)[0];
        if (state == "0" || state == "1")
        {
            rescue = action;
            U3dCallSDK(ADsID.rescue);
        }
    }

    public void OpenSelectWeaponeAD()
    {
        string state = U3dCallSDKReturnString(ADsID.selectWeapone)[0];
        if (state == "0" || state == "1")
        {
            U3dCallSDK(ADsID.selectWeapone);
        }
    }

    public void OpenRecive()
    {
        string state = U3dCallSDKReturnString(ADsID.recivePanel)[0];
        if (state == "0" || state == "1")
        {
            U3dCallSDK(ADsID.recivePanel);
        }
    }

    public void OpenFreeCoinPanel()
    {
        string state = U3dCallSDKReturnString(ADsID.FreeCoinPanel)[0];
        if (state == "0" || state == "1")
        {
            U3dCallSDK(ADsID.FreeCoinPanel);
        }
    }

    public void BuyM79(Action action)
    {
        string state = U3dCallSDKReturnString(ADsID.M79)[0];
        if (state == "0" || state == "1")
        {
            buyM79 = action;
            U3dCallSDK(ADsID.M79);
        }
    }

    Action ClothAction;

    public void Cloth(Action _ClothAction)
    {
        string state = U3dCallSDKReturnString(ADsID.RewardPanelVideo)[0];
        if (state == "1" || state == "0")
        {
            ClothAction = _ClothAction;
            U3dCallSDK(ADsID.RewardPanelVideo);
        }
        else
        {
            DialogMgr._Instance.ShowDialog("暂无广告");
        }
    }

    Action BanSaiJiJS;

    public void BanSaiJi(Action _ClothAction)
    {
        string state = U3dCallSDKReturnString(ADsID.Resurgence)[0];
        if (state == "1" || state == "0")
        {
            BanSaiJiJS = _ClothAction;
            U3dCallSDK(ADsID.Resurgence);
        }
        else
        {
            DialogMgr._Instance.ShowDialog("暂无广告");
        }
    }

    Action QuanSaiJiJS;

    public void QuSaiJi(Action _ClothAction)
    {
        string state = U3dCallSDKReturnString(ADsID.Clothing)[0];
        if (state == "1" || state == "0")
        {
            QuanSaiJiJS = _ClothAction;
            U3dCallSDK(ADsID.Clothing);
        }
        else
        {
            DialogMgr._Instance.ShowDialog("暂无广告");
        }
    }

    Action SNSBeiAction;

    public void SNSBei(Action _ClothAction)
    {
        string state = U3dCallSDKReturnString(ADsID.Weapon)[0];
        if (state == "1" || state == "0")
        {
            SNSBeiAction = _ClothAction;
            U3dCallSDK(ADsID.Weapon);
        }
        else
        {
            DialogMgr._Instance.ShowDialog("暂无广告");
        }
    }

    Action EndlessAction;

    public void UnLockEndless(Action _WeaponAction)
    {
        string state = U3dCallSDKReturnString(ADsID.Endless)[0];
        if (state == "1" || state == "0")
        {
            EndlessAction = _WeaponAction;
            U3dCallSDK(ADsID.Endless);
        }
        else
        {
            DialogMgr._Instance.ShowDialog("暂无广告");
        }
    }

    Action TXAction;

    public void UnLockTX(Action _WeaponAction)
    {
        string state = U3dCallSDKReturnString(ADsID.TX)[0];
        if (state == "1" || state == "0")
        {
            TXAction = _WeaponAction;
            U3dCallSDK(ADsID.TX);
        }
        else
        {
            DialogMgr._Instance.ShowDialog("暂无广告");
        }
    }

    Action M249Action;

    public void UnLockM249(Action _WeaponAction)
    {
        string state = U3dCallSDKReturnString(ADsID.M249)[0];
        if (state == "1" || state == "0")
        {
            M249Action = _WeaponAction;
            U3dCallSDK(ADsID.M249);
        }
        else
        {
            DialogMgr._Instance.ShowDialog("暂无广告");
        }
    }

    Action AUGAction;

    public void UnLockAUG(Action _WeaponAction)
    {
        string state = U3dCallSDKReturnString(ADsID.AUG)[0];
        if (state == "1" || state == "0")
        {
            AUGAction = _WeaponAction;
            U3dCallSDK(ADsID.AUG);
        }
        else
        {
            DialogMgr._Instance.ShowDialog("暂无广告");
        }
    }

    Action M16Action;

    public void UnLockM16(Action _WeaponAction)
    {
        string state = U3dCallSDKReturnString(ADsID.M16)[0];
        if (state == "1" || state == "0")
        {
            M16Action = _WeaponAction;
            U3dCallSDK(ADsID.M16);
        }
        else
        {
            DialogMgr._Instance.ShowDialog("暂无广告");
        }
    }

    Action RPG_7Action;

    public void UnLockRPG_7(Action _WeaponAction)
    {
        string state = U3dCallSDKReturnString(ADsID.RPG_7)[0];
        if (state == "1" || state == "0")
        {
            RPG_7Action = _WeaponAction;
            U3dCallSDK(ADsID.RPG_7);
        }
        else
        {
            DialogMgr._Instance.ShowDialog("暂无广告");
        }
    }

    Action bujiAction;

    public void BuJiRPG_7(Action _WeaponAction)
    {
        string state = U3dCallSDKReturnString(ADsID.BUJI)[0];
        bujiAction = _WeaponAction;
        if (state == "1" || state == "0")
        {
            U3dCallSDK(ADsID.BUJI);
        }
        else
        {
            DialogMgr._Instance.ShowDialog("暂无广告");
        }
    }

    Action USAAction;

    public void UnLockUSA(Action _WeaponAction)
    {
        string state = U3dCallSDKReturnString(ADsID.USA)[0];
        if (state == "1" || state == "0")
        {
            USAAction = _WeaponAction;
            U3dCallSDK(ADsID.USA);
        }
        else
        {
            DialogMgr._Instance.ShowDialog("暂无广告");
        }
    }

    public string mapLevelindex;

    public void Paush()
    {
        if (!timeDone)
        {
            Debug.Log("广告未开启");
            return;
        }
        string state = U3dCallSDKReturnString(ADsID.Pause)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.Pause);
            if (MaskMgr._Instance)
            {
                MaskMgr._Instance.Show();
            }
        }
    }

    //关卡胜利插屏界面
    public void GotoMenuPanelWin()
    {
        if (!timeDone)
        {
            Debug.Log("广告未开启");
            return;
        }
        string state = U3dCallSDKReturnString(ADsID.WinGotoMenu)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.WinGotoMenu);

        }
    }

    //失败界面
    public void GotoMenuPanelFailed()
    {
        string state = U3dCallSDKReturnString(ADsID.FailedGotoMenu)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.FailedGotoMenu);
        }
    }

    public void OpenMap()
    {
        if (!timeDone)
        {
            Debug.Log("广告未开启");
            return;
        }
        string state = U3dCallSDKReturnString(ADsID.EditTeam)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.EditTeam);
            if (MaskMgr._Instance)
            {
                MaskMgr._Instance.Show();
            }
        }
    }

    public void OpenBujiPanel()
    {
        if (!timeDone)
        {
            Debug.Log("广告未开启");
            return;
        }

        string state = U3dCallSDKReturnString(ADsID.rpg_7)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDKGameProgress("Game_ZDBJ_CP", SingleData<UnityCallSDK>.Instance.mapLevelindex, null, null, null);
            U3dCallSDK(ADsID.rpg_7);
            if (MaskMgr._Instance)
            {
                MaskMgr._Instance.Show();
            }
        }
    }

    public void OpengameXF()
    {
    }

    public void OpenMenuXF()
    {
        if (!timeDone)
        {
            Debug.Log("广告未开启");
            return;
        }
        string state = U3dCallSDKReturnString(ADsID.menuXF)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.menuXF);
            if (MaskMgr._Instance)
            {
                MaskMgr._Instance.Show();
            }
        }
    }

    public void OpenLevel()
    {
        if (!timeDone)
        {
            Debug.Log("广告未开启");
            return;
        }
        string state = U3dCallSDKReturnString(ADsID.RewardPanel)[0];
        if (state == "1" || state == "3")
        {
            int s = PlayerPrefs.GetInt("OpenSelectLevelAD");
            s++;
            U3dCallSDKGameProgress("Game_SelectLevel", s.ToString(), null, null, null);
            PlayerPrefs.SetInt("OpenSelectLevelAD", s);
            U3dCallSDK(ADsID.RewardPanel);
            if (MaskMgr._Instance)
            {
                MaskMgr._Instance.Show();
            }
        }
    }

    public void GameFaily()
    {
        Debug.Log("游戏设置");
        if (!timeDone)
        {
            Debug.Log("广告未开启");
            return;
        }
        string state = U3dCallSDKReturnString(ADsID.Setting)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.Setting);
            if (MaskMgr._Instance)
            {
                MaskMgr._Instance.Show();
            }
        }
    }

    public void OpenZQZBPanel()
    {
        Debug.Log("游戏设置");
        if (!timeDone)
        {
            Debug.Log("广告未开启");
            return;
        }
        string state = U3dCallSDKReturnString(ADsID.Zqzb)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDKGameProgress("Game_ZhanQain_CP", GameConst.GetInstance().currentMapName + "_" + GameConst.GetInstance().currentMapLevel, null, null, null);
            U3dCallSDK(ADsID.Zqzb);
            if (MaskMgr._Instance)
            {
                MaskMgr._Instance.Show();
            }
        }
    }

    public void GameRank()
    {
        Debug.Log("排行榜插屏");
        if (!timeDone)
        {
            Debug.Log("广告未开启");
            return;
        }
        string state = U3dCallSDKReturnString(ADsID.Rank)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.Rank);
            if (MaskMgr._Instance)
            {
                MaskMgr._Instance.Show();
            }
        }
    }

    public void GameSucces()
    {
        if (!timeDone)
        {
            Debug.Log("广告未开启");
            return;
        }
        Debug.Log("游戏胜利");
        string state = U3dCallSDKReturnString(ADsID.Win)[0];
        Debug.Log("游戏胜利" + "," + "ad state" + state);
        if (state == "1" || state == "3")
        {
            {
                Debug.Log("游戏胜利" + "sendMessage");
                U3dCallSDK(ADsID.Win);
                if (MaskMgr._Instance)
                {
                    MaskMgr._Instance.Show();
                }
            }
        }
    }

    public class PosJson
    {
        public float width;
        public float height;
        public float x;
        public float y;
        public float alpha = 1;

    }
    public class ButtonPosJson
    {
        public float btn_width;
        public float btn_height;
        public float btn_x;
        public float btn_y;
        public string btn_name;
        public float btn_alpha = 1;
    }
    /// <summary>
    /// 计算广告图片与按钮的屏幕位置
    /// </summary>
    /// <param name="adsId"></param>
    /// <param name="icon"></param>
    /// <param name="btnIcon"></param>
    /// <param name="bShowInfoButton"></param>
    public void ShowAds(string adsId, Image icon, Image btnIcon, bool bShowInfoButton = true)
    {
        UiPosToScreenPos(icon);

        PosJson posJson = new PosJson();
        float width = Mathf.Abs(cornersUI_ugui[1].x - cornersUI_ugui[0].x);
        float height = Mathf.Abs(cornersUI_ugui[1].y - cornersUI_ugui[0].y);

        float y = (int)(Screen.height - cornersUI_ugui[0].y);
        float x = (int)cornersUI_ugui[0].x;

        width = (int)width;
        height = (int)height;

        posJson.width = width;
        posJson.height = height;

        posJson.x = x;
        posJson.y = y;

        posJson.alpha = 1f;
        string posJsonInfo = JsonUtility.ToJson(posJson);

        string state = U3dCallSDKReturnString(adsId)[0];

        Debug.Log("info>>>>>>>>>>>>>>>>>>>" + posJsonInfo);
        UiPosToScreenPos(btnIcon);

        ButtonPosJson btnPosJson = new ButtonPosJson();
        float btnwidth = Mathf.Abs(cornersUI_ugui[1].x - cornersUI_ugui[0].x);
        float btnheight = Mathf.Abs(cornersUI_ugui[1].y - cornersUI_ugui[0].y);

        float btny = (int)(Screen.height - cornersUI_ugui[0].y);
        float btnx = (int)(cornersUI_ugui[0].x);

        btnwidth = (int)btnwidth;
        btnheight = (int)btnheight;

        btnPosJson.btn_width = btnwidth;
        btnPosJson.btn_height = btnheight;

        btnPosJson.btn_x = btnx;
        btnPosJson.btn_y = btny;
        btnPosJson.btn_alpha = 1f;

        btnPosJson.btn_name = btnIcon.sprite.name;
        string btnPosJsonInfo = JsonUtility.ToJson(btnPosJson);


        Debug.Log("btn_info>>>>>>>>>>>>>>>>>>>" + btnPosJsonInfo);
        if (state == "1")
        {
            U3dCallSDK(adsId, posJsonInfo, btnPosJsonInfo);
        }
    }

    //corners
    Vector3[] corners_ugui = new Vector3[4];
    Vector2[] cornersUI_ugui = new Vector2[2];

    public void UiPosToScreenPos(Image icon)
    {
        Canvas canvas = icon.canvas;
        RectTransform rectt = icon.GetComponent<RectTransform>();

        rectt.GetWorldCorners(corners_ugui);
        foreach (Vector3 corner in corners_ugui)
        {
            Debug.Log("corners. :" + corner);
        }
        if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            cornersUI_ugui[0] = corners_ugui[1];
            cornersUI_ugui[1] = corners_ugui[3];
        }
        else if (canvas.renderMode == RenderMode.ScreenSpaceCamera)
        {
            Camera cameraMain = canvas.worldCamera;//UI Camrea
            Vector2 localPos_1 = RectTransformUtility.WorldToScreenPoint(cameraMain, corners_ugui[1]);
            Vector2 localPos_2 = RectTransformUtility.WorldToScreenPoint(cameraMain, corners_ugui[3]);
            cornersUI_ugui[0] = localPos_1;
            cornersUI_ugui[1] = localPos_2;
        }
    }

    public void InformationBoard()
    {
        if (!timeDone)
        {
            Debug.Log("广告未开启");
            return;
        }
        Debug.Log("开启息屏");
        string _state = U3dCallSDKReturnString(ADsID.InformationBoard)[0];
        Debug.Log("开启息屏" + "   _state =" + _state);
        if (_state == "1" || _state == "3")
        {
            Debug.Log("发送息屏消息");
            U3dCallSDK(ADsID.InformationBoard);
        }
    }

    private string[] m_adsIds = new string[] { };
    public string m_adsId;
    public Image m_adsIcon;
    public int m_adsIndex = 0;
    public int callAdsCount = 0;

    public void PreLoadAd()
    {
        m_adsId = GetAdsID();
        string _state = U3dCallSDKReturnString(m_adsId)[0];
        if (_state == "1")
        {
            U3dCallSDK(m_adsId);
        }
    }
    public void LookInfo()
    {
        OnlyMsgCallSDK(m_adsId);
    }

    public static void OnlyMsgCallSDK(string id, params object[] obj)
    {
        Debug.Log(id + "         Unity发送的id");
        try
        {
            string msg = string.Empty;
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    msg += obj[i].ToString() + ",";
                }
            }

            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }
            string arg1 = "strNull", arg2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                arg1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                arg1 = obj[0].ToString();
                arg2 = obj[1].ToString();
            }
            U3dPlugin.CallStatic("U3dCallAdListener", id, arg1, arg2);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }

    private string GetAdsID()
    {
        string adsId = string.Empty;

        for (int i = 0; i < m_adsIds.Length; i++)
        {
            if (i == m_adsIndex)
            {
                adsId = m_adsIds[i];
            }
        }
        m_adsIndex++;
        if (m_adsIndex == m_adsIds.Length)
        {
            m_adsIndex = 0;
        }
        return adsId;
    }

    ImageMessage imageJosn;

    public void GetImageBytes(string getMessage)
    {
        Debug.Log("收到的消息为：" + getMessage);
        imageJosn = JsonUtility.FromJson<ImageMessage>(getMessage);

        Debug.Log("图片地址imageJosn.image>>>>>>>>" + imageJosn.image);

        if (!string.IsNullOrEmpty(imageJosn.image))
        {
            callAdsCount = 0;
            Debug.Log("接受图片imageJosn.image>>>>>>>>" + imageJosn.image);
            DelayLoadImage(imageJosn.id, imageJosn.image.Trim());
        }
        else
        {
            if (callAdsCount < (m_adsIds.Length - 1))
            {
                PreLoadAd();
                callAdsCount++;
            }
            else
            {
                loadSprite = null;
            }
        }
    }

    public void DelayLoadImage(string id, string url)
    {
        Debug.Log("图片网址url>>>>>>>>>>" + url);
        StartCoroutine(GetImage(id, url));
    }

    private IEnumerator GetImage(string id, string url)
    {
        WWW www = new WWW(url);
        yield return www;
        Debug.Log("图片信息www>>>>>>>>>>" + www);
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D texture2D = www.texture;
            Sprite sp = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), Vector2.zero);
            loadSprite = sp;
        }
        else
        {
            if (callAdsCount < (m_adsIds.Length - 1))
            {
                PreLoadAd();
                callAdsCount++;
            }
            else
            {
                loadSprite = null;
            }
        }
        www.Dispose();
    }

    private Sprite loadSprite;

    public Sprite ShowAds()
    {
        return loadSprite;
    }

    public bool isBoardAds = false;

    public int mapIndex = 0;

    public bool isGuard = false;
    public Dictionary<string, int> list;
    static Dictionary<string, int> sq;
    public string companyName = "样例工作室";
    public void GetCompanyName(string _companyName)
    {
        companyName = _companyName;
    }

    public void SDKCallU3D(string s)
    {
        Debug.Log("ABCDE  收到消息：" + s);

        //情况1.返回|状态|字符串
        //情况2.返回|状态 （没有字符串）
        if (!string.IsNullOrEmpty(s))
        {
            string[] strs = s.Split('|');
            Debug.Log("SDKCallU3D.strs[0]:" + strs[0]);
            if (int.Parse(strs[0]) >= 50 && int.Parse(strs[0]) <= 100)
            {
                isOffOrOn = true;
            }
            switch (strs[0])
            {
                case "106":
                    Time.timeScale = 1;
                    if (MaskMgr._Instance)
                    {
                        MaskMgr._Instance.Hide();
                    }

                    startTime = false;

                    Debug.Log("再次调用50s广告");

                    break;
                //关闭了Loading界面
                case "113":
                    {
                        Debug.Log("loading");
                        Time.timeScale = 1;
                        SingleData<UnityCallSDK>.Instance.startTime = false;
                        LoadingSuccess();
                        break;
                    }
                //关闭 banner
                case "150":
                    {
                        if (closedUpdateTime != 0)
                        {
                            updateInterval = closedUpdateTime;
                            Debug.Log("关闭60秒bannner");
                        }
                        break;
                    }
                case "115":
                    {
                        break;
                    }
                case "151":
                    {
                        SingleData<UnityCallSDK>.Instance.InformationBoard();
                        break;
                    }
                case "103":
                    {
                        break;
                    }
                case "152":
                    {
                        break;
                    }
                case "153":
                    {
                        break;
                    }
                case "801":
                    {
                        U3dCallSDK("500");
                        isInitSucced = true;
                        KaiPing();
                        InitAndroidAction();
                        Debug.Log("TimeTWO = " + PlayerPrefs.GetInt("TimeTWO"));
                        Debug.Log("开启两分钟计时");
                        timeDone = true;
                        break;
                    }
                case "802":
                    {
                        isInitSucced = false;
                        KaiPing();
                        InitAndroidAction();
                        Debug.Log("TimeTWO = " + PlayerPrefs.GetInt("TimeTWO"));
                        Debug.Log("开启两分钟计时");
                        timeDone = true;
                        break;
                    }
                case "90":
                    {
                        _closeUI();
                        break;
                    }
                case "50":
                    {
                        Debug.Log("执行发放奖励函数");
                        ClothAction?.Invoke();
                        break;
                    }
                case "51":
                    {
                        BanSaiJiJS?.Invoke();
                        break;
                    }
                case "52":
                    {
                        QuanSaiJiJS?.Invoke();
                        break;
                    }
                case "53":
                    {
                        SNSBeiAction?.Invoke();
                        break;
                    }
                case "54":
                    {
                        EndlessAction?.Invoke();
                        break;
                    }
                case "55":
                    {
                        USAAction?.Invoke();
                        break;
                    }
                case "56":
                    {
                        TXAction?.Invoke();
                        break;
                    }
                case "57":
                    {
                        M249Action?.Invoke();
                        break;
                    }
                case "58":
                    {
                        AUGAction?.Invoke();
                        break;
                    }
                case "59":
                    {
                        RPG_7Action?.Invoke();
                        break;
                    }
                case "60":
                    {
                        M16Action?.Invoke();
                        break;
                    }
                case "61":
                    {
                        if (buyDiamon_2Action != null)
                        {
                            buyDiamon_2Action();
                        }
                        else
                        {
                            PlayerPrefs.SetInt("BuyFCKL", 1);
                        }
                        break;
                    }
                case "62":
                    {
                        if (buyAK47 != null)
                        {
                            buyAK47();
                        }
                        break;
                    }
                case "63":
                    {
                        if (buyM79 != null)
                        {
                            buyM79();
                        }
                        break;
                    }
                case "64":
                    {
                        bujiAction();
                        break;
                    }
                case "65":
                    {
                        if (unlocked3 != null)
                        {
                            unlocked3();
                        }
                        break;
                    }
                case "66":
                    {
                        if (unlocked4 != null)
                        {
                            unlocked4();
                        }
                        break;
                    }
                case "67":
                    {
                        if (zqzb != null)
                        {
                            zqzb();
                        }
                        break;
                    }
                case "68":
                    {
                        if (recive != null)
                        {
                            recive();
                        }
                        break;
                    }
                case "69":
                    {
                        if (rescue != null)
                        {
                            rescue();
                        }
                        break;
                    }
                case "70":
                    {
                        if (buyHealth != null)
                        {
                            buyHealth();
                        }
                        break;
                    }
                case "118":
                case "119":
                case "105":
                case "108":
                case "120":
                case "121":
                case "114":
                    {
                        if (MaskMgr._Instance)
                        {
                            MaskMgr._Instance.Hide();
                        }
                        break;
                    }
            }
        }
    }

    private void TwoTime()
    {
        timeDone = true;
        Debug.Log("两分钟关闭");
    }
    private void Update()
    {
        if (timer>0)
        {
            timer -= Time.deltaTime;
            Debug.Log(timer + " ====倒计时");
            if (timer<=0)
            {
                timeDone = true;
                Debug.Log("两分钟关闭");
            }
        }
#if UNITY_EDITOR || DEVELOPMENT_BUILD
        if (Input.GetKeyDown(KeyCode.X))
        {
            SDKCallU3D("802" + "|" + "0");
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            SDKCallU3D("54|0");
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            SDKCallU3D("50|0");
        }
        if (Input.GetKeyDown(KeyCode.J))
        {

            SDKCallU3D("70|0");
        }
        if (Input.GetKeyDown(KeyCode.H))
        {

            SDKCallU3D("68|0");
        }
#endif
        if(SingleData<UnityCallSDK>.Instance.index == 0&&timeDone)
        {
            TimeManager();
        }
        if(!SingleData<UnityCallSDK>.Instance.startTime&&timeDone)
        {
            StartFifty();
        }
#if UNITY_EDITOR || DEVELOPMENT_BUILD
        if (Input.GetKeyDown(KeyCode.B)) {
            SDKCallU3D("65" + "|" + "1");
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            SDKCallU3D("67" + "|" + "1");
        }
        if (Input.GetKeyDown(KeyCode.V))
        {
            ArchiveData.GetInstance().UseMoney(-50000);
        }
#endif

        TimerScheduler.Tick();
    }
}

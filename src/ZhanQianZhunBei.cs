/*
 * Runs a pre-battle supply panel. Enabling it pauses the game, closes the banner and shows the
 * Zqzb ad. Start builds candidate lists for five weapons, removes the ones PlayerPrefs marks as
 * owned, picks one to display and wires BujiBtn1 to OpenZQZB. That callback loads the chosen
 * prefab from Resources, instantiates it, fires ON_PICK_UP_WEAPON_ITEM and resumes time. The Close
 * button appears after three unscaled seconds. The four parallel new* lists must stay
 * index-aligned throughout.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ZhanQianZhunBei : MonoBehaviour
{
    public Button Close;
    public Button BujiBtn1;
    public bool IsTrue = false;
    public Image currentWepone1;
    public Image currentWeaponeName1;
    private WeaponItem _currentItem;
    public Sprite[] Weapone = null;
    public Sprite[] names = null;
    private List<WeaponItem> _weaponItemsList = new List<WeaponItem>();
    public List<Image[]> Weapones = new List<Image[]>();
    /// <summary>
    /// ItemNames and prefabNames line up with the names and Weapone sprite arrays, so entry i of
    /// each describes the same weapon.
    /// </summary>
    private string[] ItemNames = new string[] { "M4A1", "M79", "M16", "AUG", "M249" };
    private string[] prefabNames = new string[] { "M4A1", "M79", "M16", "AUG", "M249" };
    private string btnitem1Name;
    private string Prefabitem1Name;
    private int ItemIndex2;
    private int ItemIndex1;
    /// <summary>
    /// These parallel lists share indexes: one index gives a candidate's id, name sprite, weapon
    /// sprite and prefab name. Every add and every remove must touch all four.
    /// </summary>
    private List<string> newItemNames = new List<string>();
    private List<string> newprefabNames = new List<string>();
    private bool isFirstChaXUn = true;
    private List<Sprite> newNames = new List<Sprite>();
    private bool isFound;
    private List<Sprite> newWeapone = new List<Sprite>();
    public Button CloseAdsBtn;
    public Button ChaKanAd;
    public Button ShowAds;
    private Sprite defaultSprite;

    private float tweenValue = 1;
    private int value;
    private List<Sprite> LockedWeapone = new List<Sprite>();
    private List<Sprite> LockedWeaponeName = new List<Sprite>();
    private float timer = 2f;

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        // Close stays hidden until the three-second tween in Start shows it.
        Close.gameObject.SetActive(false);
        ChaKanAd.onClick.AddListener(OnClickADs);
        ShowAds.onClick.AddListener(OnClickADs);
        CloseAdsBtn.onClick.AddListener(OnClickCloseAdBtn);
    }

    void ChaXun(string ID, int _indexed)
    {
        // If ID appears more than once, the loop keeps the last match. If it is absent, nothing is
        // removed.
        var indexed = 0;
        if (_indexed >= 0)
        {
            isFound = false;
            for (int i = 0; i < newItemNames.Count; i++)
            {
                if (newItemNames[i] == ID)
                {
                    isFound = true;
                    indexed = i;
                }
            }
            //查询到了
            if (isFound)
            {
                newItemNames.RemoveAt(indexed);
                newNames.RemoveAt(indexed);
                newWeapone.RemoveAt(indexed);
                newprefabNames.RemoveAt(indexed);
            }
        }
    }

    void ReStart()
    {
        // Appends without clearing. Start calls it once, and names and Weapone must hold at least
        // as many sprites as prefabNames has entries.
        for (int i = 0; i < prefabNames.Length; i++)
        {
            newItemNames.Add(ItemNames[i]);
            newNames.Add(names[i]);
            newWeapone.Add(Weapone[i]);
            newprefabNames.Add(prefabNames[i]);
        }
    }

    void OnClickADs()
    {
        SingleData<UnityCallSDK>.Instance.LookInfo();
    }

    void ShowADs()
    {
        Image curImg = ShowAds.GetComponent<Image>();
        CloseAdsBtn.gameObject.SetActive(false);
        ChaKanAd.gameObject.SetActive(false);
        ShowAds.transform.GetChild(0).gameObject.SetActive(false);
        // The close and view buttons and the ShowAds child are hidden first. The SDK then gets
        // ShowAds's image and ChaKanAd's image along with the Zqzb code.
        SingleData<UnityCallSDK>.Instance.ShowAds(ADsID.Zqzb,curImg, ChaKanAd.image,false);
    }
    void SetNewButtonPos(Sprite sp)
    {
        if (!ChaKanAd.gameObject.activeInHierarchy)
        {
            ChaKanAd.gameObject.SetActive(true);
        }

        // Saves the current sprite before replacing it, so OnClickNoAdBtn and OnClickCloseAdBtn
        // can restore it.
        defaultSprite = ShowAds.GetComponent<Image>().sprite;
        if (sp)
            ShowAds.GetComponent<Image>().sprite = sp;
        ShowAds.transform.GetChild(0).gameObject.SetActive(true);
        ShowAds.gameObject.SetActive(true);
        CloseAdsBtn.gameObject.SetActive(true);
    }

    void OnClickNoAdBtn()
    {
        CloseAdsBtn.gameObject.SetActive(false);
        ChaKanAd.gameObject.SetActive(false);
        if (defaultSprite !=null)
        {
            ShowAds.GetComponent<Image>().sprite = defaultSprite;
        }
        ShowAds.transform.GetChild(0).gameObject.SetActive(false);
        SingleData<UnityCallSDK>.Instance.PreLoadAd();
    }

    void OnClickCloseAdBtn()
    {
        CloseAdsBtn.gameObject.SetActive(false);
        if (defaultSprite !=null)
        {
            ShowAds.GetComponent<Image>().sprite = defaultSprite;
        }
        ShowAds.transform.GetChild(0).gameObject.SetActive(false);
        ChaKanAd.gameObject.SetActive(false);
        SingleData<UnityCallSDK>.Instance.PreLoadAd();
    }

    private void OnEnable()
    {
            // OnEnable runs before Start, so the game is already paused while Start builds the
            // panel; OnDisable sets the time scale back to 1.
            Time.timeScale = 0;
            SingleData<UnityCallSDK>.Instance.CloseBanner();
            ShowADs();

        Debug.Log("发送战前准备原生插屏");
    }

    private void OnDisable()
    {
        Time.timeScale = 1;
       
    }

    // Start is called before the first frame update
    void Start()
    {
        _weaponItemsList = WeaponManager.Instance.weapons;

        ReStart();
        // PlayerPrefs.GetInt returns 0 for a missing key, so a weapon that was never recorded
        // counts as not owned. AUG and M249 are read under their key with _d1 appended.
        bool isOwned1 = PlayerPrefs.GetInt(ItemNames[0]) == 1;
        bool isOwned2 = PlayerPrefs.GetInt(ItemNames[1]) == 1;
        bool isOwned3 = PlayerPrefs.GetInt(ItemNames[2]) == 1;
        bool isOwned4 = PlayerPrefs.GetInt(ItemNames[3] + "_d1") == 1;
        bool isOwned5 = PlayerPrefs.GetInt(ItemNames[4] + "_d1") == 1;
        if (isOwned1)
        {
            ChaXun(ItemNames[0],0);
        }
        if (isOwned2)
        {
            ChaXun(ItemNames[1],1);
        }
        if (isOwned3)
        {
            ChaXun(ItemNames[2],2);
        }
        if (isOwned4)
        {
            ChaXun(ItemNames[3],3);
        }
        if (isOwned5)
        {
            ChaXun(ItemNames[4],4);
        }

        for (int i = 0; i < newItemNames.Count; i++)
        {
            Debug.Log($"查询newItemNames[{i}] = {newItemNames[i]}");
        }

        Close.onClick.AddListener(() =>
        {
            // Closing resets both Time.timeScale and vp_TimeUtility.Paused before hiding the
            // panel.
            Time.timeScale = 1;
            vp_TimeUtility.Paused = false;
            gameObject.SetActive(false);
            UnityCallSDK.U3dCallSDK("906");
        });
        var index = 0;
        // At least one weapon must remain unowned, because the lists are indexed below even when
        // empty. With one candidate it is used directly; with more, one is drawn at random.
        if (newItemNames.Count == 1)
        {
            index = 0;

        }
        else if (newItemNames.Count > 1)
        {
            index = GetRandomNum();
        }
        // The code from GetUnLockedWeapone is sent with the pick-up event.
        ItemIndex1 = GetUnLockedWeapone(index);
        btnitem1Name = newItemNames[index];
        Prefabitem1Name = newprefabNames[index];
        currentWepone1.sprite = newWeapone[index];
        currentWeaponeName1.sprite = newNames[index];

        Debug.Log($"弹出战前准备面板   time.Scaletime = {Time.timeScale}");
        // Usually already 0 from OnEnable; this covers a time scale set back to 1 in between.
        if(Time.timeScale == 1) Time.timeScale = 0;


        ItemIndex2 = GetUnLockedWeapone(index);
        Debug.Log($"ItemIndex1 = {ItemIndex1}");
        BujiBtn1.onClick.AddListener(OnButtonClick1);
        // Tweens tweenValue from 1 to 1, so it only waits 3 seconds. SetUpdate(true) runs it on
        // unscaled time, which it needs while timeScale is 0. Close appears afterwards.
        DOTween.To(() => tweenValue, a => tweenValue = a, 1, 3f).SetUpdate(true).OnStepComplete(() =>
        {
            Close.gameObject.SetActive(true);
        });
    }


    public int GetRandomNum()
    {

        // The int overload excludes the upper bound, so the result runs from 0 to Count-1.
        return UnityEngine.Random.Range(0, newNames.Count);
    }

    public int GetUnLockedWeapone(int index)
    {
        int num = 0;
        // Finds the chosen sprite's position in the full names array by reference. The last match
        // wins, and a sprite that is not found leaves 0.
        for (int i = 0; i < names.Length; i++)
        {
            if (newNames[index] == names[i])
            {
                num = i;
            }
        }
        // Maps that position to a fixed code; for example, names[2] gives 12. A position above 4
        // leaves value as it was after the previous call.
        switch (num)
        {
            case 0:
                value = 10;
                break;
            case 1:
                value = 11;
                break;
            case 2:
                value = 12;
                break;
            case 3:
                value = 14;
                break;
            case 4:
                value = 15;
                break;
        }
        return value;
    }

    private void OnButtonClick1()
    {
        // Nothing changes until the SDK runs the callback; then the panel hides and the game
        // resumes.
        SingleData<UnityCallSDK>.Instance.OpenZQZB(() =>
        {
            gameObject.SetActive(false);
            vp_TimeUtility.Paused = false;
            Debug.Log("补给成功");
            Debug.Log($"Prefabitem1Name = {Prefabitem1Name}");
            //加载预制体
            var current = Resources.Load<GameObject>(Prefabitem1Name);
            GameObject weapone = Instantiate(current);
            EventDispatcher.GetInstance().GetEventManagerInstance.TriggerEvent("ON_PICK_UP_WEAPON_ITEM", weapone, btnitem1Name, ItemIndex1);
            Time.timeScale = 1;
            UnityCallSDK.U3dCallSDK("906");
        });
    }


}

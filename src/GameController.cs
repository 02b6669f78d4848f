/*
 * Runs one timed combat mission from setup to the finish panel. Awake and OnEnable hook up the
 * pause buttons, global events and audio. Start reads the current level from GameConst, derives
 * the enemy total and health from it, and schedules the first batch. SpawnEnemy adds enemies in
 * small batches, and OnEnemyDeath calls it again to refill the field until the level's total has
 * spawned. While the status is INGAME, Update checks each frame for a win or the player's death
 * and counts the clock down. A win, a timeout or a declined revive starts OnFinishStep, which
 * saves map progress, sets the reward and fills the finish panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AppAdvisory.VSRATE;
using SayGames.Utils;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour, EventListener
{
    /// <summary>
    /// Kill count recorded at the moment OnEnemyDeath reveals the support button.
    /// </summary>
    private int killEnemyNum = 0;
    /// <summary>
    /// Counts how often Buji has opened; it is appended to the progress key, so each opening is
    /// reported separately.
    /// </summary>
    private int levelOpenIndex;
    /// <summary>
    /// Keeps CheckGameStatu from opening the revive panel more than once per death; Recive and
    /// NextFinish clear it.
    /// </summary>
    private bool isRecivePanelShown = false;
    public Button showRescueBtn;
    public Button zhandouzhiyuan;
    [Header("Game reward tips")]
    public static GameController instance;
    public vp_PlayerEventHandler m_Player;
    private GameObject[] enemiesObjects;

    /// <summary>
    /// Enemy total per level, read as EnemyCount[level - 1] in Start, so only levels 1 to 40 have
    /// an entry; level 5, for example, gets 8.
    /// </summary>
    private int[] EnemyCount = new[]
    {
        2, 6, 7, 8, 8, 9, 9, 10, 10, 10, 10, 10, 11, 11, 11, 11, 11, 11, 11, 11, 11, 12, 12, 12, 12, 12, 12, 12, 12,
        13, 13, 13, 13, 13, 13, 14, 14, 14, 14, 14
    };

    /// <summary>
    /// Mission length in seconds; Start copies it into timeLeft, and the finish panel receives the
    /// elapsed time as totalGameTime - timeLeft.
    /// </summary>
    public int totalGameTime = 90;
    public List<Transform> enemiesSpwanPosition;

    public int enemiesCount;

    public RectTransform rt_Pause;
    public RectTransform rt_Finish;
    public RectTransform rt_Controllers;
    public RectTransform buji;
    public RectTransform zhanqianzhunbei;
    public RectTransform recivePanel;

    public AudioClip ac_Start;
    public AudioClip ac_Success;
    public AudioClip ac_Failed;

    public AudioSource audioSource;

    protected int timeLeft;
    protected GameStatu curStatu = GameStatu.NONE;
    protected int level;
    protected int enemyDeathCounter;
    protected int enemyGenerated;

    /// <summary>
    /// For each spawn point, how many enemies have been placed there; SpawnEnemy prefers points
    /// with the lowest counts.
    /// </summary>
    protected Dictionary<Transform, int> unusedT;

    public enum GameStatu
    {
        NONE,
        PENDING,
        INGAME,
        FAILD,
        SUCCESS,
        PAUSED,
        INIT,
    }

    /// <summary>
    /// Set only in OnFinishStep, doubled by OnVedioComplete, and passed negated to UseMoney in
    /// OnDisable.
    /// </summary>
    protected int reward;
    public int rewardPerEnemy = 300;

    protected float enemyHealth = 10;
    /// <summary>
    /// Enemies created so far; no more are spawned once this reaches enemiesCount.
    /// </summary>
    private int alreadySpawnEnemyCount = 0;
    private int livePeople = 0;
    /// <summary>
    /// Most enemies alive at once; Start lowers it to 2 below level 10.
    /// </summary>
    private int eachPerEnemy = 3;
    /// <summary>
    /// Result of the last finished mission: true after a win, false after a timeout or a declined
    /// revive.
    /// </summary>
    public static bool isFinish = false;

    public void Awake()
    {
        instance = this;
        enemiesObjects = ResourceManager.GetInstance().GetEnemyObjects();
        ChangeSkyBox();
        // Pause and Resume both dispatch the same PAUSE event, so OnGamePause treats it as a
        // toggle.
        EventTriggerListener.OnClickAddListener(GameUtility.FindDeepChild<Button>(rt_Controllers.gameObject, "ButtonPause"), () => LeanTween.dispatchEvent((int) LTEvents.PAUSE));
        EventTriggerListener.OnClickAddListener(GameUtility.FindDeepChild<Button>(rt_Pause.gameObject, "ButtonResume"), () => LeanTween.dispatchEvent((int) LTEvents.PAUSE));
    }

    public void OnEnable()
    {
        vp_GlobalEvent<Transform>.Register("EnemyDeath", OnEnemyDeath);
        vp_GlobalEventReturn<string>.Register("GetEnemyInfo", GetEnemyInfo);
        vp_GlobalEventReturn<int>.Register("GetCurrentLevel", GetCurrentLevel);
        vp_GlobalEventReturn<int>.Register("GetTimeLeft", GetTimeLeft);
        LeanTween.addListener((int) LTEvents.PAUSE, OnGamePause);
        LeanTween.addListener((int) LTEvents.DOUBLE_CLICK, OnDoubleClick);

        // Applies the current volume now; RegisterEvent keeps it in step afterwards.
        AudioSourcesVolume();
        RegisterEvent();
        TriggerNeedEvents();
        // Both support buttons start hidden; OnEnemyDeath and ShowRescuePanelBtn reveal them.
        zhandouzhiyuan.gameObject.SetActive(false);
        showRescueBtn.gameObject.SetActive(false);
        if (PlayerPrefs.GetInt("M4A1") == 0 || PlayerPrefs.GetInt("M79") == 0 || PlayerPrefs.GetInt("M16") == 0 ||
            PlayerPrefs.GetInt("AUG_d1") == 0 || PlayerPrefs.GetInt("M249_d1") == 0 || PlayerPrefs.GetInt("RPG") == 0)
            zhandouzhiyuan.onClick.AddListener(Buji);

        UnityCallSDK.U3dCallSDK("906");
        SingleData<UnityCallSDK>.Instance.index = 0;
        SingleData<UnityCallSDK>.Instance.OpenBanner();
    }

    public void OnDisable()
    {
        vp_GlobalEvent<Transform>.Unregister("EnemyDeath", OnEnemyDeath);
        vp_GlobalEventReturn<string>.Unregister("GetEnemyInfo", GetEnemyInfo);
        vp_GlobalEventReturn<int>.Unregister("GetCurrentLevel", GetCurrentLevel);
        vp_GlobalEventReturn<int>.Unregister("GetTimeLeft", GetTimeLeft);
        LeanTween.removeListener((int) LTEvents.PAUSE, OnGamePause);
        LeanTween.removeListener((int) LTEvents.DOUBLE_CLICK, OnDoubleClick);
        vp_TimeUtility.Paused = false;


        // The reward reaches the archive only here, so a doubling by OnVedioComplete before the
        // component is disabled changes the amount passed.
        ArchiveData.GetInstance().UseMoney(-reward);
        UnRegisterEvent();
        zhandouzhiyuan.onClick.RemoveListener(Buji);
    }

    public void RegisterEvent()
    {
        EventDispatcher.GetInstance().GetEventManagerInstance.AddEventListener("ON_VOLUME_CHANGED",
            AudioSourcesVolume);
    }

    public void TriggerNeedEvents()
    {
        EventDispatcher.GetInstance().GetEventManagerInstance.TriggerEvent("ON_SENSITIVITY_VALUE_CHANGED_EVENT",
            ArchiveData.GetInstance().GetSensivityValue());
    }

    void AudioSourcesVolume()
    {
        float volume = AudioManager.instance.GetSourcesVolume();
        audioSource.volume = volume;
    }

    public void UnRegisterEvent()
    {
        EventDispatcher.GetInstance().GetEventManagerInstance.RemoveEventListener("ON_VOLUME_CHANGED",
            AudioSourcesVolume);
    }

    void Start()
    {
        if (m_Player == null)
        {
            m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<vp_PlayerEventHandler>();
        }

        if (!audioSource)
        {
            audioSource = GetComponent<AudioSource>();
        }

        if (enemiesObjects.Length == 0)
        {
            Debug.LogError("Dont have Emeny object to spwan!");
        }

        if (enemiesSpwanPosition.Count == 0)
        {
            GameObject[] spwanPoints = GameObject.FindGameObjectsWithTag("spwan");

            for (int i = 0; i < spwanPoints.Length; ++i)
            {
                enemiesSpwanPosition.Add(spwanPoints[i].transform);
            }
        }

        // Every point starts at 0; a point listed twice would make Dictionary.Add throw.
        unusedT = new Dictionary<Transform, int>();
        foreach (Transform t in enemiesSpwanPosition)
        {
            unusedT.Add(t, 0);
        }

        SetGameStatu(GameStatu.INIT);

        enemyDeathCounter = enemyGenerated = 0;
        level = GameConst.GetInstance().currentMapLevel;
        // ZQZB sets timeScale to 0, and the 2-second spawn delay below runs on scaled time, so
        // from level 2 on, spawning waits until time resumes.
        if (PlayerPrefs.GetInt("M4A1") == 0 || PlayerPrefs.GetInt("M79") == 0 || PlayerPrefs.GetInt("M16") == 0 ||
            PlayerPrefs.GetInt("AUG_d1") == 0 || PlayerPrefs.GetInt("M249_d1") == 0)
        {
            if (level >= 2)
            {
                ZQZB();
            }
        }

        string mapName = GameConst.GetInstance().currentMapName;
        LoadingOnces.Instance.currentLevel = level;
        Debug.Log(LoadingOnces.Instance.currentLevel);
        int startCount = GameConst.GetInstance().enemyStartCount;
        int maxCount = GameConst.GetInstance().enemyMaxCount;

        if (level >= 2)
        {
            startCount = 4;
        }

        // Throws for a level outside 1 to 40.
        enemiesCount = EnemyCount[level - 1];
        // Health gains 8 per full ten levels and 2 per remaining level, plus 10 below level 20:
        // level 1 gives 12, level 19 gives 36, level 20 drops to 16 and level 25 gives 26.
        if (level >= 20)
        {
            enemyHealth = 8 * (level / 10) + (level % 10) * 2;
        }
        else
        {
            enemyHealth = 8 * (level / 10) + (level % 10) * 2 + 10;
        }

        timeLeft = totalGameTime;

        // Update runs the checks and the clock only once the status is INGAME.
        SetGameStatu(GameStatu.INGAME);

        if (audioSource && ac_Start)
        {
            audioSource.PlayOneShot(ac_Start);
        }

        // Below level 10, only two enemies are alive at a time, and the total is held at 12 at
        // most.
        if (level < 10)
        {
            eachPerEnemy = 2;
            enemiesCount = enemiesCount <= 12 ? enemiesCount : 12;
        }

        // Until this first batch appears, enemyGenerated is 0, so CheckGameStatu cannot report a
        // win.
        StartCoroutine(DelayTimeCallBack(2.0f, SpawnEnemy));
    }

    void Update()
    {
        // The check runs before the clock, so a win in the same frame as the time running out
        // counts as a win; PAUSED and the finished states freeze both.
        if (curStatu == GameStatu.INGAME)
        {
            CheckGameStatu();
            GameTimeCounter();
        }
    }

    private void ChangeSkyBox()
    {
        List<Material> materials = ResourceManager.GetInstance().SkyBoxList;
        if (materials.Count > 0)
        {
            // The integer Random.Range excludes its upper bound, so every index in the list can be
            // picked.
            RenderSettings.skybox = materials[UnityEngine.Random.Range(0, materials.Count)];
        }
    }

    protected void OnDoubleClick(LTEvent evt)
    {
    }

    //双倍奖励
    protected void OnVedioComplete(bool complete)
    {
        // Only has effect after OnFinishStep has set reward, which it overwrites; a second
        // completed video would double it again.
        if (complete)
        {
            ArchiveData.GetInstance().SetPlayerTryWeaponName("Coin");
            reward *= 2;
            if (rt_Finish)
            {
                rt_Finish.GetComponent<UIFinish>().isDoubleReward = true;
                rt_Finish.GetComponent<UIFinish>().SetReward(reward);
            }
        }
    }

    //记录击杀仇敌
    string GetEnemyInfo()
    {
        // Example: 10 enemies with 3 killed reads 7/10.
        return (enemiesCount - enemyDeathCounter) + "/" + enemiesCount;
    }

    public int GetLivePeople()
    {
        return enemiesCount - enemyDeathCounter;
    }

    //敌人死亡或 被销毁
    void OnEnemyDeath(Transform t)
    {
        ++enemyDeathCounter;
        // A death frees a slot, and the refill below fills it while part of the level's total is
        // still unspawned.
        --LivePeople;

        Debug.Log("this.enemiesCount/2 = " + this.enemiesCount / 2);
        if (LivePeople < eachPerEnemy && alreadySpawnEnemyCount < enemiesCount)
        {
            SpawnEnemy();
        }

        vp_GlobalEvent<int>.Send("UpdateEnemyRemain", enemiesCount - enemyDeathCounter);
        Debug.Log("GameConst.GetInstance().currentMapName = " + GameConst.GetInstance().currentMapName);
        // While a weapon key is still 0 and enemies remain, the support button appears on the
        // exact death that reaches a truncated third of the total: with 10 enemies, on the 3rd
        // kill. For positive counts both branches give the same threshold; with 2 enemies it is 0,
        // which no death can match.
        if (PlayerPrefs.GetInt("M4A1") == 0 || PlayerPrefs.GetInt("M79") == 0 || PlayerPrefs.GetInt("M16") == 0 ||
            PlayerPrefs.GetInt("AUG_d1") == 0 || PlayerPrefs.GetInt("M249_d1") == 0 || PlayerPrefs.GetInt("RPG") == 0)
        {
            if (enemiesCount - enemyDeathCounter > 0)
            {
                if (GameConst.GetInstance().currentMapName != "ChooseMapBtn1")
                {
                    if (enemiesCount*1/3 == enemyDeathCounter)
                    {
                        killEnemyNum = enemyDeathCounter;
                        zhandouzhiyuan.gameObject.SetActive(true);
                    }
                }
                else
                {
                    Debug.Log("(int)(enemiesCount * 0.25f) = " + (int)(enemiesCount * 0.3f));
                    if ((int)(enemiesCount *1/3f) == enemyDeathCounter)
                    {
                        killEnemyNum = enemyDeathCounter;
                        zhandouzhiyuan.gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    //弹出战前准备面板
    void ZQZB()
    {
        // Freezing scaled time also halts Time.deltaTime for the clock and every WaitForSeconds.
        vp_Utility.Activate(zhanqianzhunbei.gameObject, true);
        UnityCallSDK.U3dCallSDKGameProgress("Game_ZhanQain",GameConst.GetInstance().currentMapName + "_" + level);
         Time.timeScale = 0;
    }
    //弹出战斗指引面板
    void Buji()
    {
        vp_Utility.Activate(buji.gameObject, true);
        // levelOpenIndex is incremented inside the expression, so the first opening carries suffix
        // _1, and the stored key and the report below share the same index.
        SingleData<UnityCallSDK>.Instance.mapLevelindex =
            GameConst.GetInstance().currentMapName + "_" + level + "_" + (levelOpenIndex += 1);
        UnityCallSDK.U3dCallSDKGameProgress("Game_ZDBJ", GameConst.GetInstance().currentMapName + "_" + level + "_" + levelOpenIndex);
        Time.timeScale = 0;
    }



    //游戏暂停
    void OnGamePause(LTEvent obj)
    {
        // Each event flips pause. During the game the status follows, so Update stops the timer and
        // the checks; a finished mission keeps its status.
        vp_TimeUtility.Paused = !vp_TimeUtility.Paused;
        vp_Utility.Activate(rt_Pause.gameObject, vp_TimeUtility.Paused);
        if (vp_TimeUtility.Paused && curStatu == GameStatu.INGAME)
        {
            SetGameStatu(GameStatu.PAUSED);
        }
        else if (!vp_TimeUtility.Paused && curStatu == GameStatu.PAUSED)
        {
            SetGameStatu(GameStatu.INGAME);
        }
    }

    //called on Player
    public int GetCurrentLevel()
    {
        return level;
    }

    public int GetTimeLeft()
    {
        return timeLeft >= 0 ? timeLeft : 0;
    }

    int GetRemainEnemy()
    {
        return enemiesCount - enemyDeathCounter;
    }

    int GetTotalEnemy()
    {
        return enemiesCount;
    }

    public int LivePeople
    {
        get { return livePeople; }
        set { livePeople = value; }
    }

    void SpawnEnemy()
    {
        int layer = 1;
        // canSpwanThisTime is what is left of the level's total, and couldBe is the free slots
        // under eachPerEnemy. When at least a full batch remains, the free slots are filled;
        // otherwise the smaller of the two is used. With eachPerEnemy 3: 9 left and 1 alive gives
        // 2, and 1 left with 0 alive gives 1.
        int canSpwanThisTime = enemiesCount - alreadySpawnEnemyCount;
        int couldBe = eachPerEnemy - LivePeople;

        int spwanCount = canSpwanThisTime / eachPerEnemy < 1
            ? (canSpwanThisTime <= 0 ? 0 : (couldBe < canSpwanThisTime ? couldBe : canSpwanThisTime))
            : couldBe;

        // Negative when more enemies are alive than eachPerEnemy; the clamp keeps the loop from
        // running.
        spwanCount = spwanCount <= 0 ? 0 : spwanCount;

        for (int i = 0; i < spwanCount; ++i)
        {
            // Walks the points in a circle from a random start and takes the first whose count is
            // below layer; each full lap raises layer by one. With counts {1,1,0}, the third point
            // is taken; when all are 1, the second lap takes the start point. Layer carries over
            // between enemies in one call.
            int idxPos = UnityEngine.Random.Range(0, enemiesSpwanPosition.Count);

            Transform getPoint = null;
            int tryTimes = 0;
            while (tryTimes < 1000)
            {
                if (unusedT[enemiesSpwanPosition[idxPos]] < layer)
                {
                    getPoint = enemiesSpwanPosition[idxPos];
                    break;
                }

                tryTimes++;
                idxPos++;
                if (idxPos >= enemiesSpwanPosition.Count)
                {
                    idxPos -= enemiesSpwanPosition.Count;
                }

                if (tryTimes % enemiesSpwanPosition.Count == 0)
                {
                    ++layer;
                }
            }

            int idx = UnityEngine.Random.Range(0, enemiesObjects.Length);
            GameObject enemy = GameObject.Instantiate(enemiesObjects[idx]);
            enemy.transform.position = getPoint.position;

            NavMeshAgent navAgent = enemy.GetComponent<NavMeshAgent>();
            navAgent.enabled = true;
            enemy.GetComponent<Health>().SetHP(enemyHealth);
            // Half of the enemies get the wander idle behaviour; the rest keep their prefab's
            // default.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                enemy.SendMessage("SetIdleBehavioueType", ParagonAI.BaseScript.IdleBehaviour.Wander);
            }

            enemyGenerated++;
            // Raises this point's count, so later enemies try other points first.
            unusedT[getPoint]++;
        }

        // Both counters are raised once, after the loop, by the planned count.
        LivePeople += spwanCount;
        alreadySpawnEnemyCount += spwanCount;
    }

    float gameTimeTicket = 0;

    /// <summary>
    /// Counts whole seconds from scaled frame time and keeps the remainder: frames of 0.6 then 0.5
    /// give one tick with 0.1 left. At most one second is taken per frame, so the surplus from a
    /// long frame is spent over the following frames.
    /// </summary>
    void GameTimeCounter()
    {
        if (timeLeft > 0)
        {
            gameTimeTicket += Time.deltaTime;
            if (gameTimeTicket >= 1)
            {
                timeLeft--;
                gameTimeTicket--;
            }
        }
        else
        {
            print("Time OUT!");
            // The status change stops Update from calling this again, so OnFinish starts once.
            SetGameStatu(GameStatu.FAILD);
            OnFinish(false);
            isFinish = false;
        }
    }

    void CheckGameStatu()
    {
        // A win needs every enemy of the level spawned and as many deaths as spawns.
        if ((enemyDeathCounter >= enemyGenerated) && (enemyGenerated >= enemiesCount))
        {
            print("Success!");
            SetGameStatu(GameStatu.SUCCESS);
            OnFinish(true);
            isFinish = true;

            UnityCallSDK.U3dCallSDKGameProgress("Game_GameWin", GameConst.GetInstance().currentMapName + ArchiveData.GetInstance().GetMapLevel(GameConst.GetInstance().currentMapName), string.Empty, string.Empty, string.Empty);
        }
        else if (m_Player.Dead.Active && !isRecivePanelShown)
        {
            isRecivePanelShown = true;
            vp_Utility.Activate(recivePanel.gameObject, true);
        }
    }

    public void NextFinish()
    {
        // Declining the revive clears weapons and fails the mission; setting FAILD stops Update
        // from running further checks.
        vp_Utility.Activate(recivePanel.gameObject, false);
        GameObject.FindGameObjectWithTag("Player").GetComponent<vp_PlayerDamageHandler>().CleaerWeapone();
        OnFinish(false);
        isFinish = false;
        isRecivePanelShown = false;
        SetGameStatu(GameStatu.FAILD);
    }

    public void Recive()
    {
        // When the SDK runs this callback, the player is revived and given a new RPG instance
        // through the pickup event. The guard is then reset so a later death can open the panel
        // again.
        SingleData<UnityCallSDK>.Instance.Recive(() =>
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<vp_PlayerDamageHandler>().OpenRecive();
            GameObject rpg = Resources.Load<GameObject>("RPG");
            GameObject m_temp = Instantiate(rpg);
            EventDispatcher.GetInstance().GetEventManagerInstance.TriggerEvent("ON_PICK_UP_WEAPON_ITEM", m_temp,
                "RPG-7", 13);
            vp_Utility.Activate(recivePanel.gameObject, false);
            isRecivePanelShown = false;
        });
    }

    private void GameEndAdsDeal()
    {
        // playTimes counts finished missions for RateUsDeal.
        LoadingOnces.Instance.playTimes++;
    }



    private void RateUsDeal()
    {
        // GameEndAdsDeal runs first, so the count includes this mission. The prompt appears on
        // every 4th finish, provided the player has given neither five stars nor a bad rating.
        if (LoadingOnces.Instance.playTimes % 4 == 0 && ArchiveData.GetInstance().GetIsRateUsFiveStars() == 0 &&
            !LoadingOnces.Instance.isRatedUsBad)
        {
            StartCoroutine(ShowRateDelay(2.0f));
        }
    }

    IEnumerator ShowRateDelay(float time)
    {
        yield return new WaitForSeconds(time);
        RateUsManager.ShowRateUs(true);
    }

    void OnFinish(bool success)
    {
        StartCoroutine(OnFinishStep(success));
    }

    public void ShowRescuePanelBtn()
    {
        // The rescue button shows on every map except ChooseMapBtn1, where it waits until level 2.
        if (GameConst.GetInstance().currentMapName != "ChooseMapBtn1")
        {
            showRescueBtn.gameObject.SetActive(true);
        }
        else
        {
            if (level >= 2)
            {
                showRescueBtn.gameObject.SetActive(true);

            }

        }
    }
    IEnumerator OnFinishStep(bool success)
    {
        // Runs on scaled time, so a timeScale of 0 holds the finish sequence here.
        yield return new WaitForSeconds(2);
        vp_GlobalEvent.Send("GameOver");
        vp_Utility.Activate(rt_Finish.gameObject, true);
        vp_Utility.Activate(rt_Pause.gameObject, false);
        vp_Utility.Activate(rt_Controllers.gameObject, false);
        rt_Finish.GetComponent<UIFinish>().GetFinish(success);

        string mapName = GameConst.GetInstance().currentMapName;

        if (success)
        {
            // Only GameConst's current level moves on; the level field keeps the level just
            // played.
            int mapLevel = GameConst.GetInstance().currentMapLevel + 1;

            // Progress is capped at eachMapLevelCount and saved under the played map. It is saved
            // only when it beats the stored value.
            GameConst.GetInstance().currentMapLevel =
                (mapLevel <= GameConfig.eachMapLevelCount ? mapLevel : GameConfig.eachMapLevelCount);

            if (GameConst.GetInstance().currentMapLevel > ArchiveData.GetInstance().GetMapLevel(mapName))
            {
                ArchiveData.GetInstance().SetMapLevel(mapName, GameConst.GetInstance().currentMapLevel);
            }

            if (ac_Success && audioSource)
            {
                audioSource.PlayOneShot(ac_Success);
            }
        }
        else
        {
            if (ac_Failed && audioSource)
            {
                audioSource.PlayOneShot(ac_Failed);
            }
        }

        //donot call player.addmonet here
        reward = enemyDeathCounter * rewardPerEnemy;
        // reward was just set to kills × rewardPerEnemy, for a win or a loss alike: 7 kills at 300
        // each give 2100.
        rt_Finish.GetComponent<UIFinish>().SetReward(reward);
        GameEndAdsDeal();
        RateUsDeal();


        yield return new WaitForSeconds(2);
        Debug.Log("time = " + Time.unscaledTime);
        if (success) {
            // Tallies wins and losses on the SDK singleton after a further 2 seconds.
            SingleData<UnityCallSDK>.Instance.successNum++;
        } else {
            SingleData<UnityCallSDK>.Instance.failedNum++;
        }
        // Elapsed seconds: with a total of 90 and 25 left, the panel gets 65.
        rt_Finish.GetComponent<UIFinish>().SetGameEndValue(success, totalGameTime - timeLeft);
        yield return new WaitForSeconds(1.0f);
        Debug.Log("time = " + Time.unscaledTime);

        Debug.Log("this.level = " + level);
        Debug.Log("GameConst.GetInstance().currentMapLevel = " + GameConst.GetInstance().currentMapLevel);
    }

    void SetGameStatu(GameStatu s)
    {
        // Setting the status it already has changes nothing.
        if (curStatu != s)
        {
            curStatu = s;
        }
    }

    /// <summary>
    /// Waits on scaled time, so it takes longer while timeScale is 0.
    /// </summary>
    IEnumerator DelayTimeCallBack(float time, Action callBack)
    {
        yield return new WaitForSeconds(time);
        callBack();
    }
}

// The engine's part of the game: the scenes and the Resources assets that Unity's scene and prefab
// files would hold. Serialized fields are filled by reflection, one child object per field, named
// after it; the rest is wired here as a scene file would wire it.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using com.obritra.sdk;
using ParagonAI;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.Characters.ThirdPerson;

public static class Scenes
{
    /// <summary>
    /// The order matters. WeaponSprites builds one sprite per name in this order, so the "names"
    /// and "Weapone" arrays of both weapon panels line up index by index with this list.
    /// </summary>
    private static readonly string[] Weapons = { "M4A1", "M79", "M16", "AUG", "M249", "RPG" };

    public static void Register()
    {
        EngineHost.RegisterScene("Launch", BuildLaunch);
        EngineHost.RegisterScene("Lobby", BuildLobby);
        // All seven battle scenes, Map1 to Map7, are built by the same BuildBattle.
        for (int i = 1; i <= 7; i++)
        {
            EngineHost.RegisterScene("Map" + i, BuildBattle);
        }
        // Only the map choice window is built by hand. The other lobby windows go through
        // RegisterWindow under "UI/" plus the UIType name.
        EngineHost.RegisterPrefab("UI/MapChoosePlane", BuildLobbyWindow);
        RegisterWindow<LoadingGame>(UIType.Loading);
        RegisterWindow<ShopPlane>(UIType.ShopPlane);
        RegisterWindow<LeaderBoard>(UIType.LeaderBoard);
        RegisterWindow<SelfProfile>(UIType.SelfProfile);
        EngineHost.RegisterPrefab("UI/UIWindowPanel", () =>
        {
            GameObject panel = Node("UIWindowPanel", null);
            panel.AddComponent<Image>().sprite = Blank("PanelBg");
            panel.AddComponent<UIWindowPanel>();
            return panel;
        });
        EngineHost.RegisterPrefab("Enemies/Soldier", () => BuildEnemy("Soldier"));
        EngineHost.RegisterPrefab("Enemies/Ninja", () =>
        {
            GameObject enemy = BuildEnemy("Ninja");
            Animation animation = enemy.AddComponent<Animation>();
            // The three empty clips are added before the ninja component, so they are already on
            // the Animation when it is added.
            foreach (string clip in new[] { "Idle", "Run", "Attack" })
            {
                animation.AddClip(new AnimationClip(), clip);
            }
            enemy.AddComponent<ninja>();
            return enemy;
        });
        foreach (string weapon in Weapons)
        {
            // Each foreach iteration has its own weapon variable in C#, so every lambda builds an
            // object with its own name rather than the last one.
            EngineHost.RegisterPrefab(weapon, () => new GameObject(weapon));
        }
        EngineHost.RegisterAsset("SkyBox/Day", () => new Material("Day"));
        EngineHost.RegisterAsset("SkyBox/Night", () => new Material("Night"));
        EngineHost.RegisterAsset("Head/0", () => Blank("Head0"));
        EngineHost.RegisterAsset("Country/CN", () => Blank("CN"));
        EngineHost.RegisterAsset("Country/US", () => Blank("US"));
        // The key comes out as "Music/Music_MainInterface", the same path that
        // AudioManager.PlayBackGroundMusic builds from the enum.
        EngineHost.RegisterAsset("Music/" + MusicType.Music_MainInterface, () => AudioClip.Create("MainTheme", 1, 1, 44100, false));
    }

    // The first scene: the managers kept across scenes and the start.
    private static void BuildLaunch()
    {
        new GameObject("UnityCallSDK").AddComponent<UnityCallSDK>();
        GameObject dialogCanvas = Node("DialogCanvas", null);
        dialogCanvas.AddComponent<Canvas>();
        DialogMgr dialogMgr = dialogCanvas.AddComponent<DialogMgr>();
        dialogMgr.dialog = Node("dialog", dialogCanvas.transform);
        dialogMgr.info = Node("info", dialogMgr.dialog.transform).AddComponent<Text>();
        // The dialog and its info Text are wired first, and only then is the dialog hidden.
        dialogMgr.dialog.SetActive(false);
        // Add fills MaskMgr's empty serialized fields, which makes the mask object that is then
        // hidden right away.
        Add<MaskMgr>(Node("MaskMgr", null)).mask.SetActive(false);
        // The AudioSource is created alongside AudioManager, so PlayBackGroundMusic finds it
        // instead of adding a second one.
        new GameObject("AudioManager", typeof(AudioSource), typeof(AudioManager));
        new GameObject("LoadingOnces").AddComponent<LoadingOnces>();
        new GameObject("GameLauncher").AddComponent<GameLauncher>();
    }

    private static void BuildLobby()
    {
        GameObject canvas = Node("Canvas", null);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<UIMainController>();
    }

    private static void RegisterWindow<T>(UIType type) where T : UIBaseWindow
    {
        // Each window becomes a root with a Canvas. Its T component gets child objects for every
        // empty serialized field through Add.
        EngineHost.RegisterPrefab("UI/" + type, () =>
        {
            GameObject window = Node(type.ToString(), null);
            window.AddComponent<Canvas>();
            Add<T>(window);
            return window;
        });
    }

    private static GameObject BuildLobbyWindow()
    {
        GameObject window = Node("MapChoosePlane", null);
        window.AddComponent<Canvas>();
        Node("Image_LevelBG", window.transform).AddComponent<Image>().sprite = Blank("LevelBG");
        MakeButton("ButtonRate", window.transform);
        GameObject mapLevel = Node("MapLevelChoose", window.transform);
        Add<MapLevelPlane>(mapLevel);
        MapChoosePlane lobby = Add<MapChoosePlane>(window);
        // Left and right call OnDragClick with -1 and +1. The lambdas use the lobby variable, so
        // they reach this window's MapChoosePlane.
        MakeButton("ButtonLeft", mapLevel.transform).onClick.AddListener(() => lobby.OnDragClick(-1));
        MakeButton("ButtonRight", mapLevel.transform).onClick.AddListener(() => lobby.OnDragClick(1));
        // SettingPanel is the object that Fill gave MapChoosePlane. AboutUI is added to it, and
        // its own empty fields, such as Iphone and GengDuo, become children of that panel.
        AboutUI about = Add<AboutUI>(lobby.SettingPanel);
        about.Iphone.AddComponent<Image>().sprite = Blank("Iphone");
        about.GengDuo.onClick.AddListener(about.Gengduojingcai);
        MakeButton("ButtonCloseAD", lobby.SettingPanel.transform).onClick.AddListener(about.CloseAD);
        MakeButton("ButtonCloseSetting", lobby.SettingPanel.transform).onClick.AddListener(() => lobby.SettingPanel.SetActive(false));
        return window;
    }

    private static void BuildBattle()
    {
        GameObject player = new GameObject("Player");
        // The tag must be set before any enemy is built, because BuildEnemy looks the player up by
        // this tag.
        player.tag = "Player";
        player.AddComponent<vp_PlayerEventHandler>();
        player.AddComponent<vp_PlayerDamageHandler>();
        bl_FirstPersonController controller = Add<bl_FirstPersonController>(player);
        // SetFields takes name and value pairs. FieldFor finds each field in the class or its
        // bases, private ones included, and Add has already run Fill before these values
        // overwrite.
        SetFields(controller, "m_IsWalking", true, "m_WalkSpeed", 5f, "m_RunSpeed", 10f, "m_RunstepLenghten", 0.7f,
            "m_JumpSpeed", 10f, "m_StickToGroundForce", 10f, "m_GravityMultiplier", 2f, "m_UseHeadBob", true, "m_StepInterval", 5f);
        GameObject camera = new GameObject("MainCamera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.SetParent(player.transform, false);
        // The camera sits 0.8 above the player's origin; this local position is what show prints.
        camera.transform.localPosition = new Vector3(0f, 0.8f, 0f);
        for (int i = 0; i < 4; i++)
        {
            GameObject point = new GameObject("SpawnPoint" + i);
            point.tag = "spwan";
            // The four points sit at the corners: i=0 gives (-15, 0, -15), 1 gives (-15, 0, 15), 2
            // gives (15, 0, -15) and 3 gives (15, 0, 15).
            point.transform.position = new Vector3(i < 2 ? -15f : 15f, 0f, i % 2 == 0 ? -15f : 15f);
        }
        new GameObject("GameManager").AddComponent<GameManager>();

        Transform canvas = Node("Canvas", null).transform;
        canvas.gameObject.AddComponent<Canvas>();
        GameObject hud = Node("Controllers", canvas);
        MakeButton("ButtonPause", hud.transform);
        Button support = MakeButton("ButtonSupport", hud.transform);
        Button rescue = MakeButton("ButtonRescue", hud.transform);
        GameObject pause = Node("PausePanel", canvas);
        MakeButton("ButtonResume", pause.transform);
        GameObject finish = Node("FinishPanel", canvas);
        Node("Title_Win", finish.transform).AddComponent<Text>().text = "Victory";
        Node("Title_Lose", finish.transform).AddComponent<Text>().text = "Defeat";
        // shopplane is one of the objects Fill made for UIFinish, and it starts hidden.
        Add<UIFinish>(finish).shopplane.gameObject.SetActive(false);
        GameObject buji = Node("BujiPanel", canvas);
        BujiPanel bujiPanel = buji.AddComponent<BujiPanel>();
        // The named fields are set before Fill, and Fill only touches empty fields, so these
        // values are kept while the rest get generated children.
        SetFields(bujiPanel, "zhanchangzhiyuan", support.gameObject, "names", WeaponSprites("Name"), "Weapone", WeaponSprites("Icon"));
        Fill(bujiPanel, 0);
        GameObject zqzb = Node("ZhanQianZhunBeiPanel", canvas);
        ZhanQianZhunBei zqzbPanel = zqzb.AddComponent<ZhanQianZhunBei>();
        SetFields(zqzbPanel, "names", WeaponSprites("Name"), "Weapone", WeaponSprites("Icon"));
        Fill(zqzbPanel, 0);
        GameObject revive = Node("RevivePanel", canvas);

        GameController game = new GameObject("GameController").AddComponent<GameController>();
        // GameController is given the real HUD buttons, player and panels first, so Fill creates
        // objects only for the fields left over.
        SetFields(game, "showRescueBtn", rescue, "zhandouzhiyuan", support, "m_Player", player.GetComponent<vp_PlayerEventHandler>(),
            "rt_Pause", pause.transform, "rt_Finish", finish.transform, "rt_Controllers", hud.transform,
            "buji", buji.transform, "zhanqianzhunbei", zqzb.transform, "recivePanel", revive.transform);
        Fill(game, 0);
        // The revive panel's two buttons are added after Fill, so their listeners call this
        // GameController.
        MakeButton("ButtonRevive", revive.transform).onClick.AddListener(game.Recive);
        MakeButton("ButtonGiveUp", revive.transform).onClick.AddListener(game.NextFinish);
        // The panels are switched off last, after everything on them is built and wired.
        foreach (GameObject panel in new[] { pause, finish, buji, zqzb, revive })
        {
            panel.SetActive(false);
        }
    }

    private static GameObject BuildEnemy(string name)
    {
        GameObject enemy = new GameObject(name);
        enemy.AddComponent<NavMeshAgent>().enabled = false;
        enemy.AddComponent<Health>();
        enemy.AddComponent<BaseScript>();
        // Needs a Player-tagged object already in the scene. Without one, FindGameObjectWithTag
        // returns null and reading .transform throws.
        Add<AICharacterControl>(enemy).target = GameObject.FindGameObjectWithTag("Player").transform;
        return enemy;
    }

    private static Sprite[] WeaponSprites(string kind)
    {
        return Weapons.Select(w => Blank(w + kind)).ToArray();
    }

    public static Sprite Blank(string name)
    {
        // Every placeholder sprite is a 1x1 texture named after what it stands in for, with the
        // pivot at zero.
        Texture2D texture = new Texture2D(1, 1) { name = name };
        return Sprite.Create(texture, new Rect(0f, 0f, 1f, 1f), Vector2.zero);
    }

    private static GameObject Node(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        // Passing false keeps the local values unchanged; a null parent leaves the node at the
        // root.
        go.transform.SetParent(parent, false);
        return go;
    }

    private static Button MakeButton(string name, Transform parent)
    {
        GameObject go = Node(name, parent);
        go.AddComponent<Image>().sprite = Blank(name);
        Node("Text", go.transform).AddComponent<Text>();
        return go.AddComponent<Button>();
    }

    private static T Add<T>(GameObject go) where T : Component
    {
        T component = go.AddComponent<T>();
        Fill(component, 0);
        return component;
    }

    private static void SetFields(object target, params object[] namesAndValues)
    {
        // Even positions hold field names and the odd position after each holds its value, so the
        // argument count must be even.
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            FieldFor(target.GetType(), (string)namesAndValues[i]).SetValue(target, namesAndValues[i + 1]);
        }
    }

    private static FieldInfo FieldFor(Type type, string name)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        // DeclaredOnly lets the search see private fields declared in base classes by walking up
        // BaseType one class at a time. An unknown name ends at null, and SetFields then throws.
        return type == null ? null : type.GetField(name, flags) ?? FieldFor(type.BaseType, name);
    }

    // Fills every serialized field still empty, as a scene file would: one child object per field.
    private static void Fill(Component component, int depth)
    {
        // The walk covers the component's own class and its bases up to, but not including,
        // MonoBehaviour. For a component not derived from MonoBehaviour, it stops when BaseType
        // runs out.
        for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                object value = field.GetValue(component);
                // A field counts as empty when it is null or a Unity object that compares false,
                // such as a destroyed one. Readonly fields and fields not serialized are left
                // alone, as are fields already set.
                if (serialized && !field.IsInitOnly && (value == null || value is UnityEngine.Object o && !o))
                {
                    object made = Make(field.FieldType, field.Name, component.transform, depth);
                    // Make returns null for types it cannot build, and such fields stay as they
                    // were.
                    if (made != null)
                    {
                        field.SetValue(component, made);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The order of the checks matters. GameObject, Transform, AudioSource, Button and Image get
    /// their own handling before any other Component, and Sprite and audio clips come before the
    /// general array and class cases.
    /// </summary>
    private static object Make(Type type, string name, Transform parent, int depth)
    {
        if (type == typeof(GameObject))
        {
            return Node(name, parent);
        }
        if (typeof(Transform).IsAssignableFrom(type))
        {
            return Node(name, parent).transform;
        }
        if (type == typeof(AudioSource))
        {
            // The AudioSource goes on the parent object itself, not on a child, and one already
            // there is reused.
            return parent.GetComponent<AudioSource>() ?? parent.gameObject.AddComponent<AudioSource>();
        }
        if (type == typeof(Button))
        {
            return MakeButton(name, parent);
        }
        if (type == typeof(Image))
        {
            Image image = Node(name, parent).AddComponent<Image>();
            image.sprite = Blank(name);
            return image;
        }
        // Depth bounds the recursion. Add fills at depth 0, so nested components are made at
        // depths 1, 2 and 3, and component fields found while filling depth 3 are not made here.
        if (typeof(Component).IsAssignableFrom(type) && depth < 3)
        {
            Component component = Node(name, parent).AddComponent(type);
            Fill(component, depth + 1);
            return component;
        }
        if (type == typeof(Sprite))
        {
            return Blank(name);
        }
        if (type == typeof(AudioClip))
        {
            return AudioClip.Create(name, 1, 1, 44100, false);
        }
        if (type == typeof(AudioClip[]))
        {
            // An AudioClip array gets three short clips named after the field with 0, 1 and 2
            // appended.
            return Enumerable.Range(0, 3).Select(i => AudioClip.Create(name + i, 1, 1, 44100, false)).ToArray();
        }
        if (type.IsArray)
        {
            // Any other array starts empty, with length 0.
            return Array.CreateInstance(type.GetElementType(), 0);
        }
        // && binds before ||, so any IList type is created, and otherwise only a [Serializable]
        // class other than string. Activator.CreateInstance needs a parameterless constructor.
        if (typeof(IList).IsAssignableFrom(type) || type.IsDefined(typeof(SerializableAttribute), false) && type.IsClass && type != typeof(string))
        {
            return Activator.CreateInstance(type);
        }
        return null;
    }
}

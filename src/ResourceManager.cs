/*
 * A lazily created singleton that loads assets from Resources folders by path: UI window prefabs
 * by UIType name, enemies, skybox materials, head sprites by index and flag sprites by country
 * code. Nothing is cached, so each call loads again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 资源加载: windows, enemies, skyboxes, heads and flags from Resources.
/// </summary>
public class ResourceManager
{
    private static ResourceManager instance;

    public static ResourceManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ResourceManager();
        }
        return instance;
    }

    public List<Material> SkyBoxList
    {
        get { return Resources.LoadAll<Material>("SkyBox").ToList(); }
    }

    public GameObject GetWindowPrefab(UIType uiType)
    {
        // The path is the enum member's name, so UIType.MapChoosePlane loads UI/MapChoosePlane;
        // Resources.Load gives null when no such prefab exists.
        return Resources.Load<GameObject>("UI/" + uiType);
    }

    public GameObject GetUIWindowPanelPrefab()
    {
        return Resources.Load<GameObject>("UI/UIWindowPanel");
    }

    public GameObject[] GetEnemyObjects()
    {
        return Resources.LoadAll<GameObject>("Enemies");
    }

    public Sprite GetHeadSprite(int index)
    {
        return Resources.Load<Sprite>("Head/" + index);
    }

    // The country codes are the names of the flag sprites.
    public List<string> GetCountryCodeList()
    {
        // Gives the flag sprite names, so a caller can test a code before it loads that flag.
        return Resources.LoadAll<Sprite>("Country").Select(sprite => sprite.name).ToList();
    }

    public Sprite GetPlayerCountryImg(string countryCode)
    {
        return Resources.Load<Sprite>("Country/" + countryCode);
    }
}

using UnityEngine;

/// <summary>
/// 遮罩: covers the screen while an ad plays.
/// </summary>
public class MaskMgr : MonoBehaviour
{
    public static MaskMgr _Instance;

    public GameObject mask;

    private void Awake()
    {
        if (_Instance == null)
        {
            _Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void Show()
    {
        mask.SetActive(true);
    }

    public void Hide()
    {
        mask.SetActive(false);
    }
}

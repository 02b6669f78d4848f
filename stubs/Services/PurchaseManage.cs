// Stand-in for the Google Play billing manager: every purchase asked for is answered unpaid.
using UnityEngine;

/// <summary>
/// Instance lazily builds a hidden object kept across scenes; while enabled, it answers each no-ads
/// event by triggering On_GooglePlay_PurchaseFailed with NoAdsProductId.
/// </summary>
public class PurchaseManage : MonoBehaviour
{
    private static PurchaseManage _instance;

    public static PurchaseManage instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("PurchaseManage");
                go.hideFlags = HideFlags.HideAndDontSave;
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<PurchaseManage>();
            }
            return _instance;
        }
    }

    public string NoAdsProductId = "no_ads";

    private void OnEnable()
    {
        LeanTween.addListener((int) GameEvents.CALLTO_PURCHASED_NOADS, OnPurchaseNoAds);
    }

    private void OnDisable()
    {
        LeanTween.removeListener((int) GameEvents.CALLTO_PURCHASED_NOADS, OnPurchaseNoAds);
    }

    private void OnPurchaseNoAds(LTEvent evt)
    {
        Debug.Log("Google Play: " + NoAdsProductId + " not paid");
        EventDispatcher.GetInstance().GetEventManagerInstance.TriggerEvent<string>("On_GooglePlay_PurchaseFailed", NoAdsProductId);
    }
}

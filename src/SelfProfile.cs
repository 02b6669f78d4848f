/*
 * Fills the profile panel when OnPlaneEnable is called: name, head sprite, flag, and the kill and
 * head-shot totals from PlayerPrefs, which are 0 when unsaved.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 个人资料：名字、头像、国旗、总击杀和总爆头
/// </summary>
public class SelfProfile : UIBaseWindow
{
    public Text nameTxt;
    public Image headImg;
    public Image countryImg;
    public Text killTxt;
    public Text headShotsTxt;

    public void OnPlaneEnable()
    {
        nameTxt.text = PlayFabManager.instance.GetSelfDisPlayName();
        headImg.sprite = ResourceManager.GetInstance().GetHeadSprite(PlayFabManager.instance.GetHeadIconIndex(false));
        string countryCode = ArchiveData.GetInstance().GetSelfCountryCode();
        // Hides the flag unless the saved code names a sprite in Resources/Country; a hidden flag
        // keeps its old sprite.
        countryImg.enabled = ResourceManager.GetInstance().GetCountryCodeList().Contains(countryCode);
        if (countryImg.enabled)
        {
            countryImg.sprite = ResourceManager.GetInstance().GetPlayerCountryImg(countryCode);
        }
        killTxt.text = PlayerPrefs.GetInt("Kill").ToString();
        headShotsTxt.text = PlayerPrefs.GetInt("HeadShots").ToString();
    }
}

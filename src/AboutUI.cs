/*
 * Fills an about panel from a native SDK and two downloaded text files. On Start, two SDK answers
 * decide whether the Iphone object and the GengDuo button are shown. Start also maps the SDK's
 * companyName to a CompanyName value and passes it to Load. Load builds a folder URL from
 * GameConfig.AgreementBaseUrl and that value, then starts one GetPhotos coroutine per file, and
 * each coroutine writes its own Text when its request ends. OnEnable shows the raw company name
 * after a fixed label, while CloseAD and Gengduojingcai send fixed commands to the SDK.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AboutUI : MonoBehaviour
{
    public static class GYManager
    {
        /// <summary>
        /// Tests thirteen substrings in a fixed order and returns the first hit, so a name holding
        /// two of them maps to the earlier one. A name with none gives None. A null name would
        /// throw from Contains, which is why Start checks for null first.
        /// </summary>
        public static CompanyName GetName(string  companyName)
        {
            if (companyName.Contains("璀璨互联"))
            {
                return CompanyName.cchl;
            }
            else if (companyName.Contains("璀璨时空")) 
            {
                return CompanyName.ccsk;
            }
            else if (companyName.Contains("瀚索软件")) 
            {
                return CompanyName.hs;
            }
            else if (companyName.Contains("金凤凰")) 
            {
                return CompanyName.jfh;
            }
            else if (companyName.Contains("灵运通"))
            {
                return CompanyName.lyt;
            }
            else if (companyName.Contains("赛诺斯"))
            {
                return CompanyName.sns;
            }
            else if (companyName.Contains("塞卓联合"))
            {
                return CompanyName.szlh;
            }
            else if (companyName.Contains("跃乐游"))
            {
                return CompanyName.yly;
            }
            else if (companyName.Contains("指尖灵动"))
            {
                return CompanyName.zjld;
            }
            else if (companyName.Contains("掌娱互联"))
            {
                return CompanyName.zyhl;
            }
            else if (companyName.Contains("指娱天地"))
            {
                return CompanyName.zytd;
            }
            else if (companyName.Contains("鸿信缘"))
            {
                return CompanyName.hxy;
            }
            else if (companyName.Contains("智慧玩"))
            {
                return CompanyName.zhw;
            }
            else
            {
                return CompanyName.None;
            }
        }
    }

    private CompanyName company;
    public enum CompanyName
    {
        None,
        cchl,
        ccsk,
        hs,
        jfh,
        lyt,
        sns,
        szlh,
        yly,
        zjld,
        zyhl,
        zytd,
        hxy,
        zhw
    }
    public Text companyName;


    public GameObject Iphone;
    public Text zc;
    public Text xy;
    public Button GengDuo;
    public RectTransform _xyRect;
    public RectTransform _zcRect;
    // Use this for initialization
    void Start()
    {
        string cmd = ADsID.kefu;
        string[] vs = UnityCallSDK.U3dCallSDKReturnString(cmd);
        // Only the first entry of the SDK's answer is read; "1" shows the Iphone object and any
        // other value hides it.
        string re = vs[0];
        if (re == "1")
        {
            Iphone.SetActive(true);
        }
        else
        {
            Iphone.SetActive(false);
        }
        if(SingleData<UnityCallSDK>.Instance.companyName !=null)
        {
            company = GYManager.GetName(SingleData<UnityCallSDK>.Instance.companyName);
            Debug.Log("companyName========" + company.ToString());
            
            // With an unmatched name, company.ToString() is "None", so the files are requested
            // from a folder of that name.
            Load(GameConfig.AgreementBaseUrl, company.ToString());
        }

        string cmd1 = "902";
        string[] vs1 = UnityCallSDK.U3dCallSDKReturnString(cmd1);
        string re1 = vs1[0];
        if (re1 == "1")
        {
            GengDuo.gameObject.SetActive(true);
        }
        else
        {
            GengDuo.gameObject.SetActive(false);
        }

    }
    void Update()
    {

    }
    public void CloseAD()
    {
        string cmd = "906";
        UnityCallSDK.U3dCallSDK(cmd);
    }
    void OnEnable()
    {
        // A null name passes this test, and the label then shows only the prefix, since
        // concatenating null adds nothing.
        if(SingleData<UnityCallSDK>.Instance.companyName!= string.Empty)
        {
            companyName.text = "公司名称：" + SingleData<UnityCallSDK>.Instance.companyName;
        }


    }
    public void Load(string path, string companyName)
    {
        // No separator is put between path and companyName, so the base URL needs its own trailing
        // slash. Example: with base "B/" and hs, GetPhotos requests "B/hs/yhxy.txt" and
        // "B/hs/yszc.txt".
        string info1 = path + companyName;
        // Both downloads run at once and may finish in either order; each writes only its own
        // Text.
        StartCoroutine(GetPhotos(info1, "yhxy"));
        StartCoroutine(GetPhotos(info1, "yszc"));


    }
    public IEnumerator GetPhotos(string path, string fileName)
    {

        string info = path + "/" + fileName + ".txt";
        Debug.Log("info==" + info);
        WWW w = new WWW(info);
        yield return w;
        // The yield resumes only after the request is done; a failed request leaves the texts as
        // they were.
        if (w.isDone && string.IsNullOrEmpty(w.error))
        {
            info = w.text;

            // Only the two names that Load passes are handled; any other name is downloaded but
            // written nowhere.
            switch (fileName)
            {
                case "yhxy":
                    {
                        Debug.Log("w.text = " + w.text);
                        xy.text = w.text;
                        break;
                    }
                case "yszc":
                    {
                        zc.text = w.text;
                        break;
                    }
                default:
                    break;
            }
            StartCoroutine(ChangeSize());
        }
        else
        {
            Debug.Log("load " + info + " failed: " + w.error);
        }
        // Dispose runs on both the success and failure paths, after the text has been copied out.
        w.Dispose();
    }
    private IEnumerator ChangeSize()
    {
        yield return new WaitForEndOfFrame();
    }
    public void Gengduojingcai()
    {
        //拉取敬彩菜单
        string cmd = "902";
        UnityCallSDK.U3dCallSDK(cmd);
    }
}

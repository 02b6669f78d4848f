/*
 * Shows a text popup that hides itself after two seconds. ShowDialog sets the text, activates the
 * dialog and restarts the count, and Update adds frame time until it reaches two. Start keeps the
 * first instance in _Instance and across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogMgr : MonoBehaviour
{

    public static DialogMgr _Instance;


    //ui
    public GameObject dialog;
    public Text info;

    //是否显示
    private bool isShow = false;

    private float waiteTime;
    // Use this for initialization
    void Start()
    {
        if (_Instance==null)
        {
            _Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }

    }
    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="info"></param>
    public void ShowDialog(string info)
    {
        dialog.SetActive(true);
        this.info.text = info;
        waiteTime = 0;
        isShow = true;

    }
    void Update()
    {
        if (isShow)
        {
            waiteTime += Time.deltaTime;
            if (waiteTime >= 2)
            {
                waiteTime = 0;
                isShow = false;
                dialog.SetActive(false);
            }
        }
    }

}

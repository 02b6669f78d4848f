using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 工具类
/// </summary>
public class GameUtility
{
    private static GameUtility instance;

    public static GameUtility GetInstance()
    {
        if (instance == null)
        {
            instance = new GameUtility();
        }
        return instance;
    }

    /// <summary>
    /// The T on the first descendant called name, inactive ones included; null if none.
    /// </summary>
    public static T FindDeepChild<T>(GameObject parent, string name) where T : Component
    {
        Transform tf = parent.transform;
        for (int i = 0; i < tf.childCount; i++)
        {
            Transform child = tf.GetChild(i);
            T found = child.name == name ? child.GetComponent<T>() : null;
            if (found == null)
            {
                found = FindDeepChild<T>(child.gameObject, name);
            }
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// 秒转分: 65 gives "01:05".
    /// </summary>
    public static string SecondToMinute(int seconds)
    {
        return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    }

    /// <summary>
    /// 提示: shows text on the first canvas for 1.5 seconds.
    /// </summary>
    public void CreateDoMoveTips(string text)
    {
        GameObject obj = new GameObject("Tips");
        obj.transform.SetParent(Object.FindObjectOfType<Canvas>().transform, false);
        obj.AddComponent<Text>().text = text;
        Object.Destroy(obj, 1.5f);
    }
}

// Stand-in for UFPS utilities: vp_TimeUtility.Paused (stops and restarts time) and vp_Utility.Activate.
using UnityEngine;

public static class vp_TimeUtility
{
    private static bool paused;

    public static bool Paused
    {
        get { return paused; }
        set
        {
            paused = value;
            Time.timeScale = value ? 0f : 1f;
        }
    }
}

public static class vp_Utility
{
    public static void Activate(GameObject obj, bool activate)
    {
        obj.SetActive(activate);
    }
}

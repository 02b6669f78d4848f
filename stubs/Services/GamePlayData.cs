// Stand-in for the cloud save service: SaveCloudData logs the save.
using UnityEngine;

public static class GamePlayData
{
    public static void SaveCloudData()
    {
        Debug.Log("Cloud save");
    }
}

// Stand-in for the cloud save service: SaveCloudData prints and counts the saves.
using UnityEngine;

public static class GamePlayData
{
    public static int SaveCount;

    public static void SaveCloudData()
    {
        SaveCount++;
        Debug.Log("Cloud save #" + SaveCount);
    }
}

using UnityEngine;

/// <summary>
/// MonoBehaviour singleton: Instance finds the live T or creates one object named after T, kept
/// across scenes. A destroyed instance compares equal to null, so it is found or created again.
/// </summary>
public class SingleData<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    // The ad SDK answers this object by its name.
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }
}

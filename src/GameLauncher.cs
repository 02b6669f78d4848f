using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 启动: in the first scene, initialises the ad SDK and loads the lobby once it answers.
/// </summary>
public class GameLauncher : MonoBehaviour
{
    private void Start()
    {
        SingleData<UnityCallSDK>.Instance.InitAndroid(() => SceneManager.LoadScene("Lobby"));
    }
}

/*
 * A coroutine that loads a scene asynchronously and shows its progress as a whole percent each
 * frame until the load is done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 加载界面：异步加载场景并显示进度
/// </summary>
public class LoadingGame : UIBaseWindow
{
    public Text progressTxt;

    public IEnumerator LoadScene(string name)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(name);
        while (!operation.isDone)
        {
            // The cast truncates, so a progress of 0.456 shows Loading 45%.
            progressTxt.text = "Loading " + (int)(operation.progress * 100) + "%";
            yield return null;
        }
    }
}

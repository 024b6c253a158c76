using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Changes the page through a loading scene: the loading scene is shown first, then the target
/// scene is loaded in the background. IsLoading is true from the request until the target scene
/// is loaded; PBase polls it before it lifts its event mask and calls OnFinishLoading.
/// </summary>
public class LoadingScene : MonoBehaviour
{
    protected static LoadingScene msCurrent;

    protected string mSceneName;
    protected string mLoadingSceneName;

    /// <summary>
    /// True while a scene change runs. It follows the loader object, which lives across the scene
    /// changes and is destroyed once the target scene is loaded.
    /// </summary>
    public static bool IsLoading
    {
        get { return msCurrent != null; }
    }

    public static void GotoScene(string sceneName, string loadingSceneName = "LoadingScene")
    {
        GameObject go = new GameObject("LoadingScene");
        DontDestroyOnLoad(go);

        msCurrent = go.AddComponent<LoadingScene>();
        msCurrent.mSceneName = sceneName;
        msCurrent.mLoadingSceneName = loadingSceneName;
    }

    IEnumerator Start()
    {
        // The loading scene replaces the current page at the end of this frame.
        SceneManager.LoadScene(mLoadingSceneName);
        yield return null;

        AsyncOperation operation = SceneManager.LoadSceneAsync(mSceneName);
        yield return operation;

        Destroy(gameObject);
        msCurrent = null;
    }
}

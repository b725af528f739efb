/*
 * Thin wrappers over SceneManager that start loads and unloads asynchronously and discard the
 * returned operations, so callers cannot wait for them to finish.
 */
using UnityEngine.SceneManagement;

/// <summary>
/// シーンロードするクラス
/// </summary>
public static class LoadSceneHelper
{
    public static void Load(string sceneName) { SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive); }
    public static void LoadSingle(string sceneName) { SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single); }
    public static void UnLoad(string sceneName) { SceneManager.UnloadSceneAsync(sceneName); }
    /// <summary>
    /// True only when GetSceneByName returns a scene whose name equals the argument.
    /// </summary>
    public static bool IsLoadedScene(string sceneName) { return SceneManager.GetSceneByName(sceneName).name == sceneName ? true : false; }
}

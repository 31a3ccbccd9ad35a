using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes, prefabs and art by bundle folder and name. No asset bundles ship with this build:
/// a folder under "Assets/" is read as the same path under Resources, and scenes load by name.
/// </summary>
public class AssetBundleMgr
{
	/// <summary>
	/// The scene load last started by LoadSceneAsync; callers wait on its isDone.
	/// </summary>
	public static AsyncOperation SceneLoadAsync;

	// "Assets/AB_Prefab/UI/" + "LoadingPanel" reads Resources "AB_Prefab/UI/LoadingPanel".
	static string GetResourcePath(string path, string name)
	{
		if (path.StartsWith("Assets/"))
			path = path.Substring("Assets/".Length);
		return path + name;
	}

	/// <summary>
	/// bAdditive keeps the scenes already loaded; otherwise the new scene replaces them.
	/// </summary>
	public static void LoadScene(string sceneName, bool bAdditive)
	{
		SceneManager.LoadScene(sceneName, bAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single);
	}

	public static AsyncOperation LoadSceneAsync(string sceneName, bool bAdditive)
	{
		SceneLoadAsync = SceneManager.LoadSceneAsync(sceneName, bAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single);
		return SceneLoadAsync;
	}

	/// <summary>
	/// Returns the asset itself; a prefab is not instantiated.
	/// </summary>
	public static T LoadAsset<T>(string path, string name) where T : Object
	{
		return Resources.Load<T>(GetResourcePath(path, name));
	}

	/// <summary>
	/// Returns a new instance of the prefab, or null when there is no such prefab.
	/// </summary>
	public static GameObject LoadABPrefab(string path, string name)
	{
		GameObject prefab = LoadAsset<GameObject>(path, name);
		if (prefab == null)
			return null;
		return Object.Instantiate(prefab) as GameObject;
	}

	public static ResourceRequest LoadResourceAsync(string path, string name)
	{
		return Resources.LoadAsync<GameObject>(GetResourcePath(path, name));
	}
}

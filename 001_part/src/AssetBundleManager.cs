using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the asset bundles loaded from the data folder, one per url and version, so that a bundle is
/// loaded only once while it is held.
/// </summary>
public static class AssetBundleManager
{
	static Dictionary<string, AssetBundle> assetBundles = new Dictionary<string, AssetBundle> ();

	static string getKey (string url, int version)
	{
		return url + "|" + version;
	}

	/// <summary>
	/// The held bundle, or null when it is not loaded or was unloaded.
	/// </summary>
	public static AssetBundle getAssetBundle (string url, int version)
	{
		AssetBundle assetBundle;
		if (assetBundles.TryGetValue (getKey (url, version), out assetBundle) && assetBundle) {
			return assetBundle;
		}
		return null;
	}

	public static IEnumerator downloadAssetBundle (string url, int version)
	{
		if (getAssetBundle (url, version)) {
			yield break;
		}
		WWW www = new WWW (url);
		yield return www;
		if (www.error != null) {
			Debug.Log ("Couldn't load the asset bundle " + url + " : " + www.error);
			yield break;
		}
		assetBundles [getKey (url, version)] = www.assetBundle;
	}

	public static void Unload (string url, int version, bool allObjects)
	{
		AssetBundle assetBundle = getAssetBundle (url, version);
		if (assetBundle) {
			assetBundle.Unload (allObjects);
		}
		assetBundles.Remove (getKey (url, version));
	}
}

using System.Collections;
using UnityEngine;

/// <summary>
/// Loads one asset of a bundle by URL and version; Obj holds it once loaded (null on failure).
/// </summary>
public class AssetBundleLoader
{
	public Object Obj;
	private AssetBundle bundle;

	public IEnumerator LoadBundle<T>(string url, int version, string assetName, string assetPath) where T : Object
	{
		WWW www = WWW.LoadFromCacheOrDownload(url, version);
		yield return www;
		if (www.error != null)
		{
			HDebug.Log("AssetBundleLoader: " + assetPath + " failed: " + www.error);
			yield break;
		}
		bundle = www.assetBundle;
		Obj = bundle.Load(assetName, typeof(T));
	}

	public void Destory()
	{
		if (bundle != null)
		{
			bundle.Unload(false);
		}
		bundle = null;
		Obj = null;
	}
}

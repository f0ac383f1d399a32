using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps loaded assets by pool so that a screen can unload its pool when done, and hands out
/// bundle objects by URL (kept in the object pool until released).
/// </summary>
public class AssetPool
{
	private static AssetPool _instance;
	private readonly Dictionary<AssetPoolId, List<UnityEngine.Object>> pools = new Dictionary<AssetPoolId, List<UnityEngine.Object>>();
	private readonly List<GameObject> objectAssets = new List<GameObject>();

	public static AssetPool Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new AssetPool();
			}
			return _instance;
		}
	}

	public void Add(AssetPoolId pool, UnityEngine.Object asset)
	{
		if (asset == null)
		{
			return;
		}
		if (!pools.ContainsKey(pool))
		{
			pools[pool] = new List<UnityEngine.Object>();
		}
		pools[pool].Add(asset);
	}

	public void Release(AssetPoolId pool)
	{
		List<UnityEngine.Object> assets;
		if (pools.TryGetValue(pool, out assets))
		{
			pools.Remove(pool);
			foreach (UnityEngine.Object asset in assets)
			{
				Resources.UnloadAsset(asset);
			}
		}
	}

	public void Release(AssetObjectPoolId pool)
	{
		foreach (GameObject go in objectAssets)
		{
			Resources.UnloadAsset(go);
		}
		objectAssets.Clear();
	}

	public void Release()
	{
		foreach (AssetPoolId pool in new List<AssetPoolId>(pools.Keys))
		{
			Release(pool);
		}
		Release(AssetObjectPoolId.DEFAULT);
	}

	/// <summary>
	/// Hands the bundle's object (from Resources by the bundle's name) to onLoad.
	/// </summary>
	public void GetAsset(string url, int version, Action<GameObject> onLoad, AssetObjectPoolId pool)
	{
		GameObject go = Resources.Load(Path.GetFileNameWithoutExtension(url), typeof(GameObject)) as GameObject;
		objectAssets.Add(go);
		onLoad(go);
	}

	public void DestroyObjectAsset(GameObject go)
	{
		UnityEngine.Object.Destroy(go);
	}
}

// Engine stand-in: loads what the game ships under src/Resources (copied beside the program as
// Resources/). A text file loads as a TextAsset; missing art is a blank placeholder of the asked type.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.Name + ":" + path;
            Object asset;
            if (loaded.TryGetValue(key, out asset) && asset != null) return asset;
            asset = LoadFile(path, systemTypeInstance) ?? Placeholder(path, systemTypeInstance);
            if (asset != null)
            {
                asset.name = Path.GetFileName(path);
                loaded[key] = asset;
            }
            return asset;
        }

        static Object LoadFile(string path, Type type)
        {
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            if (!Directory.Exists(folder)) return null;
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
            {
                return new TextAsset(File.ReadAllBytes(file));
            }
            return null;
        }

        static Object Placeholder(string path, Type type)
        {
            GameObject prefab = type.IsAssignableFrom(typeof(GameObject)) ? EngineHost.LoadPrefab(path) : null;
            if (prefab != null) return prefab;
            if (type == typeof(GameObject))
            {
                EngineHost.buildingAsset = true;
                GameObject go = new GameObject(Path.GetFileName(path));
                EngineHost.buildingAsset = false;
                return go;
            }
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(2, 2);
            return null;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> entry in new List<KeyValuePair<string, Object>>(loaded))
            {
                if (ReferenceEquals(entry.Value, assetToUnload)) loaded.Remove(entry.Key);
            }
        }

        /// <summary>
        /// Frees nothing and is already done when it returns, whereas Unity frees unreferenced
        /// assets over the following frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.progressValue = 1f;
            op.done = true;
            return op;
        }
    }
}

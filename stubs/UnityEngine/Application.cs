// Engine stand-in: the application: platform, paths, scene loading through EngineHost, log callbacks.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback logCallbacks;
        static string dataFolder = Path.Combine(Path.GetTempPath(), "game-data");

        public static RuntimePlatform platform
        {
            // Always LinuxPlayer in this stub, unlike Unity, which reports the platform the player
            // actually runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool runInBackground { get; set; }

        public static string loadedLevelName { get; private set; }

        /// <summary>The folder that the start sets for saved data.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataFolder);
                return dataFolder;
            }
            // Unity's persistentDataPath is read-only, but this stub lets it be set and creates
            // the folder on every read.
            set { dataFolder = value; }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory; }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        public static string temporaryCachePath
        {
            get { return Path.Combine(persistentDataPath, "cache"); }
        }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            EngineHost.LoadScene(name, false, false);
        }

        public static void LoadLevelAdditive(string name)
        {
            EngineHost.LoadScene(name, true, false);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            loadedLevelName = name;
            return EngineHost.LoadScene(name, false, true);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            return EngineHost.LoadScene(name, true, true);
        }

        public static event Action quitting;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            if (quitting != null) quitting();
        }

        /// <summary>
        /// Only logs the URL, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallbacks = handler;
        }

        public static void RegisterLogCallbackThreaded(LogCallback handler)
        {
            logCallbacks = handler;
        }

        internal static void Report(string condition, string stackTrace, LogType type)
        {
            LogCallback callback = logCallbacks;
            if (callback != null) callback(condition, stackTrace, type);
        }
    }
}

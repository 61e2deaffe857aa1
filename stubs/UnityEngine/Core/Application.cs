// Stand-in for Unity's Application: scene loading through the scenes the host registered, the platform and data paths.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        internal static readonly List<string> openedUrls = new List<string>();
        internal static string pendingLevel;
        internal static AsyncOperation pendingOperation;

        public static bool isPlaying { get { return true; } }

        public static string loadedLevelName { get; internal set; } = "";

        internal static int loadedLevel { get; set; }

        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsPlayer;

        public static string persistentDataPath { get; internal set; }

        internal static string dataPath { get; set; } = AppContext.BaseDirectory;

        // The load completes at the end of the frame, as in Unity.
        public static void LoadLevel(string name)
        {
            UnityHost.SceneIndex(name);
            pendingLevel = name;
            if (!Engine.inFrame) UnityHost.LoadPendingLevel();
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            UnityHost.SceneIndex(name);
            pendingOperation = new AsyncOperation(name);
            return pendingOperation;
        }

        public static void OpenURL(string url) { openedUrls.Add(url); }

        internal static void ResetState()
        {
            openedUrls.Clear();
            pendingLevel = null;
            pendingOperation = null;
            loadedLevelName = "";
            loadedLevel = 0;
            platform = RuntimePlatform.WindowsPlayer;
            persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(persistentDataPath);
        }
    }

    // A scene loading in the background: progress moves each frame; the scene loads on the frame it reaches 1.
    public sealed class AsyncOperation : YieldInstruction
    {
        internal readonly string level;
        internal AsyncOperation(string level) { this.level = level; }

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

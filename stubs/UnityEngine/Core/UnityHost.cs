// The host side of the Unity stand-in (not Unity API): play/ and the tests act as Unity through it: frames, keys,
// touches, scenes, prefabs, screen, platform and paths, and a reset between runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        internal static readonly List<string> log = new List<string>();
        internal static readonly List<Exception> errors = new List<Exception>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();

        // Debug.Log lines, also echoed to standard output when EchoLog is set.
        public static IReadOnlyList<string> Log { get { return log; } }
        public static bool EchoLog { get; set; }

        // The exceptions scripts threw (Unity logs them and goes on).
        public static IReadOnlyList<Exception> Errors { get { return errors; } }

        public static IReadOnlyList<string> OpenedURLs { get { return Application.openedUrls; } }

        public static void Reset()
        {
            Engine.ResetState();
            Time.ResetState();
            Input.ResetState();
            Screen.ResetState();
            Application.ResetState();
            Resources.ResetState();
            sceneBuilders.Clear();
            sceneOrder.Clear();
            log.Clear();
            errors.Clear();
            EchoLog = false;
            ResetAreas();
        }

        static partial void ResetAreas();

        public static void Frame(int frames = 1, float step = 1f / 60f)
        {
            for (int i = 0; i < frames; i++) OneFrame(step);
        }

        // Runs frames until the given seconds of scaled game time have passed (at least one frame).
        public static void Seconds(float seconds, float step = 1f / 60f)
        {
            float end = Time.time + seconds;
            do OneFrame(step); while (Time.time < end - 1e-5f && Time.timeScale > 0f);
        }

        static void OneFrame(float step)
        {
            Engine.inFrame = true;
            try
            {
                Time.frameCount++;
                Time.unscaledDeltaTime = step;
                Time.unscaledTime += step;
                Time.deltaTime = step * Time.timeScale;
                Time.time += Time.deltaTime;
                Engine.RunStarts();
                // One FixedUpdate and physics step runs per frame whatever the step, while Unity
                // runs as many as whole fixed time steps fit, which may be none.
                Engine.Message("FixedUpdate");
                PhysicsWorld.Step();
                Engine.RunStarts();
                Engine.Message("Update");
                Engine.RunCoroutines();
                Engine.EngineUpdates();
                Network.FrameUpdate();
                Engine.Message("LateUpdate");
                foreach (var type in new[] { EventType.Layout, EventType.Repaint })
                {
                    Event.current = new Event { type = type };
                    Engine.Message("OnGUI");
                }
                Event.current = null;
                AdvanceAsyncLoad();
                Engine.RunDestroys(false);
                LoadPendingLevel();
            }
            finally
            {
                Engine.inFrame = false;
                Input.down.Clear();
            }
        }

        static void AdvanceAsyncLoad()
        {
            var op = Application.pendingOperation;
            if (op == null) return;
            // Progress rises a quarter per frame, four frames from 0, where Unity's follows the
            // real load.
            op.progress = Mathf.Min(1f, op.progress + 0.25f);
            if (op.progress >= 1f)
            {
                Application.pendingOperation = null;
                Application.pendingLevel = op.level;
                LoadPendingLevel();
                op.isDone = true;
            }
        }

        // ---- input ----

        public static void PressKey(KeyCode key)
        {
            if (Input.held.Add(key)) Input.down.Add(key);
        }

        public static void ReleaseKey(KeyCode key) { Input.held.Remove(key); }

        // One frame with the key pressed down, then released.
        public static void TapKey(KeyCode key)
        {
            PressKey(key);
            Frame();
            ReleaseKey(key);
        }

        public static void SetTouches(params Vector2[] positions)
        {
            Input.touches.Clear();
            foreach (var p in positions) Input.touches.Add(new Touch { position = p });
        }

        public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }

        // ---- device ----

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }

        public static void SetPersistentDataPath(string path) { Application.persistentDataPath = path; }

        public static void SetDataPath(string path) { Application.dataPath = path; Resources.ResetState(); }

        // ---- scenes and prefabs ----

        // What a scene holds (engine data): the builder makes its objects; their Awake runs once all are built.
        public static void RegisterScene(string name, Action build)
        {
            if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
            sceneBuilders[name] = build;
        }

        internal static int SceneIndex(string name)
        {
            if (!sceneBuilders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered with the host.");
            return sceneOrder.IndexOf(name);
        }

        // Loads a scene at once, as Unity does for the first scene.
        public static void LoadScene(string name)
        {
            Application.pendingLevel = name;
            LoadPendingLevel();
        }

        internal static void LoadPendingLevel()
        {
            var name = Application.pendingLevel;
            if (name == null) return;
            Application.pendingLevel = null;
            int index = SceneIndex(name);
            Engine.RunDestroys(true);
            foreach (var go in Engine.SceneObjects())
                if (go.transform.parent == null && !go.keptOnLoad && go.IsAlive) Engine.DestroyNow(go);
            Application.loadedLevelName = name;
            Application.loadedLevel = index;
            Engine.Build(sceneBuilders[name]);
            Engine.Broadcast("OnLevelWasLoaded", index);
        }

        // Builds objects as one piece (a scene part or a test's set-up): Awake and OnEnable run once all are built.
        public static void Build(Action build) { Engine.Build(build); }

        // A prefab (engine data) at a Resources path: an inactive asset that Resources.Load finds and Instantiate copies.
        public static GameObject RegisterPrefab(string path, Action<GameObject> build)
        {
            var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { asset = true };
            build(go);
            Resources.prefabs[path] = go;
            return go;
        }

        // The editor's work on a designer's object: Reset() and [ContextMenu] methods, called by name; the editor then
        // serializes the object, so its [Serializable] class fields hold no null.
        public static void CallEditorMethod(Component component, string method)
        {
            Engine.Call(component, method);
            Serializer.FillNulls(component);
        }

        // Script messages the host sends (e.g. Unity's OnApplicationPause): to every active script.
        public static void Broadcast(string message, object argument = null) { Engine.Broadcast(message, argument); }

        // The player closes the game: every active script gets OnApplicationQuit, as Unity sends it.
        public static void Quit() { Broadcast("OnApplicationQuit"); }

        public static string LoadedScene { get { return Application.loadedLevelName; } }
    }
}

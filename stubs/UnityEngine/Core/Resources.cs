// Stand-in for Unity's Resources: text files and placeholder art under the Resources folders of the data path, and the prefabs the host registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt", "" };
        static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif" };
        static readonly string[] audioExtensions = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static readonly SortedDictionary<string, GameObject> prefabs = new SortedDictionary<string, GameObject>(StringComparer.Ordinal);
        static List<string> roots;

        internal static void ResetState()
        {
            cache.Clear();
            prefabs.Clear();
            roots = null;
        }

        static List<string> Roots()
        {
            if (roots == null)
                roots = Directory.Exists(Application.dataPath)
                    ? Directory.GetDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories).OrderBy(d => d, StringComparer.Ordinal).ToList()
                    : new List<string>();
            return roots;
        }

        public static Object Load(string path, Type type) { return LoadAll(path, type, false).FirstOrDefault(); }

        public static Object[] LoadAll(string path, Type type) { return LoadAll(path, type, true).ToArray(); }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T), true).Cast<T>().ToArray(); }

        // Every asset of the type at the path (a file), or in the folder at the path when asked, in name order.
        static IEnumerable<Object> LoadAll(string path, Type type, bool folder)
        {
            path = path.Trim('/');
            var found = new List<KeyValuePair<string, Object>>();
            foreach (var pair in prefabs)
            {
                bool match = pair.Key == path || (folder && (path == "" || pair.Key.StartsWith(path + "/", StringComparison.Ordinal)));
                if (!match) continue;
                Object asset = type == typeof(GameObject) || type == typeof(Object) ? (Object)pair.Value : pair.Value.GetComponent(type);
                if (asset != null) found.Add(new KeyValuePair<string, Object>(pair.Key, asset));
            }
            foreach (var root in Roots())
            {
                var files = new List<string>();
                var dir = Path.Combine(root, path);
                if (folder && Directory.Exists(dir)) files.AddRange(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
                // A path that includes the file extension also matches here, while Unity's
                // Resources paths leave the extension out and a path with one finds nothing.
                var parent = Path.GetDirectoryName(Path.Combine(root, path));
                if (Directory.Exists(parent))
                    files.AddRange(Directory.GetFiles(parent).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path) || Path.GetFileName(f) == Path.GetFileName(path)));
                foreach (var file in files.Distinct())
                {
                    var asset = LoadFile(file, type);
                    if (asset != null) found.Add(new KeyValuePair<string, Object>(file.Substring(root.Length), asset));
                }
            }
            return found.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Value);
        }

        static Object LoadFile(string file, Type type)
        {
            var ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".meta" || ext == ".cs") return null;
            Object asset;
            if (cache.TryGetValue(file + "|" + type.Name, out asset)) return asset;
            var name = Path.GetFileNameWithoutExtension(file);
            // Loaded as Object, an image gives a Sprite and an audio file gives nothing here,
            // whereas Unity returns the main asset, a texture or an AudioClip.
            if ((type == typeof(TextAsset) || type == typeof(Object)) && textExtensions.Contains(ext))
                asset = new TextAsset { name = name, content = File.ReadAllText(file, Encoding.UTF8) };
            else if ((type == typeof(Sprite) || type == typeof(Object)) && imageExtensions.Contains(ext))
                asset = new Sprite { name = name };
            else if (type == typeof(Texture2D) || type == typeof(Texture))
                asset = imageExtensions.Contains(ext) ? new Texture2D { name = name } : null;
            else if (type == typeof(AudioClip) && audioExtensions.Contains(ext))
                asset = new AudioClip { name = name };
            if (asset != null) cache[file + "|" + type.Name] = asset;
            return asset;
        }
    }
}

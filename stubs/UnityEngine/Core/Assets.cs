// Stand-in for Unity's loaded assets: text files as TextAsset; placeholder art as Sprite, Texture2D and AudioClip (not decoded).
namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal string content = "";
        public string text { get { return content; } }
        public override string ToString() { return content; }
    }

    public class Texture2D : Texture { }

    public sealed class Sprite : Object { }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
    }
}

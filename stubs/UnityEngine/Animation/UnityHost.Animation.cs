// Stand-in host side for Unity's imported animation clips: the host makes a clip of a set length and wrap mode (not Unity API).
namespace UnityEngine
{
    public static partial class UnityHost
    {
        public static AnimationClip MakeClip(string name, float length, WrapMode mode = WrapMode.Default)
        {
            return new AnimationClip { name = name, length = length, wrapMode = mode };
        }
    }
}

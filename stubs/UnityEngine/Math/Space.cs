// Stand-in for Unity's Space: whether Translate/Rotate work in world or local (self) coordinates.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}

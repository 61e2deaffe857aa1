// The host side of the renderer stand-in (not Unity API): a renderer coming into or leaving the cameras' view.
namespace UnityEngine
{
    public static partial class UnityHost
    {
        // Unity sends OnBecameVisible / OnBecameInvisible to the scripts on the renderer's object.
        public static void SetVisible(Renderer renderer, bool visible)
        {
            renderer.gameObject.SendMessageInternal(visible ? "OnBecameVisible" : "OnBecameInvisible", null);
        }
    }
}

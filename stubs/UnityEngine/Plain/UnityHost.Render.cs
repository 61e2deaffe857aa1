// The host side of the renderer stand-in (not Unity API): a renderer coming into or leaving the cameras' view, a camera
// rendering a frame through its image effects, and the blits they made.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        internal static readonly List<(RenderTexture dest, Material material, int pass)> blits = new List<(RenderTexture, Material, int)>();

        public static IReadOnlyList<(RenderTexture dest, Material material, int pass)> Blits { get { return blits; } }

        // Unity sends OnBecameVisible / OnBecameInvisible to the scripts on the renderer's object.
        public static void SetVisible(Renderer renderer, bool visible)
        {
            renderer.gameObject.SendMessageInternal(visible ? "OnBecameVisible" : "OnBecameInvisible", null);
        }

        // The camera has rendered into a source texture: its enabled scripts' OnRenderImage(source, destination) run.
        public static void RenderCamera(Camera camera, RenderTexture destination = null)
        {
            var source = new RenderTexture(Screen.width, Screen.height, 24);
            // All scripts share one source and destination; Unity chains effects, each output
            // feeding the next.
            foreach (MonoBehaviour c in camera.gameObject.GetComponents(typeof(MonoBehaviour)))
            {
                var m = c.enabled ? c.GetType().GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
                try { if (m != null) m.Invoke(c, new object[] { source, destination }); }
                catch (TargetInvocationException e) { Engine.ScriptError(c.GetType().Name + ".OnRenderImage", e.InnerException); }
            }
        }
    }
}

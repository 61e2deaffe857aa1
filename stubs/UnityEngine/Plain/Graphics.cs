// Stand-in for Unity's Graphics and SystemInfo: Blit draws nothing (the host records it); the graphics card reports a fixed memory size.
namespace UnityEngine
{
    public class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { UnityHost.blits.Add((dest, mat, pass)); }
    }

    public sealed class SystemInfo
    {
        public static int graphicsMemorySize { get { return 1024; } }
    }
}

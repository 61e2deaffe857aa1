// The host side of the Unity stand-in: the static state of each area, cleared by UnityHost.Reset().
namespace UnityEngine
{
    public static partial class UnityHost
    {
        static partial void ResetAreas()
        {
            Random.ResetState();
            Gizmos.ResetState();
            PhysicsWorld.ResetState();
            Network.ResetState();
            MasterServer.ResetState();
            AndroidJavaObject.ResetState();
            blits.Clear();
        }
    }
}

// Stand-in for Unity's HostData: one room of MasterServer's in-memory list (the local server's or a host-played remote one).
namespace UnityEngine
{
    public sealed class HostData
    {
        /// <summary>
        /// Unity makes all these fields public.
        /// </summary>
        internal string gameType;
        internal string gameName;
        public string comment;
        public string[] ip = new string[0];
        internal int port;
        internal int connectedPlayers;
        internal int playerLimit;

        // A room the host plays the server of (one the local peer can join), not the local server's own.
        internal bool remote;
    }
}

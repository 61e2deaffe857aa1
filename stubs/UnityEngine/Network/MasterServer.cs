// Stand-in for Unity's MasterServer: the registered rooms are kept in memory; nothing is contacted.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class MasterServer
    {
        static readonly List<HostData> rooms = new List<HostData>();
        static HostData localRoom;
        static HostData[] hostList = new HostData[0];

        internal static void ResetState()
        {
            rooms.Clear();
            localRoom = null;
            hostList = new HostData[0];
        }

        // Registers the running local server's room, or updates it when it is already registered.
        public static void RegisterHost(string gameTypeName, string gameName, string comment)
        {
            if (Network.peerType != NetworkPeerType.Server)
            {
                Debug.LogError("It's not possible to register a host until it is running.");
                return;
            }
            if (localRoom == null)
            {
                localRoom = new HostData { ip = new[] { Network.LocalAddress } };
                rooms.Add(localRoom);
            }
            localRoom.gameType = gameTypeName;
            localRoom.gameName = gameName;
            localRoom.comment = comment;
            localRoom.port = Network.listenPort;
            localRoom.playerLimit = Network.maxConnections;
            localRoom.connectedPlayers = Network.connections.Length + 1;
        }

        public static void UnregisterHost()
        {
            if (localRoom == null) return;
            rooms.Remove(localRoom);
            localRoom = null;
        }

        // The master server's answer: the rooms of that game type registered now.
        public static void RequestHostList(string gameTypeName)
        {
            if (localRoom != null) localRoom.connectedPlayers = Network.connections.Length + 1;
            hostList = rooms.Where(r => r.gameType == gameTypeName).ToArray();
        }

        public static HostData[] PollHostList() { return (HostData[])hostList.Clone(); }

        public static void ClearHostList() { hostList = new HostData[0]; }

        internal static void AddRemote(HostData room) { rooms.Add(room); }

        internal static int RemoteCount { get { return rooms.Count(r => r.remote); } }

        internal static HostData FindRemote(string ip, int port)
        {
            return rooms.FirstOrDefault(r => r.remote && r.port == port && r.ip.Contains(ip));
        }
    }
}

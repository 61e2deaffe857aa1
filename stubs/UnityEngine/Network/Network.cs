// Stand-in for Unity's legacy Network: one in-process peer, a server or a client of a room in MasterServer's list; no socket is opened.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Network
    {
        internal const string LocalAddress = "127.0.0.1";

        static NetworkPeerType state;
        static int localIndex = -1;
        internal static int listenPort;
        internal static int maxConnections;
        static int nextPlayerIndex = 1;
        static readonly List<NetworkPlayer> peers = new List<NetworkPlayer>();
        static HostData joinedRoom;
        static int connectFrame;
        static int pumpedFrame = -1;
        internal static readonly List<UnityHost.RPCCall> sentRPCs = new List<UnityHost.RPCCall>();

        public static string natFacilitatorIP { get; set; } = "";
        public static int natFacilitatorPort { get; set; }

        internal static void ResetState()
        {
            state = NetworkPeerType.Disconnected;
            localIndex = -1;
            listenPort = maxConnections = 0;
            nextPlayerIndex = 1;
            peers.Clear();
            joinedRoom = null;
            connectFrame = 0;
            pumpedFrame = -1;
            sentRPCs.Clear();
            natFacilitatorIP = "";
            natFacilitatorPort = 0;
        }

        public static NetworkPeerType peerType { get { return state; } }

        public static NetworkPlayer player
        {
            get { return new NetworkPlayer(localIndex, LocalAddress); }
        }

        // The server's remote clients; on a client, the server.
        public static NetworkPlayer[] connections { get { return peers.ToArray(); } }

        public static bool HavePublicAddress() { return false; }

        public static int GetLastPing(NetworkPlayer player) { return 0; }

        // Buffered RPCs are not kept: no remote peer is ever replayed to.
        public static void RemoveRPCs(NetworkPlayer playerToRemove) { }

        public static void InitializeServer(int connections, int listenPort, bool useNat)
        {
            if (state != NetworkPeerType.Disconnected)
            {
                Debug.LogError("Failed to initialize network interface. Is the listen port already in use?");
                return;
            }
            state = NetworkPeerType.Server;
            localIndex = 0;
            Network.listenPort = listenPort;
            maxConnections = connections;
            nextPlayerIndex = 1;
            peers.Clear();
            SendToScene("OnServerInitialized", null);
        }

        // Joins a host-played room of MasterServer's list at that address; the connection is made the next frame.
        public static void Connect(string IP, int remotePort)
        {
            if (state != NetworkPeerType.Disconnected)
            {
                Debug.LogError("Failed to connect: the network peer is already running.");
                return;
            }
            var room = MasterServer.FindRemote(IP, remotePort);
            if (room == null || room.connectedPlayers >= room.playerLimit)
            {
                Debug.LogError("Failed to connect to " + IP + ":" + remotePort);
                return;
            }
            state = NetworkPeerType.Connecting;
            joinedRoom = room;
            connectFrame = Time.frameCount;
        }

        public static void Disconnect()
        {
            if (state == NetworkPeerType.Disconnected) return;
            bool connected = state != NetworkPeerType.Connecting;
            Close();
            if (connected) SendToScene("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
        }

        static void Close()
        {
            if (joinedRoom != null && state == NetworkPeerType.Client) joinedRoom.connectedPlayers--;
            joinedRoom = null;
            state = NetworkPeerType.Disconnected;
            localIndex = -1;
            peers.Clear();
        }

        // Once per frame (from the NetworkView's engine update): a pending connection is made.
        internal static void FrameUpdate()
        {
            if (pumpedFrame == Time.frameCount) return;
            pumpedFrame = Time.frameCount;
            if (state != NetworkPeerType.Connecting || Time.frameCount <= connectFrame) return;
            if (joinedRoom.connectedPlayers >= joinedRoom.playerLimit)
            {
                Debug.LogError("Failed to connect to " + joinedRoom.ip[0] + ":" + joinedRoom.port);
                Close();
                return;
            }
            state = NetworkPeerType.Client;
            localIndex = joinedRoom.connectedPlayers;
            joinedRoom.connectedPlayers++;
            peers.Clear();
            peers.Add(new NetworkPlayer(0, joinedRoom.ip[0]));
            SendToScene("OnConnectedToServer", null);
        }

        // ---- the host's remote peers ----

        internal static NetworkPlayer ClientJoins(string ip)
        {
            if (state != NetworkPeerType.Server) throw new System.InvalidOperationException("No local server is running: call Network.InitializeServer first.");
            if (peers.Count >= maxConnections) throw new System.InvalidOperationException("The local server is full (" + maxConnections + " connections).");
            int index = nextPlayerIndex++;
            var p = new NetworkPlayer(index, ip);
            peers.Add(p);
            SendToScene("OnPlayerConnected", p);
            return p;
        }

        internal static void ClientLeaves(NetworkPlayer p)
        {
            if (state != NetworkPeerType.Server || !peers.Contains(p))
                throw new System.InvalidOperationException("Player " + p + " is not connected to the local server.");
            peers.Remove(p);
            SendToScene("OnPlayerDisconnected", p);
        }

        internal static void ServerDisconnects(NetworkDisconnection info)
        {
            if (state != NetworkPeerType.Client) throw new System.InvalidOperationException("The local peer is not a connected client.");
            Close();
            SendToScene("OnDisconnectedFromServer", info);
        }

        // A network message to every script of the active objects, as Unity sends it.
        internal static void SendToScene(string message, object arg)
        {
            var seen = new HashSet<int>();
            var objects = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
                .Select(b => b.gameObject).Where(g => g != null && seen.Add(g.GetInstanceID())).ToList();
            foreach (var go in objects)
                if (go) go.SendMessageInternal(message, arg);
        }
    }
}

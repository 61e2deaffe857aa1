// Stand-in for Unity's legacy networking, host side (not Unity API): the host plays the remote peers (clients joining the
// local server, rooms to join, their RPCs) and keeps the RPCs the local peer sent. Nothing opens a socket.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        // One RPC the local peer sent to the remote peers.
        public sealed class RPCCall
        {
            public readonly string Name;
            public readonly RPCMode Mode;
            public readonly object[] Args;
            public readonly NetworkView View;

            internal RPCCall(string name, RPCMode mode, object[] args, NetworkView view)
            {
                Name = name;
                Mode = mode;
                Args = args;
                View = view;
            }

            public override string ToString() { return Name + "(" + string.Join(", ", Args.Select(a => a == null ? "null" : a.ToString())) + ") " + Mode; }
        }

        // The RPCs the local peer sent that reach a remote peer, in order.
        public static List<RPCCall> SentRPCs { get { return Network.sentRPCs; } }

        // A remote client connects to the local server: OnPlayerConnected(player) to the scene's scripts.
        public static NetworkPlayer RemoteClientJoins(string ipAddress = "127.0.0.1")
        {
            return Network.ClientJoins(ipAddress);
        }

        // That remote client leaves the local server: OnPlayerDisconnected(player).
        public static void RemoteClientLeaves(NetworkPlayer player) { Network.ClientLeaves(player); }

        // A room on the master server that a remote server holds; the local peer can Network.Connect to its ip and port.
        public static HostData RemoteRoom(string gameType, string gameName, string comment, string ip = null, int port = 8080, int playerLimit = 32)
        {
            var room = new HostData
            {
                gameType = gameType,
                gameName = gameName,
                comment = comment,
                ip = new[] { ip ?? "10.0.0." + (MasterServer.RemoteCount + 2) },
                port = port,
                connectedPlayers = 1,
                playerLimit = playerLimit,
                remote = true
            };
            MasterServer.AddRemote(room);
            return room;
        }

        // The remote server the local client joined goes away: OnDisconnectedFromServer(info).
        public static void RemoteServerDisconnects(NetworkDisconnection info = NetworkDisconnection.LostConnection)
        {
            Network.ServerDisconnects(info);
        }

        // A remote peer's RPC reaching this peer: the [RPC] method of that name on the scripts of each active object
        // holding a NetworkView. Returns how many objects received it.
        public static int RemoteRPC(string name, params object[] args)
        {
            var state = Network.peerType;
            if (state != NetworkPeerType.Server && state != NetworkPeerType.Client)
                throw new InvalidOperationException("RemoteRPC: the local peer is not connected.");
            args = args ?? new object[0];
            var seen = new HashSet<int>();
            var holders = Object.FindObjectsOfType(typeof(NetworkView)).Cast<NetworkView>()
                .Select(v => v.gameObject).Where(g => seen.Add(g.GetInstanceID())).ToList();
            int delivered = 0;
            foreach (var go in holders)
                if (go && NetworkView.Deliver(go, name, args)) delivered++;
            if (delivered == 0)
                Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to a NetworkView.");
            return delivered;
        }
    }
}

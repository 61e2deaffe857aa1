// Stand-in for Unity's NetworkPlayer: a peer of the in-process network by index ("0" is the server), with its address.
namespace UnityEngine
{
    public struct NetworkPlayer
    {
        internal int index;
        readonly string ip;
        readonly int portNumber;

        internal NetworkPlayer(int index, string ip, int port)
        {
            this.index = index;
            this.ip = ip;
            portNumber = port;
        }

        public string ipAddress { get { return ip ?? ""; } }

        public int port { get { return portNumber; } }

        public override string ToString() { return index.ToString(); }

        public override bool Equals(object other) { return other is NetworkPlayer && ((NetworkPlayer)other).index == index; }

        public override int GetHashCode() { return index.GetHashCode(); }

        public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }

        public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
    }
}

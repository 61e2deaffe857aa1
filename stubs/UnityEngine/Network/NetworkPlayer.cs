// Stand-in for Unity's NetworkPlayer: a peer of the in-process network by index ("0" is the server), with its address.
namespace UnityEngine
{
    public struct NetworkPlayer
    {
        internal int index;
        readonly string ip;

        internal NetworkPlayer(int index, string ip)
        {
            this.index = index;
            this.ip = ip;
        }

        public string ipAddress { get { return ip ?? ""; } }

        public override string ToString() { return index.ToString(); }

        public override bool Equals(object other) { return other is NetworkPlayer && ((NetworkPlayer)other).index == index; }

        public override int GetHashCode() { return index.GetHashCode(); }

        public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }

        public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
    }
}

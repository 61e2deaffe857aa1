// Stand-in for Unity's NetworkView: RPC records what goes to the (host-played) remote peers and calls the [RPC] method here when the mode includes this peer.
using System;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public sealed class NetworkView : Behaviour
    {
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            args = args ?? new object[0];
            var state = Network.peerType;
            if (state != NetworkPeerType.Server && state != NetworkPeerType.Client)
            {
                Debug.LogError("Can't send RPC function since no connection was started.");
                return;
            }
            bool server = state == NetworkPeerType.Server;
            bool buffered = mode == RPCMode.OthersBuffered || mode == RPCMode.AllBuffered;
            bool toSelf = mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && server);
            bool toRemote = !server || (mode != RPCMode.Server && (Network.connections.Length > 0 || buffered));
            if (toRemote) Network.sentRPCs.Add(new UnityHost.RPCCall(name, mode, (object[])args.Clone(), this));
            if (toSelf && !Deliver(gameObject, name, args))
                Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + gameObject.name + "'");
        }

        internal override void EngineUpdate() { Network.FrameUpdate(); }

        // Calls the first [RPC] method of that name among the object's scripts (Unity calls only one); false if none has it.
        internal static bool Deliver(GameObject go, string name, object[] args)
        {
            foreach (var c in go.GetComponents(typeof(MonoBehaviour)))
            {
                var m = FindRpc(c.GetType(), name);
                if (m == null) continue;
                var parameters = m.GetParameters();
                if (parameters.Length != args.Length)
                {
                    Debug.LogError("Sending RPC '" + name + "' failed because the number of supplied parameters doesn't match the rpc declaration.");
                    return true;
                }
                var values = new object[args.Length];
                for (int i = 0; i < args.Length; i++) values[i] = Convert(args[i], parameters[i].ParameterType);
                try { m.Invoke(c, values); }
                catch (TargetInvocationException e) { Engine.ScriptError(c.GetType().Name + "." + name, e.InnerException); }
                return true;
            }
            return false;
        }

        static MethodInfo FindRpc(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && Attribute.IsDefined(m, typeof(RPC), true)) return m;
            return null;
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value) || !(value is IConvertible)) return value;
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}

// Stand-in for Unity 3's legacy networking (Network, NetworkView, RPC, BitStream, MasterServer).
// The game's server and the master server are not rebuilt: this is a plain in-process stand-in.
// This process can be the server; a host that it registered with MasterServer can be found and
// joined; RPCs reach the [RPC] methods of the view's object here for every mode that includes this
// process. MasterServer.ipAddress and port are kept and never contacted.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// In-process imitation of Unity's legacy networking. NetworkView.RPC passes calls to
    /// Network.Deliver, which finds matching [RPC] methods on the view's object by reflection and
    /// invokes them. Network keeps a single peer state that every call shares, and it joins only
    /// hosts that MasterServer.RegisterHost has listed. Synchronize copies state from one view to
    /// another by writing and then reading the same BitStream value list.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class RPC : Attribute { }

    public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }
    public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }
    public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }
    public enum NetworkStateSynchronization { Off = 0, ReliableDeltaCompressed = 1, Unreliable = 2 }
    public enum NetworkConnectionError
    {
        NoError = 0, RSAPublicKeyMismatch = 21, InvalidPassword = 23, ConnectionFailed = 15, TooManyConnectedPlayers = 18,
        ConnectionBanned = 22, AlreadyConnectedToServer = 16, AlreadyConnectedToAnotherServer = -1, CreateSocketOrThreadFailure = -2,
        IncorrectParameters = -3, EmptyConnectTarget = -4, InternalDirectConnectFailed = -5, NATTargetNotConnected = 69,
        NATTargetConnectionLost = 71, NATPunchthroughFailed = 73
    }
    public enum ConnectionTesterStatus
    {
        Error = -2, Undetermined = -1, PrivateIPNoNATPunchthrough = 0, PrivateIPHasNATPunchThrough = 1,
        PublicIPIsConnectable = 2, PublicIPPortBlocked = 3, PublicIPNoServerStarted = 4,
        LimitedNATPunchthroughPortRestricted = 5, LimitedNATPunchthroughSymmetric = 6,
        NATpunchthroughFullCone = 7, NATpunchthroughAddressRestrictedCone = 8
    }
    public enum MasterServerEvent { RegistrationFailedGameName = 0, RegistrationFailedGameType = 1, RegistrationFailedNoServer = 2, RegistrationSucceeded = 3, HostListReceived = 4 }

    public struct NetworkPlayer
    {
        internal int index;
        public NetworkPlayer(int index) { this.index = index; }
        public string ipAddress { get { return "127.0.0.1"; } }
        /// <summary>
        /// Every player reports this process's listen port here, while Unity gives each player's
        /// own port.
        /// </summary>
        public int port { get { return Network.listenPort; } }
        public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
        public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
        public override bool Equals(object o) { return o is NetworkPlayer p && p.index == index; }
        public override int GetHashCode() { return index; }
        public override string ToString() { return index.ToString(); }
    }

    public struct NetworkViewID
    {
        internal int id;
        internal NetworkPlayer ownerP;
        public static NetworkViewID unassigned { get { return new NetworkViewID(); } }
        public NetworkPlayer owner { get { return ownerP; } }
        public bool isMine { get { return ownerP == Network.player; } }
        public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id; }
        public static bool operator !=(NetworkViewID a, NetworkViewID b) { return a.id != b.id; }
        public override bool Equals(object o) { return o is NetworkViewID v && v.id == id; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return "ViewID " + id; }
    }

    public struct NetworkMessageInfo
    {
        internal NetworkPlayer senderP;
        internal double time;
        internal NetworkView view;
        public NetworkPlayer sender { get { return senderP; } }
        public double timestamp { get { return time; } }
        public NetworkView networkView { get { return view; } }
    }

    public class BitStream
    {
        readonly List<object> values;
        int read;
        internal BitStream(bool writing, List<object> values) { isWriting = writing; this.values = values; }
        public bool isWriting { get; private set; }
        public bool isReading { get { return !isWriting; } }
        void Pass<T>(ref T v)
        {
            if (isWriting) values.Add(v);
            else if (read < values.Count) v = (T)values[read++];
        }
        public void Serialize(ref bool v) { Pass(ref v); }
        public void Serialize(ref char v) { Pass(ref v); }
        public void Serialize(ref short v) { Pass(ref v); }
        public void Serialize(ref int v) { Pass(ref v); }
        public void Serialize(ref float v) { Pass(ref v); }
        /// <summary>
        /// maxDelta is ignored in this and the other maxDelta overloads. In Unity, a change smaller
        /// than maxDelta is not sent.
        /// </summary>
        public void Serialize(ref float v, float maxDelta) { Pass(ref v); }
        public void Serialize(ref Vector3 v) { Pass(ref v); }
        public void Serialize(ref Vector3 v, float maxDelta) { Pass(ref v); }
        public void Serialize(ref Quaternion v) { Pass(ref v); }
        public void Serialize(ref Quaternion v, float maxDelta) { Pass(ref v); }
        public void Serialize(ref NetworkViewID v) { Pass(ref v); }
        public void Serialize(ref NetworkPlayer v) { Pass(ref v); }
    }

    public class NetworkView : Behaviour
    {
        [NonSerialized] internal NetworkViewID id = Network.NewViewID(Network.creator ?? Network.player);
        public int group;
        public Component observed;
        public NetworkStateSynchronization stateSynchronization = NetworkStateSynchronization.ReliableDeltaCompressed;
        public NetworkViewID viewID { get { return id; } set { id = value; } }
        public bool isMine { get { return id.isMine; } }
        public NetworkPlayer owner { get { return id.owner; } }

        public void RPC(string name, RPCMode mode, params object[] args)
        {
            if (mode == RPCMode.Others || mode == RPCMode.OthersBuffered) return;
            if (mode == RPCMode.Server && Network.isClient) return;
            Network.Deliver(this, name, args ?? new object[0]);
        }
        public void RPC(string name, NetworkPlayer target, params object[] args)
        {
            if (target == Network.player) Network.Deliver(this, name, args ?? new object[0]);
        }
        /// <summary>
        /// Empty in this stub, so a view's scope never changes. In Unity, this decides whether the
        /// view's updates go to that player.
        /// </summary>
        public void SetScope(NetworkPlayer p, bool relevancy) { }
        public static NetworkView Find(NetworkViewID id) { return Scene.FindAll(typeof(NetworkView)).Cast<NetworkView>().FirstOrDefault(v => v.id == id); }
    }

    public class HostData
    {
        public bool useNat;
        public string gameType, gameName, comment, guid;
        public int connectedPlayers, playerLimit, port;
        public string[] ip;
        public bool passwordProtected;
        internal string password = "";
    }

    public static class Network
    {
        static int nextViewID, nextPlayer;
        static NetworkPlayer me;
        static HostData joined;
        internal static NetworkPlayer? creator;
        internal static int listenPort;
        public static NetworkPeerType peerType { get; private set; }
        public static NetworkPlayer player { get { return me; } }
        public static bool isServer { get { return peerType == NetworkPeerType.Server; } }
        public static bool isClient { get { return peerType == NetworkPeerType.Client; } }
        public static string incomingPassword = "";
        public static int maxConnections;
        public static float sendRate = 15f;
        public static bool isMessageQueueRunning = true;
        public static bool useNat;
        public static int minimumAllocatableViewIDs = 100;
        /// <summary>
        /// Local real time since startup. Unity's network time is synchronised with the server
        /// across peers.
        /// </summary>
        public static double time { get { return Time.realtimeSinceStartup; } }
        /// <summary>
        /// Gives only this process's own player. In Unity, a server lists its connected clients and
        /// a client lists the server.
        /// </summary>
        public static NetworkPlayer[] connections { get { return peerType == NetworkPeerType.Disconnected ? new NetworkPlayer[0] : new[] { me }; } }
        public static string proxyIP, natFacilitatorIP, connectionTesterIP;
        public static int proxyPort, natFacilitatorPort, connectionTesterPort;

        internal static void Reset()
        {
            peerType = NetworkPeerType.Disconnected; me = new NetworkPlayer(0); nextPlayer = 0; joined = null;
            incomingPassword = ""; MasterServer.Reset(); Physics.Reset();
        }
        internal static NetworkViewID NewViewID(NetworkPlayer owner) { return new NetworkViewID { id = ++nextViewID, ownerP = owner }; }
        public static NetworkViewID AllocateViewID() { return NewViewID(me); }

        static void Broadcast(string message, object arg)
        {
            foreach (var g in Scene.Live()) g.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        public static NetworkConnectionError InitializeServer(int connections, int listenPort) { return InitializeServer(connections, listenPort, false); }
        public static NetworkConnectionError InitializeServer(int connections, int port, bool nat)
        {
            if (peerType != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToServer;
            maxConnections = connections; listenPort = port; useNat = nat;
            peerType = NetworkPeerType.Server;
            me = new NetworkPlayer(0);
            Broadcast("OnServerInitialized", null);
            return NetworkConnectionError.NoError;
        }

        public static NetworkConnectionError Connect(HostData host) { return Connect(host, ""); }
        public static NetworkConnectionError Connect(HostData host, string password) { return Join(MasterServer.Find(host.ip, host.port), password); }
        public static NetworkConnectionError Connect(string[] ips, int port) { return Connect(ips, port, ""); }
        public static NetworkConnectionError Connect(string[] ips, int port, string password) { return Join(MasterServer.Find(ips, port), password); }
        public static NetworkConnectionError Connect(string ip, int port) { return Connect(new[] { ip }, port, ""); }
        public static NetworkConnectionError Connect(string ip, int port, string password) { return Connect(new[] { ip }, port, password); }

        static NetworkConnectionError Join(HostData host, string password)
        {
            if (peerType == NetworkPeerType.Client) return NetworkConnectionError.AlreadyConnectedToServer;
            var error = host == null ? NetworkConnectionError.ConnectionFailed
                : host.password != (password ?? "") ? NetworkConnectionError.InvalidPassword
                : host.connectedPlayers >= host.playerLimit ? NetworkConnectionError.TooManyConnectedPlayers
                : NetworkConnectionError.NoError;
            if (error != NetworkConnectionError.NoError) { Broadcast("OnFailedToConnect", error); return NetworkConnectionError.NoError; }
            host.connectedPlayers++;
            joined = host;
            peerType = NetworkPeerType.Client;
            me = new NetworkPlayer(++nextPlayer);
            Broadcast("OnConnectedToServer", null);
            return NetworkConnectionError.NoError;
        }

        public static void Disconnect() { Disconnect(200); }
        public static void Disconnect(int timeout)
        {
            if (peerType == NetworkPeerType.Disconnected) return;
            if (joined != null) { joined.connectedPlayers--; joined = null; }
            if (isServer) MasterServer.UnregisterHost();
            Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
            peerType = NetworkPeerType.Disconnected;
        }
        internal static void LoseConnection()
        {
            if (joined != null) { joined.connectedPlayers--; joined = null; }
            peerType = NetworkPeerType.Disconnected;
            Broadcast("OnDisconnectedFromServer", NetworkDisconnection.LostConnection);
        }
        /// <summary>
        /// Does nothing here, while Unity drops that player's connection.
        /// </summary>
        public static void CloseConnection(NetworkPlayer p, bool sendDisconnectionNotification) { }

        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) { return InstantiateFor(me, prefab, position, rotation, group); }
        internal static Object InstantiateFor(NetworkPlayer owner, Object prefab, Vector3 position, Quaternion rotation, int group)
        {
            creator = owner;
            Object copy;
            try { copy = Object.Instantiate(prefab, position, rotation); }
            finally { creator = null; }
            var g = copy as GameObject ?? ((Component)copy).gameObject;
            foreach (var v in g.GetComponentsInChildren<NetworkView>(true)) v.group = group;
            g.SendMessage("OnNetworkInstantiate", new NetworkMessageInfo { senderP = owner, time = time, view = g.GetComponent<NetworkView>() }, SendMessageOptions.DontRequireReceiver);
            return copy;
        }
        public static void Destroy(GameObject g) { Object.Destroy(g); }
        public static void Destroy(NetworkViewID id) { var v = NetworkView.Find(id); if (v != null) Object.Destroy(v.gameObject); }
        public static void DestroyPlayerObjects(NetworkPlayer p)
        {
            foreach (var v in Scene.FindAll(typeof(NetworkView)).Cast<NetworkView>().ToList())
                if (v.owner == p && v.id.id != 0) Object.Destroy(v.gameObject);
        }
        /// <summary>
        /// This call and the ones below it are empty here. In Unity they remove buffered RPCs, set
        /// the level prefix, and turn sending or receiving on or off per group.
        /// </summary>
        public static void RemoveRPCs(NetworkPlayer p) { }
        public static void RemoveRPCs(NetworkPlayer p, int group) { }
        public static void RemoveRPCs(NetworkViewID id) { }
        public static void RemoveRPCsInGroup(int group) { }
        public static void SetLevelPrefix(int prefix) { }
        public static void SetSendingEnabled(int group, bool enabled) { }
        public static void SetReceivingEnabled(NetworkPlayer p, int group, bool enabled) { }
        /// <summary>
        /// Always PublicIPIsConnectable here. Unity runs a real test that can report other results,
        /// and reports Undetermined while the test is still running.
        /// </summary>
        public static ConnectionTesterStatus TestConnection() { return ConnectionTesterStatus.PublicIPIsConnectable; }
        public static ConnectionTesterStatus TestConnection(bool forceTest) { return ConnectionTesterStatus.PublicIPIsConnectable; }
        public static ConnectionTesterStatus TestConnectionNAT() { return ConnectionTesterStatus.PublicIPIsConnectable; }
        /// <summary>
        /// Fixed at false here, while Unity checks whether the machine has a public address.
        /// </summary>
        public static bool HavePublicAddress() { return false; }

        // Calls the [RPC] methods of that name on the view's object, here.
        internal static void Deliver(NetworkView view, string name, object[] args)
        {
            if (view.destroyed) return;
            bool found = false;
            foreach (var c in view.gameObject.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                for (var t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.IsDefined(typeof(RPC), true));
                    if (m == null) continue;
                    found = true;
                    var ps = m.GetParameters();
                    var call = new object[ps.Length];
                    bool ok = true;
                    for (int i = 0; i < ps.Length; i++)
                    {
                        if (i == args.Length && ps[i].ParameterType == typeof(NetworkMessageInfo)) { call[i] = new NetworkMessageInfo { senderP = me, time = time, view = view }; continue; }
                        if (i >= args.Length || args[i] == null || !ps[i].ParameterType.IsInstanceOfType(args[i])) { ok = false; break; }
                        call[i] = args[i];
                    }
                    if (!ok || args.Length > ps.Length) { Debug.LogError("Sending RPC '" + name + "' failed because the number or types of parameters does not match the function."); break; }
                    Scene.Invoke(mb, m, call);
                    break;
                }
            }
            if (!found) Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + view.gameObject.name + "'");
        }

        internal static void Synchronize(NetworkView from, NetworkView to)
        {
            var values = new List<object>();
            var info = new NetworkMessageInfo { senderP = from.owner, time = time, view = from };
            Serialize(from, new BitStream(true, values), info);
            Serialize(to, new BitStream(false, values), info);
        }
        static void Serialize(NetworkView v, BitStream s, NetworkMessageInfo info)
        {
            var target = v.observed as MonoBehaviour;
            foreach (var mb in target != null ? new[] { target } : v.GetComponents<MonoBehaviour>())
            {
                var m2 = mb.GetType().GetMethod("OnSerializeNetworkView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m2 != null) Scene.Invoke(mb, m2, new object[] { s, info });
            }
        }
    }

    public static class MasterServer
    {
        public static string ipAddress = "127.0.0.1";
        public static int port = 23466;
        public static int updateRate;
        public static bool dedicatedServer;
        internal static readonly List<HostData> hosts = new List<HostData>();
        static HostData mine;
        static string requested;

        internal static void Reset() { hosts.Clear(); mine = null; requested = null; }
        internal static HostData Find(string[] ip, int port)
        {
            return hosts.FirstOrDefault(h => h.port == port && ip != null && h.ip.Intersect(ip).Any());
        }

        public static void RegisterHost(string gameType, string gameName) { RegisterHost(gameType, gameName, ""); }
        public static void RegisterHost(string gameType, string gameName, string comment)
        {
            if (!Network.isServer) { Broadcast(MasterServerEvent.RegistrationFailedNoServer); return; }
            if (mine != null) hosts.Remove(mine);
            mine = new HostData
            {
                gameType = gameType, gameName = gameName, comment = comment, useNat = Network.useNat,
                connectedPlayers = 1, playerLimit = Network.maxConnections + 1, port = Network.listenPort,
                ip = new[] { "127.0.0.1" }, password = Network.incomingPassword ?? "",
                passwordProtected = !string.IsNullOrEmpty(Network.incomingPassword), guid = Guid.NewGuid().ToString()
            };
            hosts.Add(mine);
            Broadcast(MasterServerEvent.RegistrationSucceeded);
        }
        public static void UnregisterHost() { if (mine != null) hosts.Remove(mine); mine = null; }
        /// <summary>
        /// The host list counts as received at once here. In Unity, the reply arrives later from
        /// the master server.
        /// </summary>
        public static void RequestHostList(string gameType) { requested = gameType; Broadcast(MasterServerEvent.HostListReceived); }
        public static HostData[] PollHostList() { return hosts.Where(h => h.gameType == requested).ToArray(); }
        public static void ClearHostList() { requested = null; }
        static void Broadcast(MasterServerEvent e)
        {
            foreach (var g in Scene.Live()) g.SendMessage("OnMasterServerEvent", e, SendMessageOptions.DontRequireReceiver);
        }
    }
}

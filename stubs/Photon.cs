// Stand-in for Photon PUN classic (Exit Games' Photon Unity Networking, ~1.25, 2014) and its
// ExitGames.Client.Photon.Hashtable. It is not the real library: there is no network and no Photon server. The
// "server" is in this process (PhotonServer: the rooms, their properties and players); the only players besides
// the local one are the ones a test (or a try) adds through PhotonServer. RPCs sent are recorded, not run elsewhere.
//
// Delivery: as in PUN, the answers of the server arrive later, not inside the call. Every operation (connect, join,
// create, leave, disconnect) and every PhotonServer event (remote player joins/leaves, RPC or serialized state from
// the other player) is queued, stamped with Time.frameCount, and carried out on a later frame by the hidden
// "PhotonMono" object (PhotonHandler, kept across levels, made on first use): its Update runs, in order, what was
// queued before the current frame and sends the Photon messages as PUN does (SendMessage, no receiver required, to
// every GameObject that has a MonoBehaviour). Meanwhile the state shows the step in progress (Connecting, Joining,
// Leaving, Disconnecting).
// The same Update serializes the views, as PUN does: every 0.1 s (PhotonServer.SendInterval, of Time.time), while in a
// room with someone else and this client controls the views (a scene view belongs to the master client), each
// PhotonView's observed component gets OnPhotonSerializeView with a writing stream, kept in view.lastWritten.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object> { }
}

public enum PhotonTargets { Others }
public enum PeerState { PeerCreated, Connecting, JoinedLobby, Joining, Joined, Leaving, Disconnecting, Disconnected }
public enum LobbyType : byte { Default = 0, SqlLobby = 2 }
public enum MatchmakingMode : byte { FillRoom = 0 }

public class RoomOptions
{
    public bool isVisible = true;
    public bool isOpen = true;
    public int maxPlayers;
    public ExitGames.Client.Photon.Hashtable customRoomProperties;
    public string[] customRoomPropertiesForLobby;
}

public class TypedLobby
{
    public string Name;
    public LobbyType Type;
    public TypedLobby(string name, LobbyType type) { Name = name; Type = type; }
}

public class PhotonPlayer
{
    internal int ID;
    public string name;
    internal readonly bool isLocal;
    public PhotonPlayer(bool isLocal, string name) { this.isLocal = isLocal; this.name = name; }
    public bool isMasterClient => PhotonServer.CurrentRoom != null && PhotonServer.CurrentRoom.master == this;
}

public class PhotonMessageInfo
{
    public readonly double timestamp;
    public PhotonMessageInfo(double timestamp) { this.timestamp = timestamp; }
}

public class PhotonStream
{
    public List<object> data;
    readonly bool write;
    int index;
    public PhotonStream(bool write, IEnumerable<object> values) { this.write = write; data = values == null ? new List<object>() : new List<object>(values); }
    public bool isWriting => write;
    public void SendNext(object obj) => data.Add(obj);
    public object ReceiveNext() => data[index++];
}

public class PhotonView : MonoBehaviour
{
    public Component observed;
    public PhotonStream lastWritten;   // the last stream this view wrote (the master's state packet)

    public static PhotonView Get(Component component) => component.GetComponent<PhotonView>();

    // Recorded in PhotonServer.SentRPCs (the game sends only to Others: nothing runs here).
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        PhotonServer.SentRPCs.Add((this, methodName, target, parameters));
    }

    // Calls the [RPC] methods of that name and arity on every MonoBehaviour of this view's GameObject.
    internal void ExecuteRPC(string methodName, object[] args)
    {
        foreach (var mb in GetComponents<MonoBehaviour>())
        {
            var m = PhotonServer.FindMethod(mb.GetType(), methodName, args.Length);
            if (m != null && m.GetCustomAttributes(typeof(UnityEngine.RPC), true).Length > 0) m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    internal void Serialize(PhotonStream stream, PhotonMessageInfo info)
    {
        var m = observed == null ? null : PhotonServer.FindMethod(observed.GetType(), "OnPhotonSerializeView", 2);
        if (m != null) m.Invoke(observed, BindingFlags.DoNotWrapExceptions, null, new object[] { stream, info }, null);
    }
}

public static class PhotonNetwork
{
    internal static PeerState state = PeerState.PeerCreated;

    public static PeerState connectionStateDetailed => state;
    public static bool connected => state == PeerState.JoinedLobby || state == PeerState.Joining || state == PeerState.Joined || state == PeerState.Leaving;
    public static bool isMasterClient => PhotonServer.LocalPlayer.isMasterClient;
    public static PhotonPlayer[] playerList => PhotonServer.CurrentRoom == null ? new PhotonPlayer[0] : PhotonServer.CurrentRoom.players.ToArray();
    public static double time => Time.time;

    // Connects and joins the default lobby (PUN's autoJoinLobby).
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connected || state == PeerState.Connecting) return false;
        state = PeerState.Connecting;
        PhotonServer.Enqueue(() =>
        {
            if (state != PeerState.Connecting) return;
            state = PeerState.JoinedLobby;
            PhotonServer.SendMessageToScripts("OnConnectedToPhoton");
            PhotonServer.SendMessageToScripts("OnJoinedLobby");
        });
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (state != PeerState.JoinedLobby) return false;
        state = PeerState.Joining;
        PhotonServer.Enqueue(() =>
        {
            if (state != PeerState.Joining) return;
            if (PhotonServer.Rooms.Any(r => r.name == roomName)) { state = PeerState.JoinedLobby; PhotonServer.SendMessageToScripts("OnPhotonCreateRoomFailed"); return; }
            var room = new PhotonServer.Room
            {
                name = roomName, lobby = typedLobby, open = roomOptions.isOpen, visible = roomOptions.isVisible, maxPlayers = roomOptions.maxPlayers,
                customProperties = roomOptions.customRoomProperties ?? new ExitGames.Client.Photon.Hashtable(),
            };
            PhotonServer.Rooms.Add(room);
            PhotonServer.Enter(room);
            PhotonServer.SendMessageToScripts("OnCreatedRoom");
            PhotonServer.SendMessageToScripts("OnJoinedRoom");
        });
        return true;
    }

    // Joins an open, visible, not full room of that lobby whose properties match (expectedMaxPlayers 0 = any;
    // sqlLobbyFilter: conditions "KEY op VALUE" joined with AND, op one of = <> != < > <= >=).
    public static bool JoinRandomRoom(ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter)
    {
        if (state != PeerState.JoinedLobby) return false;
        state = PeerState.Joining;
        PhotonServer.Enqueue(() =>
        {
            if (state != PeerState.Joining) return;
            var room = PhotonServer.Rooms.FirstOrDefault(r => r.open && r.visible && !r.full && PhotonServer.SameLobby(r.lobby, typedLobby)
                && (expectedMaxPlayers == 0 || r.maxPlayers == expectedMaxPlayers)
                && (expectedCustomRoomProperties == null || expectedCustomRoomProperties.All(kv => r.customProperties.TryGetValue(kv.Key, out var v) && Equals(v, kv.Value)))
                && PhotonServer.SqlMatch(r, sqlLobbyFilter));
            if (room == null) { state = PeerState.JoinedLobby; PhotonServer.SendMessageToScripts("OnPhotonRandomJoinFailed"); return; }
            PhotonServer.Enter(room);
            PhotonServer.SendMessageToScripts("OnJoinedRoom");
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (state != PeerState.JoinedLobby) return false;
        state = PeerState.Joining;
        PhotonServer.Enqueue(() =>
        {
            if (state != PeerState.Joining) return;
            var room = PhotonServer.Rooms.FirstOrDefault(r => r.name == roomName && r.open && !r.full);
            if (room == null) { state = PeerState.JoinedLobby; PhotonServer.SendMessageToScripts("OnPhotonJoinRoomFailed"); return; }
            PhotonServer.Enter(room);
            PhotonServer.SendMessageToScripts("OnJoinedRoom");
        });
        return true;
    }

    // Leaves the room, then is back in the lobby (unless a Disconnect came meanwhile).
    public static bool LeaveRoom()
    {
        if (state != PeerState.Joined && state != PeerState.Joining) return false;
        state = PeerState.Leaving;
        PhotonServer.Enqueue(() =>
        {
            PhotonServer.LeaveCurrentRoom();
            PhotonServer.SendMessageToScripts("OnLeftRoom");
            if (state != PeerState.Leaving) return;
            state = PeerState.JoinedLobby;
            PhotonServer.SendMessageToScripts("OnJoinedLobby");
        });
        return true;
    }

    public static void Disconnect()
    {
        if (state == PeerState.PeerCreated || state == PeerState.Disconnected || state == PeerState.Disconnecting) return;
        state = PeerState.Disconnecting;
        PhotonServer.Enqueue(() =>
        {
            PhotonServer.LeaveCurrentRoom();
            state = PeerState.Disconnected;
            PhotonServer.SendMessageToScripts("OnDisconnectedFromPhoton");
        });
    }

    // Nothing is instantiated or buffered over the network here: nothing to remove.
    public static void DestroyPlayerObjects(PhotonPlayer targetPlayer) { }
    public static void RemoveRPCs(PhotonPlayer targetPlayer) { }
}

// Test-side controls of the in-process server (not part of PUN).
public static class PhotonServer
{
    public class Room
    {
        public string name;
        public TypedLobby lobby;
        public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();
        public bool open = true, visible = true;
        public int maxPlayers;                       // 0 = no limit
        public readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
        public PhotonPlayer master;
        internal int lastActorId;
        public bool full => maxPlayers > 0 && players.Count >= maxPlayers;
    }

    internal static readonly List<Room> Rooms = new List<Room>();
    public static Room CurrentRoom { get; private set; }
    internal static PhotonPlayer LocalPlayer { get; private set; } = new PhotonPlayer(true, "");
    public static readonly List<(PhotonView view, string method, PhotonTargets target, object[] args)> SentRPCs = new List<(PhotonView, string, PhotonTargets, object[])>();
    const float SendInterval = 0.1f;

    static readonly Queue<(int frame, System.Action action)> queue = new Queue<(int, System.Action)>();
    static PhotonHandler handler;
    static float nextSend;

    // A room for two made by another player (its master), for JoinRandomRoom / JoinRoom to find.
    public static Room AddRoom(string name, ExitGames.Client.Photon.Hashtable customProperties = null, TypedLobby lobby = null)
    {
        var room = new Room { name = name, lobby = lobby, maxPlayers = 2, customProperties = customProperties ?? new ExitGames.Client.Photon.Hashtable() };
        var master = new PhotonPlayer(false, "Remote") { ID = ++room.lastActorId };
        room.players.Add(master);
        room.master = master;
        Rooms.Add(room);
        return room;
    }

    // Another player joins the room this client is in (queued): playerList grows, OnPhotonPlayerConnected(player).
    // The room's size limit is not applied, so a test can also make a third player arrive.
    public static PhotonPlayer RemoteJoins(string name = "Remote")
    {
        var player = new PhotonPlayer(false, name);
        Enqueue(() =>
        {
            if (CurrentRoom == null) return;
            player.ID = ++CurrentRoom.lastActorId;
            CurrentRoom.players.Add(player);
            SendMessageToScripts("OnPhotonPlayerConnected", player);
        });
        return player;
    }

    // The last other player in the room leaves (queued): OnPhotonPlayerDisconnected(player);
    // if it was the master, this client becomes the master (OnMasterClientSwitched).
    public static void RemoteLeaves()
    {
        Enqueue(() =>
        {
            var p = CurrentRoom?.players.LastOrDefault(x => !x.isLocal);
            if (CurrentRoom == null || p == null || !CurrentRoom.players.Remove(p)) return;
            bool wasMaster = CurrentRoom.master == p;
            if (wasMaster) CurrentRoom.master = CurrentRoom.players[0];
            SendMessageToScripts("OnPhotonPlayerDisconnected", p);
            if (wasMaster) SendMessageToScripts("OnMasterClientSwitched", CurrentRoom.master);
        });
    }

    // An RPC from the other player arrives (queued): the [RPC] methods of that name run on every PhotonView's GameObject.
    public static void ReceiveRPC(string methodName, params object[] args)
    {
        Enqueue(() => { foreach (PhotonView v in Object.FindObjectsOfType(typeof(PhotonView))) v.ExecuteRPC(methodName, args); });
    }

    // A state packet from the view's owner arrives (queued): each PhotonView's observed component gets
    // OnPhotonSerializeView with a reading stream of these values, timestamp default = PhotonNetwork.time on arrival.
    public static void ReceiveSerialize(IEnumerable<object> values, double? timestamp = null)
    {
        var copy = new List<object>(values);
        Enqueue(() =>
        {
            foreach (PhotonView v in Object.FindObjectsOfType(typeof(PhotonView)))
                v.Serialize(new PhotonStream(false, copy), new PhotonMessageInfo(timestamp ?? PhotonNetwork.time));
        });
    }

    public static void Reset()
    {
        Rooms.Clear();
        CurrentRoom = null;
        LocalPlayer = new PhotonPlayer(true, "");
        SentRPCs.Clear();
        queue.Clear();
        if (handler != null) Object.Destroy(handler.gameObject);
        handler = null;
        nextSend = 0;
        PhotonNetwork.state = PeerState.PeerCreated;
    }

    internal static void Enqueue(System.Action action)
    {
        if (handler == null)
        {
            var go = new GameObject("PhotonMono");
            Object.DontDestroyOnLoad(go);
            handler = go.AddComponent<PhotonHandler>();
        }
        queue.Enqueue((Time.frameCount, action));
    }

    internal static void Update()
    {
        while (queue.Count > 0 && queue.Peek().frame < Time.frameCount) queue.Dequeue().action();
        if (Time.time < nextSend) return;
        nextSend = Time.time + SendInterval;
        if (PhotonNetwork.state != PeerState.Joined || !PhotonNetwork.isMasterClient || CurrentRoom.players.Count < 2) return;
        foreach (PhotonView v in Object.FindObjectsOfType(typeof(PhotonView)))
        {
            var stream = new PhotonStream(true, null);
            v.Serialize(stream, new PhotonMessageInfo(PhotonNetwork.time));
            v.lastWritten = stream;
        }
    }

    internal static void Enter(Room room)
    {
        LocalPlayer.ID = ++room.lastActorId;
        room.players.Add(LocalPlayer);
        if (room.master == null) room.master = LocalPlayer;
        CurrentRoom = room;
        PhotonNetwork.state = PeerState.Joined;
    }

    internal static void LeaveCurrentRoom()
    {
        if (CurrentRoom == null) return;
        CurrentRoom.players.Remove(LocalPlayer);
        if (CurrentRoom.players.Count == 0) Rooms.Remove(CurrentRoom);
        else if (CurrentRoom.master == LocalPlayer) CurrentRoom.master = CurrentRoom.players[0];
        CurrentRoom = null;
        LocalPlayer.ID = -1;
    }

    internal static bool SameLobby(TypedLobby a, TypedLobby b) => (a?.Name ?? "") == (b?.Name ?? "") && (a?.Type ?? LobbyType.Default) == (b?.Type ?? LobbyType.Default);

    internal static bool SqlMatch(Room room, string sql)
    {
        if (string.IsNullOrWhiteSpace(sql)) return true;
        foreach (var cond in Regex.Split(sql.Trim(), @"\s+AND\s+", RegexOptions.IgnoreCase))
        {
            var m = Regex.Match(cond.Trim(), @"^(\w+)\s*(<>|!=|<=|>=|=|<|>)\s*'?(.*?)'?$");
            if (!m.Success || !room.customProperties.TryGetValue(m.Groups[1].Value, out var value) || value == null) return false;
            string have = System.Convert.ToString(value, CultureInfo.InvariantCulture), want = m.Groups[3].Value;
            int c = double.TryParse(have, NumberStyles.Float, CultureInfo.InvariantCulture, out var h) && double.TryParse(want, NumberStyles.Float, CultureInfo.InvariantCulture, out var w)
                ? h.CompareTo(w) : string.CompareOrdinal(have, want);
            bool ok = m.Groups[2].Value switch { "=" => c == 0, "<>" or "!=" => c != 0, "<" => c < 0, ">" => c > 0, "<=" => c <= 0, _ => c >= 0 };
            if (!ok) return false;
        }
        return true;
    }

    // Sends a Photon message as PUN does: SendMessage (no receiver required) to every GameObject that has a MonoBehaviour.
    internal static void SendMessageToScripts(string message, object arg = null)
    {
        var objects = new List<GameObject>();
        foreach (MonoBehaviour mb in Object.FindObjectsOfType(typeof(MonoBehaviour)))
            if (!objects.Contains(mb.gameObject)) objects.Add(mb.gameObject);
        foreach (var go in objects) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
    }

    internal static MethodInfo FindMethod(System.Type type, string name, int arity)
    {
        for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == name && m.GetParameters().Length == arity) return m;
        return null;
    }
}

// PUN's hidden "PhotonMono" object: runs the queued server answers and the view serialization each frame.
public class PhotonHandler : MonoBehaviour
{
    void Update() => PhotonServer.Update();
}

// Stand-in for the Unity engine's legacy networking: one peer per process, over TCP on 127.0.0.1.
// The server relays RPCs by mode and keeps the buffered ones for late joiners; Network.Instantiate
// goes by prefab name; observed views are synced through OnSerializeNetworkView.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UnityEngine
{
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
	public enum RPCMode { Server, Others, All, OthersBuffered = 5, AllBuffered = 6 }
	public enum NetworkConnectionError { NoError, ConnectionFailed = 15, TooManyConnectedPlayers = 18, InvalidPassword = 23 }
	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }
	public enum ConnectionTesterStatus { Error = -2, Undetermined = -1, PublicIPIsConnectable = 2, PublicIPPortBlocked = 3, PublicIPNoServerStarted = 4, PrivateIPHasNATPunchThrough = 6 }

	public struct NetworkPlayer
	{
		internal int id;
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.id == b.id; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.id != b.id; }
		public override bool Equals(object o) { return o is NetworkPlayer && ((NetworkPlayer)o).id == id; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return id.ToString(); }
	}

	public struct NetworkMessageInfo
	{
		public NetworkPlayer sender;
		public NetworkView networkView;
	}

	public class NetworkView : Behaviour
	{
		public Component observed;
		internal int id;
		internal NetworkPlayer owner;
		public bool isMine { get { return owner == Network.player; } }
		public void RPC(string name, RPCMode mode, params object[] args) { Network.SendRpc(this, name, mode, args); }
	}

	/// <summary>The values an observed view writes or reads, in order.</summary>
	public class BitStream
	{
		internal BinaryWriter w;
		internal BinaryReader r;
		public bool isWriting { get { return w != null; } }
		public bool isReading { get { return r != null; } }
		/// <summary>
		/// Only Vector3 and Quaternion can be serialized in this stub, while Unity's BitStream also
		/// reads and writes bool, char, short, int, float, NetworkPlayer and NetworkViewID.
		/// </summary>
		public void Serialize(ref Vector3 v)
		{
			if (w != null) { w.Write(v.x); w.Write(v.y); w.Write(v.z); }
			else v = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
		}
		public void Serialize(ref Quaternion q)
		{
			if (w != null) { w.Write(q.x); w.Write(q.y); w.Write(q.z); w.Write(q.w); }
			else q = new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
		}
	}

	public static class Network
	{
		public static string natFacilitatorIP = "", connectionTesterIP = "", incomingPassword = "";
		public static int natFacilitatorPort, connectionTesterPort;
		public static NetworkPeerType peerType { get; private set; }
		public static NetworkPlayer player { get; private set; }
		public static bool isServer { get { return peerType == NetworkPeerType.Server; } }
		internal static int port, maxConnections;
		internal static int connectionsCount { get { return peers.Count(p => p.welcomed); } }

		class Peer
		{
			internal TcpClient tcp;
			internal NetworkPlayer player;
			internal bool welcomed;
			internal void Send(byte[] data)
			{
				try { lock (this) { NetworkStream s = tcp.GetStream(); s.Write(BitConverter.GetBytes(data.Length), 0, 4); s.Write(data, 0, data.Length); } }
				catch (Exception) { }
			}
		}

		static TcpListener listener;
		static List<Peer> peers = new List<Peer>();
		static ConcurrentQueue<Tuple<Peer, byte[]>> inbox = new ConcurrentQueue<Tuple<Peer, byte[]>>();
		static List<Tuple<Peer, object[]>> waiting = new List<Tuple<Peer, object[]>>();
		internal static List<Tuple<NetworkPlayer, string, byte[]>> buffer = new List<Tuple<NetworkPlayer, string, byte[]>>();
		static List<Tuple<GameObject, NetworkPlayer>> instantiated = new List<Tuple<GameObject, NetworkPlayer>>();
		static List<Action> events = new List<Action>();
		static int nextPlayer, nextView;

		/// <summary>
		/// The useNat argument is ignored, and the listener binds only the loopback address, while
		/// Unity listens on the machine's network interface, so only peers on this machine can
		/// connect.
		/// </summary>
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			try
			{
				listener = new TcpListener(IPAddress.Loopback, listenPort);
				listener.Start();
			}
			catch (SocketException)
			{
				Debug.Log("Failed to initialize network interface. Is the listen port already in use?");
				return NetworkConnectionError.ConnectionFailed;
			}
			TcpListener l = listener;
			new Thread(() =>
			{
				try { while (true) Listen(new Peer { tcp = l.AcceptTcpClient() }); }
				catch (Exception) { }
			}) { IsBackground = true }.Start();
			port = listenPort; maxConnections = connections; nextPlayer = 1; nextView = 1;
			peerType = NetworkPeerType.Server;
			player = new NetworkPlayer();
			events.Add(() => Engine.Broadcast("OnServerInitialized"));
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string ip, int remotePort, string password)
		{
			peerType = NetworkPeerType.Connecting;
			new Thread(() =>
			{
				Peer p = new Peer();
				try { p.tcp = new TcpClient(); p.tcp.Connect(IPAddress.Loopback, remotePort); }
				catch (Exception) { inbox.Enqueue(Tuple.Create(p, (byte[])null)); return; }
				p.Send(Pack("hello", password));
				Listen(p);
			}) { IsBackground = true }.Start();
			return NetworkConnectionError.NoError;
		}

		static void Listen(Peer p)
		{
			new Thread(() =>
			{
				try
				{
					BinaryReader r = new BinaryReader(p.tcp.GetStream());
					while (true)
					{
						int n = r.ReadInt32();
						byte[] data = r.ReadBytes(n);
						if (data.Length < n) throw new EndOfStreamException();
						inbox.Enqueue(Tuple.Create(p, data));
					}
				}
				catch (Exception) { inbox.Enqueue(Tuple.Create(p, (byte[])null)); }
			}) { IsBackground = true }.Start();
		}

		public static void Disconnect()
		{
			if (peerType == NetworkPeerType.Disconnected) return;
			Close();
			Engine.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		static void Close()
		{
			if (listener != null) listener.Stop();
			listener = null;
			foreach (Peer p in peers) p.tcp.Close();
			peers.Clear(); buffer.Clear(); waiting.Clear(); instantiated.Clear();
			peerType = NetworkPeerType.Disconnected;
			player = new NetworkPlayer();
			MasterServer.UnregisterHost();
		}

		internal static void Reset() { Close(); events.Clear(); incomingPassword = ""; while (inbox.TryDequeue(out _)) { } }

		/// <summary>
		/// The group argument is ignored, so every buffered RPC of that player is removed, while
		/// Unity removes only those sent in that group.
		/// </summary>
		public static void RemoveRPCs(NetworkPlayer p, int group) { buffer.RemoveAll(b => b.Item1 == p && b.Item2 == "rpc"); }

		public static void DestroyPlayerObjects(NetworkPlayer p)
		{
			foreach (var i in instantiated.Where(i => i.Item2 == p).ToList()) { Object.Destroy(i.Item1); instantiated.Remove(i); }
			buffer.RemoveAll(b => b.Item1 == p && b.Item2 == "inst");
			if (isServer) Relay(null, Pack("destroy", p.id));
		}

		/// <summary>
		/// The group argument is ignored here, and the prefab is looked up by name on each peer, so
		/// every peer must have a prefab of that name.
		/// </summary>
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			GameObject go = prefab as GameObject ?? ((Component)prefab).gameObject;
			int first = player.id * 1000 + nextView;
			nextView += go.transform.Hierarchy().Count();
			object[] msg = { "inst", go.name, position, rotation, first, player.id };
			GameObject made = Spawn(msg);
			Send(Pack(msg), "inst", true, null);
			return made;
		}

		static GameObject Spawn(object[] m)
		{
			GameObject clone = ConsolePlayer.Instantiate(ConsolePlayer.prefabs[(string)m[1]], (Vector3)m[2], (Quaternion)m[3]);
			NetworkPlayer owner = new NetworkPlayer { id = (int)m[5] };
			int id = (int)m[4];
			foreach (Transform t in clone.transform.Hierarchy())
				foreach (NetworkView v in t.gameObject.components.OfType<NetworkView>()) { v.id = id++; v.owner = owner; }
			instantiated.Add(Tuple.Create(clone, owner));
			NetworkMessageInfo info = new NetworkMessageInfo { sender = owner, networkView = clone.networkView };
			foreach (Transform t in clone.transform.Hierarchy()) t.gameObject.SendMessage("OnNetworkInstantiate", info);
			return clone;
		}

		internal static void SendRpc(NetworkView v, string name, RPCMode mode, object[] args)
		{
			if (peerType == NetworkPeerType.Disconnected) { Debug.Log("Can't send RPC function since no connection was started"); return; }
			object[] msg = new object[] { "rpc", v.id, name, (int)mode, player.id }.Concat(args).ToArray();
			bool all = mode == RPCMode.All || mode == RPCMode.AllBuffered;
			if (all || (mode == RPCMode.Server && peerType != NetworkPeerType.Client)) Execute(msg);
			if (peerType == NetworkPeerType.Client) peers[0].Send(Pack(msg));
			else if (mode != RPCMode.Server) Send(Pack(msg), "rpc", mode >= RPCMode.OthersBuffered, null);
		}

		/// <summary>On the server: sends to every client but one, and buffers for late joiners.</summary>
		static void Send(byte[] data, string kind, bool buffered, Peer except)
		{
			if (peerType == NetworkPeerType.Client) { peers[0].Send(data); return; }
			if (buffered) buffer.Add(Tuple.Create(except == null ? player : except.player, kind, data));
			Relay(except, data);
		}

		static void Relay(Peer except, byte[] data) { foreach (Peer p in peers.Where(p => p != except && p.welcomed)) p.Send(data); }

		static NetworkView View(int id) { return Engine.Live().SelectMany(g => g.components).OfType<NetworkView>().FirstOrDefault(v => v.id == id); }

		static bool Execute(object[] m)
		{
			NetworkView v = View((int)m[1]);
			if (v == null) return false;
			string name = (string)m[2];
			object[] args = m.Skip(5).ToArray();
			bool found = false;
			foreach (MonoBehaviour b in v.gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				var mi = Engine.Method(b.GetType(), name);
				if (mi == null) continue;
				var ps = mi.GetParameters();
				Engine.Call(b, name, args.Select((a, i) => i < ps.Length && a is IConvertible ? Convert.ChangeType(a, ps[i].ParameterType) : a).ToArray());
				found = true;
			}
			if (!found) Debug.Log("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + v.name + "'");
			return true;
		}

		/// <summary>Runs at the start of each frame: network callbacks and messages received.</summary>
		internal static void Poll()
		{
			List<Action> ev = events.ToList();
			events.Clear();
			foreach (Action a in ev) a();
			foreach (var w in waiting.ToList())
				if (Handle(w.Item1, w.Item2)) waiting.Remove(w);
			while (Application.pendingLevel == null && inbox.TryDequeue(out var item))
			{
				Peer p = item.Item1;
				if (item.Item2 == null) { Lost(p); continue; }
				object[] m = Unpack(item.Item2);
				if (!Handle(p, m)) waiting.Add(Tuple.Create(p, m));
			}
		}

		static void Lost(Peer p)
		{
			if (peerType == NetworkPeerType.Connecting)
			{
				peerType = NetworkPeerType.Disconnected;
				Engine.Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
			}
			else if (peerType == NetworkPeerType.Client && peers.Contains(p))
			{
				Close();
				Engine.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.LostConnection);
			}
			else if (peers.Remove(p) && p.welcomed)
			{
				MasterServer.Update();
				Engine.Broadcast("OnPlayerDisconnected", p.player);
			}
		}

		static bool Handle(Peer p, object[] m)
		{
			string kind = (string)m[0];
			if (kind == "hello" && isServer)
			{
				string refuse = incomingPassword != "" && (string)m[1] != incomingPassword ? "InvalidPassword"
					: peers.Count(x => x.welcomed) >= maxConnections ? "TooManyConnectedPlayers" : null;
				if (refuse != null) { p.Send(Pack("refuse", refuse)); return true; }
				p.player = new NetworkPlayer { id = nextPlayer++ };
				p.welcomed = true;
				peers.Add(p);
				p.Send(Pack("welcome", p.player.id));
				foreach (var b in buffer.ToList()) p.Send(b.Item3);
				MasterServer.Update();
				Engine.Broadcast("OnPlayerConnected", p.player);
			}
			else if (kind == "welcome")
			{
				peers.Add(p);
				player = new NetworkPlayer { id = (int)m[1] };
				peerType = NetworkPeerType.Client;
				nextView = 1;
				Engine.Broadcast("OnConnectedToServer");
			}
			else if (kind == "refuse")
			{
				p.tcp.Close();
				peerType = NetworkPeerType.Disconnected;
				Engine.Broadcast("OnFailedToConnect", Enum.Parse(typeof(NetworkConnectionError), (string)m[1]));
			}
			else if (kind == "destroy") DestroyPlayerObjects(new NetworkPlayer { id = (int)m[1] });
			else if (kind == "inst")
			{
				if (Application.pendingLevel != null) return false;
				Spawn(m);
				if (isServer) Send(Pack(m), "inst", true, p);
			}
			else if (kind == "rpc")
			{
				RPCMode mode = (RPCMode)(int)m[3];
				if (isServer && mode != RPCMode.Server) Send(Pack(m), "rpc", mode >= RPCMode.OthersBuffered, p);
				if (!Execute(m)) return false;
			}
			else if (kind == "state")
			{
				NetworkView v = View((int)m[1]);
				if (v == null) return true;
				if (isServer) Relay(p, Pack(m));
				BitStream s = new BitStream { r = new BinaryReader(new MemoryStream((byte[])m[2])) };
				Engine.Call((MonoBehaviour)v.observed, "OnSerializeNetworkView", new object[] { s, new NetworkMessageInfo { sender = v.owner, networkView = v } });
			}
			return true;
		}

		/// <summary>Runs at the end of each frame: the owner's observed views send their state.</summary>
		internal static void Sync()
		{
			// State is sent once per frame here, while Unity sends it at Network.sendRate, which
			// defaults to 15 times a second.
			if (peerType != NetworkPeerType.Server && peerType != NetworkPeerType.Client) return;
			// Only MonoBehaviour components are synced when they are observed in this stub, while
			// Unity can also observe a Transform, Rigidbody or Animation directly.
			foreach (NetworkView v in Engine.Live().SelectMany(g => g.components).OfType<NetworkView>().Where(v => v.isMine && v.observed is MonoBehaviour).ToList())
			{
				MemoryStream ms = new MemoryStream();
				BitStream s = new BitStream { w = new BinaryWriter(ms) };
				Engine.Call((MonoBehaviour)v.observed, "OnSerializeNetworkView", new object[] { s, new NetworkMessageInfo { sender = player, networkView = v } });
				Send(Pack("state", v.id, ms.ToArray()), "state", false, null);
			}
		}

		/// <summary>
		/// Only int, float, bool, string, byte[], Vector3 and Quaternion values can be packed;
		/// other types, such as NetworkPlayer and NetworkViewID, which Unity's RPCs accept, throw
		/// an ArgumentException here.
		/// </summary>
		internal static byte[] Pack(params object[] values)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			w.Write(values.Length);
			foreach (object o in values)
			{
				if (o is int) { w.Write('i'); w.Write((int)o); }
				else if (o is float) { w.Write('f'); w.Write((float)o); }
				else if (o is bool) { w.Write('b'); w.Write((bool)o); }
				else if (o is string) { w.Write('s'); w.Write((string)o); }
				else if (o is byte[]) { w.Write('y'); w.Write(((byte[])o).Length); w.Write((byte[])o); }
				else if (o is Vector3) { Vector3 v = (Vector3)o; w.Write('v'); w.Write(v.x); w.Write(v.y); w.Write(v.z); }
				else if (o is Quaternion) { Quaternion q = (Quaternion)o; w.Write('q'); w.Write(q.x); w.Write(q.y); w.Write(q.z); w.Write(q.w); }
				else throw new ArgumentException("can't send a " + o.GetType().Name);
			}
			return ms.ToArray();
		}

		internal static object[] Unpack(byte[] data)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(data));
			object[] values = new object[r.ReadInt32()];
			for (int i = 0; i < values.Length; i++)
			{
				switch (r.ReadChar())
				{
					case 'i': values[i] = r.ReadInt32(); break;
					case 'f': values[i] = r.ReadSingle(); break;
					case 'b': values[i] = r.ReadBoolean(); break;
					case 's': values[i] = r.ReadString(); break;
					case 'y': values[i] = r.ReadBytes(r.ReadInt32()); break;
					case 'v': values[i] = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); break;
					default: values[i] = new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); break;
				}
			}
			return values;
		}
	}

	public class HostData
	{
		public bool passwordProtected, useNat;
		public int connectedPlayers, playerLimit;
		public string[] ip;
		public string gameName, comment;
	}

	/// <summary>A registry of hosts kept as files in one folder of this machine; it contacts no address.</summary>
	public static class MasterServer
	{
		public static string ipAddress;
		public static int port;
		internal static string folder = Path.Combine(Path.GetTempPath(), "masterserver");
		static string[] registered;
		static HostData[] hosts = new HostData[0];
		static string File { get { return Path.Combine(folder, Environment.ProcessId + "-" + Network.port + ".host"); } }

		public static void RegisterHost(string gameType, string gameName, string comment)
		{
			if (!Network.isServer) return;
			registered = new[] { gameType, gameName, comment };
			Update();
		}

		internal static void Update()
		{
			if (registered == null) return;
			Directory.CreateDirectory(folder);
			int players = 1 + Network.connectionsCount;
			System.IO.File.WriteAllLines(File, registered.Concat(new[] { Network.port.ToString(), (Network.maxConnections + 1).ToString(), players.ToString(), (Network.incomingPassword != "").ToString() }));
		}

		public static void UnregisterHost()
		{
			if (registered != null && System.IO.File.Exists(File)) System.IO.File.Delete(File);
			registered = null;
		}

		public static void RequestHostList(string gameType)
		{
			List<HostData> list = new List<HostData>();
			if (Directory.Exists(folder))
				foreach (string f in Directory.GetFiles(folder, "*.host"))
				{
					try
					{
						System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(f).Split('-')[0]));
						string[] l = System.IO.File.ReadAllLines(f);
						if (l[0] == gameType)
							list.Add(new HostData { gameName = l[1], comment = l[2], playerLimit = int.Parse(l[4]), connectedPlayers = int.Parse(l[5]), passwordProtected = bool.Parse(l[6]), ip = new[] { "127.0.0.1" } });
					}
					catch (Exception) { }
				}
			hosts = list.ToArray();
		}

		public static HostData[] PollHostList() { return hosts; }
		public static void ClearHostList() { hosts = new HostData[0]; }
	}
}

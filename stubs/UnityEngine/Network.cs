// Stand-in for the Unity engine's legacy networking: one peer on this machine and no other, its RPCs, BitStream and the master server's host list.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;

namespace UnityEngine
{
	public enum RPCMode { Server, Others, All, OthersBuffered, AllBuffered }
	public enum NetworkDisconnection { LostConnection, Disconnected }

	[AttributeUsage(AttributeTargets.Method)]
	public class RPC : Attribute { }

	public struct NetworkPlayer
	{
		readonly int index;
		public NetworkPlayer(int index) { this.index = index; }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
		public override bool Equals(object o) { return o is NetworkPlayer p && p == this; }
		public override int GetHashCode() { return index; }
		public override string ToString() { return index.ToString(); }
	}

	public struct NetworkMessageInfo
	{
		public double timestamp;
		public NetworkPlayer sender;
	}

	public class BufferedRPC
	{
		public NetworkView view;
		public string name;
		public object[] args;
		public NetworkPlayer sender;
	}

	public class NetworkView : Behaviour
	{
		public int viewID;
		public NetworkPlayer owner;
		public bool isMine { get { return owner == Network.player; } }

		// Runs the [RPC] method on this object when the mode takes in this peer; buffered calls are kept.
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			Engine.Log("RPC " + name + "(" + string.Join(", ", args) + ") to " + mode);
			if (mode == RPCMode.AllBuffered || mode == RPCMode.OthersBuffered)
				Network.buffered.Add(new BufferedRPC { view = this, name = name, args = args, sender = owner });
			if (mode == RPCMode.Others || mode == RPCMode.OthersBuffered || (mode == RPCMode.Server && !Network.isServer)) return;
			Run(gameObject, name, args);
		}

		internal static void Run(GameObject target, string name, object[] args)
		{
			foreach (Component c in target.components.ToArray())
			{
				MethodInfo method = Engine.Method(c.GetType(), name);
				if (method != null && method.IsDefined(typeof(RPC))) Engine.Invoke(c, method, args);
			}
		}
	}

	// Carries the values that one view writes to the view that reads them.
	public class BitStream
	{
		readonly List<object> values;
		int next;
		public bool isWriting { get; private set; }

		public BitStream() { values = new List<object>(); isWriting = true; }
		public BitStream(BitStream written) { values = written.values; }

		object Pass(object value)
		{
			if (!isWriting) return values[next++];
			values.Add(value);
			return value;
		}

		public void Serialize(ref Vector3 value) { value = (Vector3)Pass(value); }
		public void Serialize(ref Quaternion value) { value = (Quaternion)Pass(value); }
		public void Serialize(ref float value) { value = (float)Pass(value); }
	}

	public static class Network
	{
		public static readonly List<BufferedRPC> buffered = new List<BufferedRPC>();
		public static float sendRate = 10;
		static int lastViewID;
		static float lastSend;
		internal static int port, maxConnections;

		public static bool isServer { get; private set; }
		public static bool isClient { get; private set; }
		public static NetworkPlayer player { get { return new NetworkPlayer(0); } }
		public static NetworkPlayer[] connections { get { return isClient ? new[] { new NetworkPlayer(1) } : new NetworkPlayer[0]; } }

		/// <summary>
		/// Returns nothing and ignores useNat in this stub, unlike Unity, where InitializeServer
		/// returns a NetworkConnectionError.
		/// </summary>
		public static void InitializeServer(int connections, int listenPort, bool useNat)
		{
			maxConnections = connections;
			port = listenPort;
			isServer = true;
			isClient = false;
			Engine.Log("server on port " + listenPort);
			Engine.Broadcast("OnServerInitialized", null);
		}

		// Only this program's server answers: an address on this machine, on the port it listens on while it is up.
		public static void Connect(string ip, int remotePort)
		{
			IPAddress address;
			// A failed connection is only logged here, and success broadcasts OnConnectedToServer
			// at once, unlike Unity, where Connect returns a NetworkConnectionError and the
			// outcome arrives later as OnConnectedToServer or OnFailedToConnect.
			if (port == 0 || remotePort != port || (ip != "localhost" && !(IPAddress.TryParse(ip, out address) && IPAddress.IsLoopback(address))))
			{
				Engine.Log("no server at " + ip + ":" + remotePort);
				return;
			}
			isServer = false;
			isClient = true;
			Engine.Log("connected to " + ip + ":" + remotePort);
			Engine.Broadcast("OnConnectedToServer", null);
			// The joining client gets the server's buffered calls, on the current scene's object named as the view that sent each.
			foreach (BufferedRPC call in buffered.ToList())
				if (Engine.Find(call.view.name) is GameObject target)
				{
					Engine.Log("buffered RPC " + call.name + "(" + string.Join(", ", call.args) + ") reaches " + target.name);
					NetworkView.Run(target, call.name, call.args);
				}
		}

		public static void Connect(HostData host) { Connect(host.ip[0], host.port); }

		/// <summary>
		/// The timeout is ignored in this stub, unlike Unity, which uses it to give the
		/// disconnection time to reach the other peers.
		/// </summary>
		public static void Disconnect(int timeout)
		{
			if (isServer) MasterServer.registered.Clear();
			isServer = isClient = false;
			port = 0;
			buffered.Clear();
			Engine.Log("disconnected");
			Engine.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		/// <summary>
		/// The group is ignored and the instantiation is neither sent to other peers nor buffered
		/// for players who join later, unlike Unity's Network.Instantiate.
		/// </summary>
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			var clone = (GameObject)Object.Instantiate(prefab, position, rotation);
			foreach (GameObject g in clone.Hierarchy())
				if (g.GetComponent<NetworkView>() is NetworkView view) view.viewID = ++lastViewID;
			return clone;
		}

		internal static void Reset()
		{
			isServer = isClient = false;
			port = 0;
			buffered.Clear();
			MasterServer.registered.Clear();
			sendRate = 10;
			lastSend = 0;
		}

		public static void RemoveRPCs(NetworkPlayer player) { buffered.RemoveAll(b => b.sender == player); }

		public static void DestroyPlayerObjects(NetworkPlayer player)
		{
			foreach (GameObject g in Engine.Objects.ToList())
				if (g.GetComponent<NetworkView>() is NetworkView view && view.viewID != 0 && view.owner == player) Object.Destroy(g);
		}

		// sendRate times a second each view of this peer writes its state, and every other copy of that view reads it.
		internal static void Sync()
		{
			if ((!isServer && !isClient) || Time.time < lastSend + 1 / sendRate - 0.001f) return;
			lastSend = Time.time;
			List<NetworkView> views = Engine.Objects.Select(g => g.GetComponent<NetworkView>()).Where(v => v && v.viewID != 0).ToList();
			foreach (NetworkView mine in views.Where(v => v.isMine))
			{
				var stream = new BitStream();
				var info = new NetworkMessageInfo { timestamp = Time.time, sender = player };
				mine.gameObject.SendMessage("OnSerializeNetworkView", stream, info);
				foreach (NetworkView copy in views.Where(v => v.viewID == mine.viewID && !v.isMine))
					copy.gameObject.SendMessage("OnSerializeNetworkView", new BitStream(stream), info);
			}
		}
	}

	public class HostData
	{
		public string gameType, gameName, comment;
		public string[] ip;
		public int port, connectedPlayers, playerLimit;
	}

	// Lists the hosts registered on this machine.
	public static class MasterServer
	{
		internal static readonly List<HostData> registered = new List<HostData>();
		static HostData[] polled = new HostData[0];

		public static void RegisterHost(string gameType, string gameName, string comment)
		{
			registered.Add(new HostData { gameType = gameType, gameName = gameName, comment = comment, ip = new[] { "127.0.0.1" }, port = Network.port, connectedPlayers = 1, playerLimit = Network.maxConnections });
		}

		/// <summary>
		/// Filters the hosts registered in this process at once, unlike Unity, which asks the
		/// master server and fills the polled list later.
		/// </summary>
		public static void RequestHostList(string gameType) { polled = registered.Where(h => h.gameType == gameType).ToArray(); }
		public static HostData[] PollHostList() { return polled; }
	}
}
